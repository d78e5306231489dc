// Stand-in for Unity's UnityEngine.Collider: base of the collider shapes. Physics queries use each
// collider's world bounds (an axis-aligned box around the transformed shape).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Rigidbody attachedRigidbody
        {
            get
            {
                Transform t = transform;
                while (t != null)
                {
                    Rigidbody body = t.GetComponent<Rigidbody>();
                    if (body != null) return body;
                    t = t.parent;
                }
                return null;
            }
        }

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }

        // World bounds of a local box (center, size) moved, rotated and scaled by the transform.
        internal Bounds LocalBoxToWorld(Vector3 center, Vector3 size)
        {
            return BoxBounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, size * 0.5f), transform.rotation);
        }

        // World bounds of a capsule along local axis direction (0 = X, 1 = Y, 2 = Z).
        internal Bounds CapsuleToWorld(Vector3 center, float radius, float height, int direction)
        {
            Vector3 size = Vector3.one * (radius * 2f);
            size[direction] = Mathf.Max(height, radius * 2f);
            return LocalBoxToWorld(center, size);
        }

        // Axis-aligned bounds of a box with the given half extents turned by rotation.
        internal static Bounds BoxBounds(Vector3 center, Vector3 halfExtents, Quaternion rotation)
        {
            Vector3 ax = rotation * new Vector3(Math.Abs(halfExtents.x), 0f, 0f);
            Vector3 ay = rotation * new Vector3(0f, Math.Abs(halfExtents.y), 0f);
            Vector3 az = rotation * new Vector3(0f, 0f, Math.Abs(halfExtents.z));
            Bounds result = new Bounds(center, Vector3.zero);
            result.extents = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return result;
        }
    }
}
