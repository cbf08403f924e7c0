// Stand-in for Unity's physics queries: Physics ray and line casts against sphere and box colliders.
namespace UnityEngine
{
    /// <summary>Base of the colliders; only enabled colliders of active objects are hit.</summary>
    public class Collider : Component
    {
        public bool enabled = true;

        /// <summary>Distance along _ray to where it enters this collider, or -1 when it misses.</summary>
        internal virtual float Intersect(Ray _ray, out Vector3 _normal)
        {
            _normal = Vector3.zero;
            return -1f;
        }
    }

    /// <summary>A sphere at center (local) with radius scaled by the largest of lossyScale's axes.</summary>
    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override float Intersect(Ray _ray, out Vector3 _normal)
        {
            _normal = Vector3.zero;
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + transform.rotation * Vector3.Scale(center, s);
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
            Vector3 oc = _ray.origin - c;
            float b = Vector3.Dot(oc, _ray.direction);
            float cc = oc.sqrMagnitude - r * r;
            float disc = b * b - cc;
            if (cc <= 0f || disc < 0f || b > 0f)
            {
                return -1f;
            }
            float dist = -b - Mathf.Sqrt(disc);
            _normal = (_ray.GetPoint(dist) - c).normalized;
            return dist;
        }
    }

    /// <summary>A box of size around center, both in the object's local space (rotated and scaled with it).</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override float Intersect(Ray _ray, out Vector3 _normal)
        {
            _normal = Vector3.zero;
            Transform t = transform;
            Vector3 s = t.lossyScale;
            Quaternion inv = Quaternion.Inverse(t.rotation);
            Vector3 o = inv * (_ray.origin - t.position);
            Vector3 d = inv * _ray.direction;
            o = new Vector3(o.x / s.x, o.y / s.y, o.z / s.z) - center;
            d = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            float tNear = float.NegativeInfinity;
            float tFar = float.PositiveInfinity;
            int axis = -1;
            float sign = 0f;
            for (int i = 0; i < 3; i++)
            {
                float h = Mathf.Abs(size[i]) * 0.5f;
                if (Mathf.Abs(d[i]) < 1e-12f)
                {
                    if (o[i] < -h || o[i] > h)
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (-h - o[i]) / d[i];
                float t2 = (h - o[i]) / d[i];
                float sg = -1f;
                if (t1 > t2)
                {
                    float tmp = t1;
                    t1 = t2;
                    t2 = tmp;
                    sg = 1f;
                }
                if (t1 > tNear)
                {
                    tNear = t1;
                    axis = i;
                    sign = sg;
                }
                tFar = Mathf.Min(tFar, t2);
            }
            if (axis < 0 || tNear > tFar || tNear < 0f)
            {
                return -1f;
            }
            Vector3 n = Vector3.zero;
            n[axis] = sign / s[axis];
            _normal = (t.rotation * n).normalized;
            return tNear;
        }
    }

    /// <summary>What a cast hit.</summary>
    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Vector3 normal;
        public float distance;
    }

    /// <summary>A bit mask of layers; converts to and from int.</summary>
    [System.Serializable]
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask _m) { return _m.value; }
        public static implicit operator LayerMask(int _v) { return new LayerMask { value = _v }; }
    }

    /// <summary>Ray and line casts over the enabled colliders of active objects, nearest hit first.</summary>
    public static class Physics
    {
        /// <summary>Every layer but "Ignore Raycast" (2).</summary>
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static bool Raycast(Ray _ray, out RaycastHit _hit)
        {
            return Raycast(_ray, out _hit, float.PositiveInfinity, DefaultRaycastLayers);
        }

        /// <summary>The nearest hit within _maxDistance on the mask's layers.</summary>
        public static bool Raycast(Ray _ray, out RaycastHit _hit, float _maxDistance, int _layerMask)
        {
            _hit = new RaycastHit();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (_layerMask & (1 << c.gameObject.layer)) == 0)
                {
                    continue;
                }
                float d = c.Intersect(_ray, out Vector3 n);
                if (d >= 0f && d <= _maxDistance && (_hit.collider == null || d < _hit.distance))
                {
                    _hit = new RaycastHit { collider = c, point = _ray.GetPoint(d), normal = n, distance = d };
                }
            }
            return _hit.collider != null;
        }

        public static bool Raycast(Vector3 _origin, Vector3 _direction, out RaycastHit _hit, float _maxDistance)
        {
            return Raycast(new Ray(_origin, _direction), out _hit, _maxDistance, DefaultRaycastLayers);
        }

        public static bool Linecast(Vector3 _start, Vector3 _end, out RaycastHit _hit, int _layerMask)
        {
            return Raycast(new Ray(_start, _end - _start), out _hit, Vector3.Distance(_start, _end), _layerMask);
        }
    }
}
