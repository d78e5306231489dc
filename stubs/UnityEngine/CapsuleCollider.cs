// Stand-in for Unity's UnityEngine.CapsuleCollider: a capsule given by center, radius, height and
// direction (0 = X, 1 = Y, 2 = Z axis) in local space.
namespace UnityEngine
{
    public class CapsuleCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        private float radius = 0.5f;
        public float height = 2f;
        private int direction = 1;

        internal override Bounds WorldBounds()
        {
            return CapsuleToWorld(center, radius, height, direction);
        }
    }
}
