// Stand-in for Unity's UnityEngine.Events: UnityEvent and UnityAction.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 _arg0);

    /// <summary>A list of listeners called in the order they were added.</summary>
    [System.Serializable]
    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction _call) { listeners.Add(_call); }

        public void Invoke()
        {
            foreach (UnityAction a in listeners.ToArray())
            {
                a();
            }
        }
    }

    /// <summary>A list of one-argument listeners called in the order they were added.</summary>
    [System.Serializable]
    public class UnityEvent<T0>
    {
        List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> _call) { listeners.Add(_call); }

        public void Invoke(T0 _arg0)
        {
            foreach (UnityAction<T0> a in listeners.ToArray())
            {
                a(_arg0);
            }
        }
    }
}
