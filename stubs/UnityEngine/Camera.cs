// Stand-in for Unity's Camera, Screen and QualitySettings: a pinhole projection over the screen size.
namespace UnityEngine
{
    /// <summary>
    /// A perspective camera looking along its transform's forward. fieldOfView is vertical in degrees
    /// (default 60); rays start on the near plane, 0.3 ahead as in Unity.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;

        /// <summary>The first enabled camera on an active object tagged "MainCamera", else null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                {
                    if (c.enabled && c.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>The ray from the near plane through a screen pixel (origin bottom left).</summary>
        public Ray ScreenPointToRay(Vector3 _pos)
        {
            float k = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) / Screen.height;
            Vector3 dir = transform.rotation * new Vector3((2f * _pos.x - Screen.width) * k, (2f * _pos.y - Screen.height) * k, 1f);
            return new Ray(transform.position + dir * 0.3f, dir);
        }

        /// <summary>Screen pixel of a world point; z is its depth along the camera's forward.</summary>
        public Vector3 WorldToScreenPoint(Vector3 _pos)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (_pos - transform.position);
            float h = local.z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            return new Vector3(0.5f * (Screen.width + Screen.height * local.x / h), 0.5f * Screen.height * (1f + local.y / h), local.z);
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4
    }

    /// <summary>Screen size (1280x720) and orientation (LandscapeLeft at start and after Engine.Reset).</summary>
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    /// <summary>Quality levels: nothing is drawn, so a level changes nothing.</summary>
    public static class QualitySettings
    {
        public static void SetQualityLevel(int _index) { }
    }
}
