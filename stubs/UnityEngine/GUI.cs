// Stand-in for Unity's immediate-mode GUI (GUI, GUIStyle) and Gizmos: nothing is drawn.
namespace UnityEngine
{
    /// <summary>Draws nothing; a button reports a click when its text equals clicked.</summary>
    public static class GUI
    {
        /// <summary>Stand-in only: the label of the button the host clicks during this frame's OnGUI.</summary>
        public static string clicked;

        public static void Label(Rect _position, string _text, GUIStyle _style) { }

        public static bool Button(Rect _position, string _text)
        {
            return clicked != null && clicked == _text;
        }
    }

    /// <summary>Text look of a GUI element; none is kept, as nothing is drawn.</summary>
    public class GUIStyle
    {
    }

    /// <summary>Editor drawing aids; all no-ops.</summary>
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawWireSphere(Vector3 _center, float _radius) { }
    }
}
