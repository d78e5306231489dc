// Stand-in for Unity's UnityEngine.AI.NavMeshData: the baked data object a NavMeshSurface holds.
namespace UnityEngine.AI
{
    public sealed class NavMeshData : Object
    {
        public NavMeshData()
        {
        }
    }
}
