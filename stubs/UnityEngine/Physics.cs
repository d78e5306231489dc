// Stand-in for Unity's UnityEngine.Physics: ray, line and overlap queries over the enabled colliders
// of active objects, each taken as its world bounds (axis-aligned box), plus the per-frame trigger
// messages (OnTriggerEnter/Stay/Exit) that the player loop asks for.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = -1;

        private static List<Collider[]> triggerPairs = new List<Collider[]>();

        /// <summary>
        /// Trigger colliders are always hit here; Unity decides that through
        /// Physics.queriesHitTriggers or a QueryTriggerInteraction argument, and this stub has
        /// neither.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(origin, direction, out hitInfo, maxDistance, layerMask, null, true);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
        {
            return Cast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask, null, true);
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask = DefaultRaycastLayers)
        {
            Vector3 line = end - start;
            return Cast(start, line, out hitInfo, line.magnitude, layerMask, null, true);
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers)
        {
            Bounds box = Collider.BoxBounds(center, halfExtents, orientation);
            List<Collider> result = new List<Collider>();
            foreach (Collider c in ActiveColliders())
            {
                if (InMask(c, layerMask) && box.Intersects(c.WorldBounds()))
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in ActiveColliders())
            {
                if (InMask(c, layerMask) && c.WorldBounds().SqrDistance(position) <= radius * radius)
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        // Nearest hit along the ray within maxDistance; a collider the ray starts inside is not hit.
        internal static bool Cast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask, GameObject ignore, bool hitTriggers)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero || maxDistance < 0f)
            {
                return false;
            }
            Ray ray = new Ray(origin, dir);
            bool found = false;
            float best = maxDistance;
            foreach (Collider c in ActiveColliders())
            {
                if (!InMask(c, layerMask) || (c.isTrigger && !hitTriggers))
                {
                    continue;
                }
                if (ignore != null && ReferenceEquals(c.gameObject, ignore))
                {
                    continue;
                }
                Bounds b = c.WorldBounds();
                float distance;
                if (!b.IntersectRay(ray, out distance) || distance < 0f || distance > best || (found && distance == best))
                {
                    continue;
                }
                found = true;
                best = distance;
                hitInfo.m_Collider = c;
                hitInfo.distance = distance;
                hitInfo.point = ray.GetPoint(distance);
                // The normal is that of the bounds face nearest the hit point, not of the
                // collider's real surface as in Unity, so even a sphere gives an axis-aligned
                // normal.
                hitInfo.normal = FaceNormal(b, hitInfo.point);
            }
            return found;
        }

        /// <summary>
        /// This runs once per PlayerLoop.Step, after LateUpdate. Unity raises trigger messages in
        /// its fixed-timestep physics update instead.
        /// </summary>
        internal static void StepTriggers()
        {
            List<Collider> colliders = ActiveColliders();
            List<Collider[]> current = new List<Collider[]>();
            for (int i = 0; i < colliders.Count; i++)
            {
                Collider a = colliders[i];
                Bounds boundsA = a.WorldBounds();
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider b = colliders[j];
                    // Unity sends trigger messages only when at least one collider of the pair has
                    // a Rigidbody. This stub pairs a trigger with any other enabled collider, with
                    // or without a Rigidbody, and ignores the layer collision matrix.
                    if (!a.isTrigger && !b.isTrigger)
                    {
                        continue;
                    }
                    if (ReferenceEquals(a.gameObject, b.gameObject))
                    {
                        continue;
                    }
                    Rigidbody bodyA = a.attachedRigidbody;
                    if (bodyA != null && ReferenceEquals(bodyA, b.attachedRigidbody))
                    {
                        continue;
                    }
                    if (boundsA.Intersects(b.WorldBounds()))
                    {
                        current.Add(new Collider[] { a, b });
                    }
                }
            }

            List<Collider[]> previous = triggerPairs;
            triggerPairs = current;
            foreach (Collider[] pair in current)
            {
                string message = HasPair(previous, pair) ? "OnTriggerStay" : "OnTriggerEnter";
                Send(pair[0], message, pair[1]);
                Send(pair[1], message, pair[0]);
            }
            foreach (Collider[] pair in previous)
            {
                if (!HasPair(current, pair) && Live(pair[0]) && Live(pair[1]))
                {
                    Send(pair[0], "OnTriggerExit", pair[1]);
                    Send(pair[1], "OnTriggerExit", pair[0]);
                }
            }
        }

        private static List<Collider> ActiveColliders()
        {
            List<Collider> result = new List<Collider>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (c.enabled)
                {
                    result.Add(c);
                }
            }
            return result;
        }

        private static bool InMask(Collider c, int layerMask)
        {
            return (layerMask & (1 << c.gameObject.layer)) != 0;
        }

        private static bool Live(Collider c)
        {
            return c != null && c.enabled && c.gameObject.activeInHierarchy;
        }

        private static bool HasPair(List<Collider[]> pairs, Collider[] pair)
        {
            foreach (Collider[] p in pairs)
            {
                if (ReferenceEquals(p[0], pair[0]) && ReferenceEquals(p[1], pair[1]))
                {
                    return true;
                }
            }
            return false;
        }

        // The message goes to the collider's object and, as in Unity, also to its Rigidbody's object.
        private static void Send(Collider target, string message, Collider other)
        {
            if (target == null || !target.gameObject.activeInHierarchy)
            {
                return;
            }
            GameObject go = target.gameObject;
            go.SendMessageInternal(message, other);
            Rigidbody body = target.attachedRigidbody;
            if (body != null && !ReferenceEquals(body.gameObject, go))
            {
                body.gameObject.SendMessageInternal(message, other);
            }
        }

        private static Vector3 FaceNormal(Bounds b, Vector3 point)
        {
            Vector3 lo = b.min;
            Vector3 hi = b.max;
            Vector3 normal = Vector3.zero;
            float nearest = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float toMin = Mathf.Abs(point[axis] - lo[axis]);
                float toMax = Mathf.Abs(point[axis] - hi[axis]);
                if (toMin < nearest)
                {
                    nearest = toMin;
                    normal = Vector3.zero;
                    normal[axis] = -1f;
                }
                if (toMax < nearest)
                {
                    nearest = toMax;
                    normal = Vector3.zero;
                    normal[axis] = 1f;
                }
            }
            return normal;
        }
    }
}
