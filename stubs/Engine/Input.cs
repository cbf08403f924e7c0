// Stand-in for Unity's Input, Touch, TouchPhase and KeyCode: the host sets the touches and keys of each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Ended
    }

    /// <summary>The keys the game reads (Unity's numbering).</summary>
    public enum KeyCode
    {
        Escape = 27,
        Home = 278,
        Menu = 319
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
    }

    /// <summary>The frame's touches and keys, set by the host before a frame and cleared after it.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        /// <summary>Keys held down this frame.</summary>
        public static HashSet<KeyCode> keysHeld = new HashSet<KeyCode>();
        /// <summary>Keys pressed this frame (they count as held too).</summary>
        public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static int touchCount
        {
            get { return touches.Length; }
        }

        public static Touch GetTouch(int _index)
        {
            return touches[_index];
        }

        public static bool GetKey(KeyCode _key)
        {
            return keysHeld.Contains(_key) || keysDown.Contains(_key);
        }

        public static bool GetKeyDown(KeyCode _key)
        {
            return keysDown.Contains(_key);
        }
    }
}
