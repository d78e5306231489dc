// Stand-in for Unity's UnityEngine.AI.NavMesh: there is no baked mesh here; the NavMesh is taken as the
// floor plane y = 0, so SamplePosition answers the point dropped onto that floor, when it lies within maxDistance.
namespace UnityEngine.AI
{
    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            hit.position = new Vector3(sourcePosition.x, 0f, sourcePosition.z);
            hit.distance = Mathf.Abs(sourcePosition.y);
            hit.hit = hit.distance <= maxDistance;
            return hit.hit;
        }
    }
}
