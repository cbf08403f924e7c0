// Stand-in for Unity's navigation (UnityEngine.AI): straight-line paths and agents that walk them.
namespace UnityEngine.AI
{
    /// <summary>A path; the stand-in's paths are the straight line [start, end].</summary>
    public class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
    }

    /// <summary>
    /// Walks its object straight toward the destination at speed and turns it toward the way it walks
    /// at angularSpeed (degrees per second), each frame in Update. A MonoBehaviour in the stand-in so
    /// that the frame loop updates it. Defaults as in Unity.
    /// </summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        bool hasDestination;
        Vector3 target;

        public bool hasPath { get { return hasDestination; } }

        /// <summary>The straight path from here to the destination (empty without one).</summary>
        public NavMeshPath path
        {
            get
            {
                NavMeshPath p = new NavMeshPath();
                if (hasDestination)
                {
                    p.corners = new[] { transform.position, target };
                }
                return p;
            }
            set { SetPath(value); }
        }

        public bool SetDestination(Vector3 _target)
        {
            target = _target;
            hasDestination = true;
            return true;
        }

        public bool CalculatePath(Vector3 _target, NavMeshPath _path)
        {
            _path.corners = new[] { transform.position, _target };
            return true;
        }

        /// <summary>Takes the path's last corner as the destination; false for an empty path.</summary>
        public bool SetPath(NavMeshPath _path)
        {
            if (_path == null || _path.corners.Length == 0)
            {
                hasDestination = false;
                return false;
            }
            return SetDestination(_path.corners[_path.corners.Length - 1]);
        }

        private void Update()
        {
            Vector3 to = target - transform.position;
            float left = to.magnitude;
            if (!hasDestination || left <= 0f)
            {
                return;
            }
            Vector3 dir = to / left;
            transform.position += dir * Mathf.Min(speed * Time.deltaTime, left);
            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (flat.sqrMagnitude > 1e-8f)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * Time.deltaTime);
            }
        }
    }

    /// <summary>An obstacle that agents would path around; nothing is kept.</summary>
    public class NavMeshObstacle : Behaviour
    {
    }
}
