// Stand-in for Unity's coroutine types: Coroutine, YieldInstruction, WaitForSeconds, CustomYieldInstruction, AsyncOperation.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Base of the things a coroutine can yield to wait.</summary>
    public class YieldInstruction
    {
    }

    /// <summary>A running coroutine; yielding it waits until it has finished.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        /// <summary>The IEnumerator it was started from.</summary>
        internal readonly IEnumerator routine;
        /// <summary>The routine and the nested IEnumerators it is waiting on, innermost on top.</summary>
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        /// <summary>What it last yielded, and when it may go on.</summary>
        internal object wait;
        internal int resumeFrame;
        internal double resumeTime;

        internal Coroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            owner = _owner;
            routine = _routine;
            stack.Push(_routine);
        }
    }

    /// <summary>Waits the given seconds of scaled time.</summary>
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float _seconds)
        {
            seconds = _seconds;
        }
    }

    /// <summary>Waits while keepWaiting is true, checked once a frame.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public virtual void Reset()
        {
        }
    }

    /// <summary>A scene load in progress: progress is 0.9 until the scene has loaded, then 1 and isDone.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; } = 0.9f;
    }
}
