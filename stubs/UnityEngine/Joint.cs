// Stand-in for Unity's UnityEngine.Joint: keeps the anchors and the connected body.
namespace UnityEngine
{
    public class Joint : Component
    {
        public Vector3 anchor;
        public Rigidbody connectedBody;
    }
}
