// Stand-in for Unity's UnityEngine.AI.NavMeshObstacle: a type the game names; nothing carves here.
namespace UnityEngine.AI
{
    public class NavMeshObstacle : Behaviour
    {
    }
}
