// Stand-in for Unity's UnityEngine.SpringJoint: keeps the spring settings.
namespace UnityEngine
{
    public class SpringJoint : Joint
    {
        public float spring = 10f;
        public float damper = 0.2f;
        public float maxDistance;
    }
}
