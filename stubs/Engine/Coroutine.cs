// Stand-in for Unity's coroutine types: Coroutine, WaitForSeconds, AsyncOperation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A running coroutine, as StopCoroutine takes it.</summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        /// <summary>The routine and the nested IEnumerators it is waiting on, innermost on top.</summary>
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        /// <summary>When it may go on.</summary>
        internal int resumeFrame;
        internal double resumeTime;

        internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            owner = _owner;
            stack.Push(_routine);
        }
    }

    /// <summary>Waits the given seconds of scaled time.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float _seconds)
        {
            seconds = _seconds;
        }
    }

    /// <summary>A scene load in progress: progress is 0.9 until the scene has loaded, then 1 and isDone.</summary>
    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; } = 0.9f;
    }
}
