// Stand-in for Unity's UnityEngine.SphereCollider: a sphere given by center and radius in local space.
using System;

namespace UnityEngine
{
    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal override Bounds WorldBounds()
        {
            Vector3 scale = transform.lossyScale;
            float worldRadius = radius * Math.Max(Math.Abs(scale.x), Math.Max(Math.Abs(scale.y), Math.Abs(scale.z)));
            return new Bounds(transform.TransformPoint(center), Vector3.one * (worldRadius * 2f));
        }
    }
}
