// Stand-in for the NavMeshComponents package's NavMeshSurface: BuildNavMesh gives it NavMeshData,
// which makes agents count as standing on a NavMesh (NavMeshAgent.navMeshOwner).
namespace UnityEngine.AI
{
    public class NavMeshSurface : MonoBehaviour
    {
        public NavMeshData navMeshData { get; set; }

        public void BuildNavMesh()
        {
            NavMeshData data = new NavMeshData();
            data.name = gameObject.name;
            navMeshData = data;
        }
    }
}
