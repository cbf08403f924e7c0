// Stand-in for Unity's player loop: frames, lifecycle messages, coroutines, Invoke, destruction and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene at a fixed step. One frame: pending Start calls, Update, coroutines and
    /// Invokes whose time has come, LateUpdate, OnGUI, then the Destroy queue and a pending scene
    /// load. Stand-in only; the host and tests drive it.
    /// </summary>
    public static class Engine
    {
        /// <summary>The fixed frame step in seconds (unscaled).</summary>
        public static float step = 0.02f;
        /// <summary>Set by Quit.</summary>
        public static bool quitting;
        /// <summary>Raised by Reset, after every object is gone.</summary>
        public static event Action resetting;
        /// <summary>Raised by a scene load (and by Reset) once the old scene's objects are gone, before the builder runs.</summary>
        public static event Action sceneUnloaded;

        /// <summary>Live GameObjects in creation order.</summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>Live components in creation order.</summary>
        private static readonly List<Component> components = new List<Component>();
        private static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Timed> invokes = new List<Timed>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        /// <summary>Components made while a scene builder runs; woken after it returns.</summary>
        private static readonly List<Component> deferred = new List<Component>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static int building;
        private static bool inFrame;
        private static string pendingScene;
        private static AsyncOperation pendingOperation;
        internal static string sceneName = "";
        /// <summary>Frames run so far.</summary>
        internal static int frame;
        /// <summary>Scaled time in double precision, so long waits do not drift.</summary>
        internal static double now;

        /// <summary>An Invoke that falls due at a scaled time.</summary>
        private sealed class Timed
        {
            public MonoBehaviour target;
            public string method;
            public double at;
        }

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            inFrame = true;
            frame++;
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            now += Time.deltaTime;

            RunStarts();
            Broadcast("Update");
            RunCoroutines();
            RunInvokes();
            Broadcast("LateUpdate");
            Broadcast("OnGUI");

            RunDestroyQueue();
            inFrame = false;
            if (pendingScene != null)
            {
                string scene = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                LoadScene(scene, op);
            }
        }

        /// <summary>Runs frames for _seconds of unscaled time (at least one frame).</summary>
        public static void Run(float _seconds)
        {
            int frames = Math.Max(1, (int)Math.Ceiling(_seconds / step - 1e-4));
            for (int i = 0; i < frames && !quitting; i++)
            {
                Frame();
            }
        }

        /// <summary>Sends OnApplicationQuit to every live script and sets quitting.</summary>
        public static void Quit()
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour m && m.live)
                {
                    Send(m, "OnApplicationQuit");
                }
            }
            quitting = true;
        }

        /// <summary>Forgets every object (no messages sent), coroutine, Invoke, time, input, volume, orientation and scene state.</summary>
        public static void Reset()
        {
            foreach (Component c in components)
            {
                c.destroyed = true;
            }
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
            }
            objects.Clear();
            components.Clear();
            startQueue.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            deferred.Clear();
            building = 0;
            inFrame = false;
            pendingScene = null;
            pendingOperation = null;
            sceneName = "";
            frame = 0;
            now = 0;
            quitting = false;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Time.unscaledDeltaTime = 0f;
            AudioListener.volume = 1f;
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Input.touches = new Touch[0];
            Input.keysHeld.Clear();
            Input.keysDown.Clear();
            sceneUnloaded?.Invoke();
            resetting?.Invoke();
        }

        // ---- registry and lifecycle ----

        internal static void Register(Component _c)
        {
            components.Add(_c);
            if (building > 0)
            {
                deferred.Add(_c);
            }
        }

        internal static void Unregister(Component _c)
        {
            components.Remove(_c);
        }

        /// <summary>Brings a component's messages up to date with its object's state: Awake, OnEnable or OnDisable.</summary>
        internal static void Sync(Component _c)
        {
            if (building > 0 || _c.destroyed || !(_c is Behaviour b))
            {
                return;
            }
            bool active = b.go.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                active = b.go.activeInHierarchy;
            }
            bool live = active && b.enabledValue && !b.destroyed;
            if (live && !b.live)
            {
                b.live = true;
                Send(b, "OnEnable");
                if (b is MonoBehaviour m && !m.started && !m.startQueued)
                {
                    m.startQueued = true;
                    startQueue.Add(m);
                }
            }
            else if (!live && b.live)
            {
                b.live = false;
                Send(b, "OnDisable");
            }
            if (!active && b is MonoBehaviour mb)
            {
                StopCoroutines(mb);
            }
        }

        /// <summary>Syncs every component of the object and its descendants.</summary>
        internal static void SyncTree(GameObject _go)
        {
            if (building > 0)
            {
                return;
            }
            foreach (Component c in _go.components.ToArray())
            {
                Sync(c);
            }
            foreach (Transform child in _go.transform.children.ToArray())
            {
                SyncTree(child.gameObject);
            }
        }

        /// <summary>Calls the named parameterless method, if the object's class declares one; an exception is logged.</summary>
        internal static object Send(object _target, string _method)
        {
            MethodInfo m = FindMethod(_target.GetType(), _method);
            if (m == null)
            {
                return null;
            }
            try
            {
                return m.Invoke(_target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        private static MethodInfo FindMethod(Type _type, string _name)
        {
            if (!methods.TryGetValue((_type, _name), out MethodInfo found))
            {
                for (Type t = _type; found == null && t != typeof(Behaviour) && t != null; t = t.BaseType)
                {
                    found = t.GetMethod(_name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(_type, _name)] = found;
            }
            return found;
        }

        /// <summary>Sends Start to the scripts queued before this frame; ones queued meanwhile wait for the next.</summary>
        private static void RunStarts()
        {
            MonoBehaviour[] batch = startQueue.ToArray();
            startQueue.Clear();
            foreach (MonoBehaviour m in batch)
            {
                m.startQueued = false;
                if (m.live && !m.started && !m.destroyed)
                {
                    m.started = true;
                    if (Send(m, "Start") is IEnumerator routine)
                    {
                        StartCoroutine(m, routine);
                    }
                }
            }
        }

        /// <summary>Sends a per-frame message to every live behaviour (scripts only once started).</summary>
        private static void Broadcast(string _message)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is Behaviour b && b.live && !b.destroyed && !(b is MonoBehaviour m && !m.started))
                {
                    Send(b, _message);
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour _owner, IEnumerator _routine)
        {
            if (!_owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + _owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(_owner, _routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutine(Coroutine _c)
        {
            _c.done = true;
            coroutines.Remove(_c);
        }

        /// <summary>Stops all the owner's coroutines.</summary>
        internal static void StopCoroutines(MonoBehaviour _owner)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (ReferenceEquals(c.owner, _owner))
                {
                    StopCoroutine(c);
                }
            }
        }

        /// <summary>Runs the coroutine to its next wait; a yielded IEnumerator runs nested in it.</summary>
        private static void Advance(Coroutine _c)
        {
            while (!_c.done)
            {
                IEnumerator top = _c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    StopCoroutine(_c);
                    return;
                }
                if (_c.done)
                {
                    return;
                }
                if (!more)
                {
                    _c.stack.Pop();
                    if (_c.stack.Count == 0)
                    {
                        StopCoroutine(_c);
                    }
                    continue;
                }
                object y = top.Current;
                if (y is IEnumerator inner)
                {
                    _c.stack.Push(inner);
                    continue;
                }
                _c.resumeFrame = frame + 1;
                _c.resumeTime = y is WaitForSeconds w ? now + w.seconds : 0;
                return;
            }
        }

        /// <summary>Resumes the coroutines due: anything but a WaitForSeconds waits for the next frame.</summary>
        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && frame >= c.resumeFrame && now + 1e-6 >= c.resumeTime)
                {
                    Advance(c);
                }
            }
        }

        // ---- Invoke and Destroy ----

        internal static void Invoke(MonoBehaviour _owner, string _method, float _time)
        {
            invokes.Add(new Timed { target = _owner, method = _method, at = now + _time });
        }

        private static void RunInvokes()
        {
            foreach (Timed call in invokes.ToArray())
            {
                if (now + 1e-6 >= call.at)
                {
                    invokes.Remove(call);
                    if (!call.target.destroyed)
                    {
                        Send(call.target, call.method);
                    }
                }
            }
        }

        internal static void QueueDestroy(Object _obj)
        {
            destroyQueue.Add(_obj);
        }

        /// <summary>Destroys the queued objects, also those queued meanwhile (e.g. by OnDestroy).</summary>
        private static void RunDestroyQueue()
        {
            while (destroyQueue.Count > 0)
            {
                Object due = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(due);
            }
        }

        /// <summary>Destroys a GameObject or component (not a Transform) now: OnDisable, OnDestroy, then it counts as null.</summary>
        internal static void DestroyNow(Object _obj)
        {
            if (_obj.destroyed)
            {
                return;
            }
            if (_obj is GameObject go)
            {
                Kill(go);
                go.transform.AttachTo(null);
            }
            else if (_obj is Component c && !(c is Transform))
            {
                KillComponent(c);
                c.go.components.Remove(c);
            }
        }

        private static void Kill(GameObject _go)
        {
            foreach (Transform child in _go.transform.children.ToArray())
            {
                Kill(child.gameObject);
            }
            foreach (Component c in _go.components.ToArray())
            {
                KillComponent(c);
            }
            _go.destroyed = true;
            objects.Remove(_go);
        }

        private static void KillComponent(Component _c)
        {
            if (_c is Behaviour b)
            {
                if (b.live)
                {
                    b.live = false;
                    Send(b, "OnDisable");
                }
                if (b.awoken)
                {
                    Send(b, "OnDestroy");
                }
            }
            if (_c is MonoBehaviour m)
            {
                StopCoroutines(m);
                invokes.RemoveAll(i => ReferenceEquals(i.target, m));
            }
            _c.destroyed = true;
            components.Remove(_c);
        }

        // ---- scenes ----

        /// <summary>Loads the scene now, or at the end of the current frame when called inside one.</summary>
        internal static void RequestScene(string _name, AsyncOperation _op)
        {
            if (inFrame)
            {
                pendingScene = _name;
                pendingOperation = _op;
            }
            else
            {
                LoadScene(_name, _op);
            }
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad, then runs the scene's builder with Awake deferred.</summary>
        private static void LoadScene(string _name, AsyncOperation _op)
        {
            if (!SceneManager.builders.TryGetValue(_name, out Action builder))
            {
                Debug.LogError("Scene '" + _name + "' couldn't be loaded because it has no builder");
                return;
            }
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.destroyed && ReferenceEquals(go.transform.parentValue, null) && !go.keepOnLoad)
                {
                    DestroyNow(go);
                }
            }
            sceneName = _name;
            sceneUnloaded?.Invoke();

            building++;
            try
            {
                builder();
            }
            finally
            {
                building--;
            }
            Component[] wake = deferred.ToArray();
            deferred.Clear();
            foreach (Component c in wake)
            {
                Sync(c);
            }
            if (_op != null)
            {
                _op.progress = 1f;
                _op.isDone = true;
            }
        }
    }
}
