// Stand-in for Unity's UnityEngine.AI.NavMesh: there is no baked mesh here, so every point counts as
// lying on the NavMesh and SamplePosition answers the point itself.
namespace UnityEngine.AI
{
    public static class NavMesh
    {
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            hit.position = sourcePosition;
            hit.distance = 0f;
            hit.hit = true;
            return true;
        }
    }
}
