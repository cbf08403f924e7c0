// Stand-in for Unity's Camera, Screen and QualitySettings: a pinhole projection over the screen size.
namespace UnityEngine
{
    /// <summary>
    /// A perspective camera looking along its transform's forward. fieldOfView is vertical in degrees
    /// (default 60); the near plane is 0.3 as in Unity.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera", else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera first = null;
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (!c.enabled)
                    {
                        continue;
                    }
                    if (c.gameObject.CompareTag("MainCamera"))
                    {
                        return c;
                    }
                    if (first == null)
                    {
                        first = c;
                    }
                }
                return first;
            }
        }

        public float aspect { get { return (float)Screen.width / Screen.height; } }

        /// <summary>The ray from the near plane through a screen pixel (origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 _pos)
        {
            return ViewportPointToRay(new Vector3(_pos.x / Screen.width, _pos.y / Screen.height, 0f));
        }

        /// <summary>The ray through a viewport point ((0,0) bottom left, (1,1) top right).</summary>
        public Ray ViewportPointToRay(Vector3 _pos)
        {
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            Vector3 local = new Vector3((_pos.x * 2f - 1f) * tan * aspect, (_pos.y * 2f - 1f) * tan, 1f);
            Transform t = transform;
            Vector3 dir = t.rotation * local;
            return new Ray(t.position + dir * nearClipPlane, dir);
        }

        /// <summary>Screen pixel of a world point; z is its depth along the camera's forward.</summary>
        public Vector3 WorldToScreenPoint(Vector3 _pos)
        {
            Vector3 v = WorldToViewportPoint(_pos);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 _pos)
        {
            Transform t = transform;
            Vector3 local = Quaternion.Inverse(t.rotation) * (_pos - t.position);
            float tan = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float z = local.z;
            return new Vector3((local.x / (z * tan * aspect) + 1f) * 0.5f, (local.y / (z * tan) + 1f) * 0.5f, z);
        }
    }

    public enum ScreenOrientation
    {
        Unknown = 0,
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4,
        AutoRotation = 5,
        Landscape = 3
    }

    /// <summary>Screen size (default 1280x720, settable by the host) and orientation.</summary>
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    /// <summary>The chosen quality level (default 0).</summary>
    public static class QualitySettings
    {
        static int level;

        public static void SetQualityLevel(int _index) { level = _index; }
        public static void SetQualityLevel(int _index, bool _applyExpensiveChanges) { level = _index; }
        public static int GetQualityLevel() { return level; }
    }
}
