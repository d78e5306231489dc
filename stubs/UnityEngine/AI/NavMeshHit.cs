// Stand-in for Unity's UnityEngine.AI.NavMeshHit: the result of a NavMesh query.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public float distance { get; set; }
        public bool hit { get; set; }
    }
}
