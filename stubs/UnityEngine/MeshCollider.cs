// Stand-in for Unity's UnityEngine.MeshCollider: no mesh data here, so its shape is the unit box
// scaled, rotated and moved by the transform.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        internal override Bounds WorldBounds()
        {
            return LocalBoxToWorld(Vector3.zero, Vector3.one);
        }
    }
}
