// Stand-in for Unity's UnityEngine.CharacterController: a Y-axis capsule collider that Move shifts
// by the given motion. It is grounded when a solid collider lies within skinWidth below its feet.
namespace UnityEngine
{
    public class CharacterController : Collider
    {
        public Vector3 center = Vector3.zero;
        private float radius = 0.5f;
        private float height = 2f;
        private float skinWidth = 0.08f;

        private bool grounded;

        public CollisionFlags Move(Vector3 motion)
        {
            if (!enabled || !gameObject.activeInHierarchy)
            {
                return CollisionFlags.None;
            }
            transform.position = transform.position + motion;

            Bounds b = WorldBounds();
            RaycastHit hit;
            Vector3 feet = new Vector3(b.center.x, b.min.y, b.center.z);
            grounded = Physics.Cast(feet + Vector3.up * radius, Vector3.down, out hit, radius + skinWidth, Physics.DefaultRaycastLayers, gameObject, false);
            return grounded ? CollisionFlags.Below : CollisionFlags.None;
        }

        internal override Bounds WorldBounds()
        {
            return CapsuleToWorld(center, radius, height, 1);
        }
    }
}
