// Stand-in for Unity's GameObject: a named, taggable object holding a Transform and components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// An object in the scene. Its first component is always its Transform; adding a RectTransform
    /// replaces that Transform in place (parent, children and local pose kept).
    /// </summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        /// <summary>Set on a root by DontDestroyOnLoad.</summary>
        internal bool keepOnLoad;

        /// <summary>
        /// Any string is accepted here, unlike Unity, whose tag setter throws when the tag is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject(string _name)
        {
            name = _name;
            Engine.objects.Add(this);
            Transform t = new Transform();
            t.go = this;
            components.Add(t);
            Engine.Register(t);
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parent;
                return activeSelfValue && (ReferenceEquals(p, null) || p.gameObject.activeInHierarchy);
            }
        }

        /// <summary>Activates or deactivates the object; its components get Awake/OnEnable or OnDisable.</summary>
        public void SetActive(bool _value)
        {
            if (activeSelfValue != _value)
            {
                activeSelfValue = _value;
                Engine.SyncTree(this);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type _type)
        {
            if (_type == typeof(RectTransform))
            {
                return ReplaceTransform();
            }
            Component c = (Component)Activator.CreateInstance(_type, true);
            c.go = this;
            components.Add(c);
            Engine.Register(c);
            Engine.Sync(c);
            return c;
        }

        /// <summary>Swaps the plain Transform for a RectTransform, keeping its links and pose.</summary>
        private RectTransform ReplaceTransform()
        {
            if (transform is RectTransform r)
            {
                return r;
            }
            Transform old = transform;
            RectTransform rt = new RectTransform();
            rt.go = this;
            rt.localPosition = old.localPosition;
            rt.localRotation = old.localRotation;
            rt.localScale = old.localScale;
            rt.parentValue = old.parentValue;
            rt.children.AddRange(old.children);
            foreach (Transform child in rt.children)
            {
                child.parentValue = rt;
            }
            if (!ReferenceEquals(old.parentValue, null))
            {
                List<Transform> siblings = old.parentValue.children;
                siblings[siblings.IndexOf(old)] = rt;
            }
            components[0] = rt;
            old.destroyed = true;
            Engine.Unregister(old);
            Engine.Register(rt);
            return rt;
        }

        public T GetComponent<T>()
        {
            return GetComponent(typeof(T)) is T t ? t : default(T);
        }

        public Component GetComponent(Type _type)
        {
            foreach (Component c in components)
            {
                if (_type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        /// <summary>The first T on this object or its descendants, depth first; inactive objects only when asked.</summary>
        public T GetComponentInChildren<T>(bool _includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(_includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool _includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, _includeInactive, found);
            return found.ToArray();
        }

        private static void Collect<T>(GameObject _go, bool _includeInactive, List<T> _found)
        {
            if (!_includeInactive && !_go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in _go.components)
            {
                if (c is T t)
                {
                    _found.Add(t);
                }
            }
            foreach (Transform child in _go.transform.children)
            {
                Collect(child.gameObject, _includeInactive, _found);
            }
        }
    }
}
