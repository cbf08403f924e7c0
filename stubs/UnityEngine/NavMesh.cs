// Stand-in for Unity's navigation (UnityEngine.AI): straight-line paths and agents that walk them.
namespace UnityEngine.AI
{
    public enum NavMeshPathStatus
    {
        PathComplete,
        PathPartial,
        PathInvalid
    }

    /// <summary>A path; the stand-in's paths are the straight line [start, end].</summary>
    public class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
        public NavMeshPathStatus status { get; internal set; } = NavMeshPathStatus.PathInvalid;

        public void ClearCorners()
        {
            corners = new Vector3[0];
            status = NavMeshPathStatus.PathInvalid;
        }

        internal void Set(Vector3 _start, Vector3 _end)
        {
            corners = new[] { _start, _end };
            status = NavMeshPathStatus.PathComplete;
        }
    }

    /// <summary>The whole world counts as walkable.</summary>
    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool CalculatePath(Vector3 _source, Vector3 _target, int _areaMask, NavMeshPath _path)
        {
            _path.Set(_source, _target);
            return true;
        }
    }

    /// <summary>
    /// Walks its object straight toward the destination at speed (until stoppingDistance) and turns it
    /// toward the way it walks at angularSpeed (degrees per second), each frame in Update. A
    /// MonoBehaviour in the stand-in so that the frame loop updates it. Defaults as in Unity.
    /// </summary>
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public float acceleration = 8f;
        public float stoppingDistance;
        public bool updatePosition = true;
        public bool updateRotation = true;
        public bool isStopped;
        bool hasDestination;
        Vector3 target;
        Vector3 moved;

        public Vector3 destination
        {
            get { return hasDestination ? target : transform.position; }
            set { SetDestination(value); }
        }

        public bool hasPath { get { return hasDestination; } }
        public bool pathPending { get { return false; } }
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }
        public float remainingDistance { get { return hasDestination ? Vector3.Distance(transform.position, target) : 0f; } }
        public Vector3 velocity { get { return moved; } }

        /// <summary>The straight path from here to the destination (empty without one).</summary>
        public NavMeshPath path
        {
            get
            {
                NavMeshPath p = new NavMeshPath();
                if (hasDestination)
                {
                    p.Set(transform.position, target);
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
            _path.Set(transform.position, _target);
            return true;
        }

        /// <summary>Takes the path's last corner as the destination; false for an empty path.</summary>
        public bool SetPath(NavMeshPath _path)
        {
            if (_path == null || _path.corners.Length == 0)
            {
                ResetPath();
                return false;
            }
            return SetDestination(_path.corners[_path.corners.Length - 1]);
        }

        public void ResetPath()
        {
            hasDestination = false;
        }

        public bool Warp(Vector3 _position)
        {
            transform.position = _position;
            ResetPath();
            return true;
        }

        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }

        private void OnDisable()
        {
            moved = Vector3.zero;
        }

        private void Update()
        {
            moved = Vector3.zero;
            if (!hasDestination || isStopped)
            {
                return;
            }
            Vector3 pos = transform.position;
            Vector3 to = target - pos;
            float left = to.magnitude - stoppingDistance;
            if (left <= 0f)
            {
                return;
            }
            float step = Mathf.Min(speed * Time.deltaTime, left);
            Vector3 dir = to / to.magnitude;
            if (updatePosition)
            {
                transform.position = pos + dir * step;
            }
            if (Time.deltaTime > 0f)
            {
                moved = dir * (step / Time.deltaTime);
            }
            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f)
            {
                transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(flat), angularSpeed * Time.deltaTime);
            }
        }
    }

    /// <summary>An obstacle that agents would path around; only its settings are kept.</summary>
    public class NavMeshObstacle : Behaviour
    {
        public bool carving;
    }
}
