// Stand-in for Unity's Component, Behaviour and MonoBehaviour: what a script on an object can do.
using System.Collections;

namespace UnityEngine
{
    /// <summary>A part of a GameObject.</summary>
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject
        {
            get { return go; }
        }

        public Transform transform
        {
            get { return go.transform; }
        }

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public string tag
        {
            get { return go.tag; }
        }

        public T GetComponent<T>()
        {
            return go.GetComponent<T>();
        }

        public T GetComponentInChildren<T>(bool _includeInactive = false)
        {
            return go.GetComponentInChildren<T>(_includeInactive);
        }

        public T[] GetComponentsInChildren<T>(bool _includeInactive = false)
        {
            return go.GetComponentsInChildren<T>(_includeInactive);
        }
    }

    /// <summary>
    /// A component that can be switched on and off. The engine sends it the lifecycle messages
    /// (Awake, OnEnable, Update, LateUpdate, OnGUI, OnDisable, OnDestroy) it declares, private or not.
    /// </summary>
    public class Behaviour : Component
    {
        internal bool enabledValue = true;
        /// <summary>Awake has been sent.</summary>
        internal bool awoken;
        /// <summary>OnEnable has been sent and OnDisable not since.</summary>
        internal bool live;

        public bool enabled
        {
            get { return enabledValue; }
            set
            {
                if (enabledValue != value)
                {
                    enabledValue = value;
                    Engine.Sync(this);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return enabledValue && !destroyed && go.activeInHierarchy; }
        }
    }

    /// <summary>The base of the game's scripts: Start, coroutines and Invoke on top of Behaviour.</summary>
    public class MonoBehaviour : Behaviour
    {
        /// <summary>Start has been sent.</summary>
        internal bool started;
        /// <summary>Waiting in the engine's Start queue.</summary>
        internal bool startQueued;

        public Coroutine StartCoroutine(IEnumerator _routine)
        {
            return Engine.StartCoroutine(this, _routine);
        }

        public void StopCoroutine(Coroutine _routine)
        {
            if (_routine != null)
            {
                Engine.StopCoroutine(_routine);
            }
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(this);
        }

        /// <summary>Calls the method of that name on this script after _time seconds (scaled).</summary>
        public void Invoke(string _methodName, float _time)
        {
            Engine.Invoke(this, _methodName, _time);
        }
    }
}
