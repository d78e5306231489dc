// Stand-in for Unity's UnityEngine.Rigidbody: keeps its settings and velocity; AddForce changes the
// velocity as one fixed physics step (0.02 s) of that force would. There is no simulation step.
namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private const float fixedStep = 0.02f;

        public bool isKinematic;
        private float mass = 1f;
        public float drag;
        public float angularDrag = 0.05f;
        public Vector3 velocity;

        public void AddForce(Vector3 force)
        {
            if (isKinematic)
            {
                return;
            }
            velocity += force / mass * fixedStep;
        }
    }
}
