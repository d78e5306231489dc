// Stand-in for Unity's UnityEngine.AI.NavMeshAgent: paths are straight lines of two corners (the
// agent's position and the target), and the agent walks its transform toward the destination at
// `speed` each frame (UpdateAgents, called by the player loop). It stands on a NavMesh once a
// NavMeshSurface has been built.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float acceleration = 8f;
        public float radius = 0.5f;
        public float height = 2f;
        public bool updateRotation = true;
        public Vector3 velocity;

        private bool m_HasPath;
        private Vector3 m_Destination;

        public bool hasPath
        {
            get { return m_HasPath; }
        }

        public Vector3 destination
        {
            get { return m_HasPath ? m_Destination : transform.position; }
            set { SetDestination(value); }
        }

        public NavMeshPath path
        {
            get
            {
                NavMeshPath result = new NavMeshPath();
                if (m_HasPath)
                {
                    result.m_Corners = new Vector3[] { transform.position, m_Destination };
                    result.m_Status = NavMeshPathStatus.PathComplete;
                }
                return result;
            }
        }

        public Object navMeshOwner
        {
            get
            {
                if (!isActiveAndEnabled)
                {
                    return null;
                }
                foreach (NavMeshSurface surface in FindObjectsOfType<NavMeshSurface>())
                {
                    if (surface.navMeshData != null)
                    {
                        return surface;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Unlike Unity, this checks only that the agent is active and enabled, not that a NavMesh
        /// was built, so it succeeds with no NavMeshSurface in the scene.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            m_Destination = target;
            m_HasPath = true;
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (navMeshOwner == null)
            {
                Debug.LogError("\"CalculatePath\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            path.m_Corners = new Vector3[] { transform.position, targetPosition };
            path.m_Status = NavMeshPathStatus.PathComplete;
            return true;
        }

        public void ResetPath()
        {
            m_HasPath = false;
            velocity = Vector3.zero;
        }

        // The engine's agent update: the player loop calls it once a frame, after the scripts' Update.
        internal static void UpdateAgents()
        {
            foreach (NavMeshAgent agent in FindObjectsOfType<NavMeshAgent>())
            {
                agent.Walk();
            }
        }

        private void Walk()
        {
            if (!m_HasPath)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 position = transform.position;
            Vector3 toTarget = m_Destination - position;
            float left = toTarget.magnitude;
            // Acceleration and radius play no part here: the agent moves at full speed from its
            // first frame, on a straight line with y included, where Unity ramps speed by
            // acceleration and keeps the agent on the mesh.
            float step = speed * Time.deltaTime;
            if (left <= step)
            {
                transform.position = m_Destination;
                velocity = Vector3.zero;
                return;
            }
            Vector3 direction = toTarget.normalized;
            transform.position = position + direction * step;
            velocity = direction * speed;
            Vector3 flat = new Vector3(direction.x, 0f, direction.z);
            if (updateRotation && flat.sqrMagnitude > 1E-06f)
            {
                transform.rotation = Quaternion.LookRotation(flat);
            }
        }
    }
}
