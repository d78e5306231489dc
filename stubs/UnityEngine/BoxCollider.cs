// Stand-in for Unity's UnityEngine.BoxCollider: a box given by center and size in local space.
namespace UnityEngine
{
    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        internal override Bounds WorldBounds()
        {
            return LocalBoxToWorld(center, size);
        }
    }
}
