// Stand-in for Unity's Object: names, Instantiate (hierarchy cloning), Destroy, Find and Unity's null rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Base of every engine object. A destroyed object compares equal to null and converts to false,
    /// as in Unity.
    /// </summary>
    public class Object
    {
        private string objName;

        /// <summary>Set once the engine has destroyed the object.</summary>
        internal bool destroyed;

        public virtual string name
        {
            get { return objName; }
            set { objName = value; }
        }

        public static implicit operator bool(Object _o)
        {
            return !ReferenceEquals(_o, null) && !_o.destroyed;
        }

        public static bool operator ==(Object _a, Object _b)
        {
            bool aNull = !_a;
            bool bNull = !_b;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(_a, _b);
        }

        public static bool operator !=(Object _a, Object _b)
        {
            return !(_a == _b);
        }

        public override bool Equals(object _o)
        {
            return _o is Object o ? this == o : _o == null && !this;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>Destroys the object at the end of the current frame.</summary>
        public static void Destroy(Object _obj)
        {
            if (_obj)
            {
                Engine.QueueDestroy(_obj);
            }
        }

        /// <summary>Keeps the GameObject's whole root hierarchy across scene loads.</summary>
        public static void DontDestroyOnLoad(Object _target)
        {
            ((GameObject)_target).transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>The components of type T on active objects, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (c is T t)
                    {
                        found.Add(t);
                    }
                }
            }
            return found.ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>
        /// Clones the whole hierarchy of the original GameObject or Component, as a root at the
        /// original's world pose, and wakes it when it is active.
        /// </summary>
        public static T Instantiate<T>(T _original) where T : Object
        {
            GameObject srcRoot = _original as GameObject ?? (_original as Component).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject root = CloneTree(srcRoot, map, sources);
            foreach (Component src in sources)
            {
                CopyFields(src, (Component)map[src], map);
            }
            root.name = srcRoot.name + "(Clone)";
            root.transform.position = srcRoot.transform.position;
            root.transform.rotation = srcRoot.transform.rotation;
            Engine.SyncTree(root);
            return (T)map[_original];
        }

        /// <summary>Makes the clone's objects, transforms and blank components, recording the pairs in _map.</summary>
        private static GameObject CloneTree(GameObject _src, Dictionary<object, object> _map, List<Component> _sources)
        {
            GameObject go = new GameObject(_src.name);
            go.tag = _src.tag;
            go.layer = _src.layer;
            go.activeSelfValue = _src.activeSelf;
            if (_src.transform is RectTransform)
            {
                go.AddComponent<RectTransform>();
            }
            Transform t = go.transform;
            t.localPosition = _src.transform.localPosition;
            t.localRotation = _src.transform.localRotation;
            t.localScale = _src.transform.localScale;
            _map[_src] = go;
            _map[_src.transform] = t;

            foreach (Component c in _src.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component copy = (Component)RuntimeHelpers.GetUninitializedObject(c.GetType());
                copy.go = go;
                if (c is Behaviour b)
                {
                    ((Behaviour)copy).enabledValue = b.enabledValue;
                }
                go.components.Add(copy);
                Engine.Register(copy);
                _map[c] = copy;
                _sources.Add(c);
            }
            foreach (Transform child in _src.transform.children)
            {
                GameObject cc = CloneTree(child.gameObject, _map, _sources);
                cc.transform.AttachTo(t);
            }
            return go;
        }

        /// <summary>Copies the fields an object's own classes declare (not the engine's bookkeeping).</summary>
        private static void CopyFields(object _src, object _dst, Dictionary<object, object> _map)
        {
            for (Type t = _src.GetType(); t != typeof(object) && t != typeof(Object) && t != typeof(Component)
                && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    f.SetValue(_dst, CopyValue(f.GetValue(_src), _map));
                }
            }
        }

        /// <summary>
        /// The clone's value for a field: references into the hierarchy are remapped, arrays, Lists
        /// and the game's [Serializable] classes are copied, delegates on cloned objects are rebound,
        /// anything else is shared.
        /// </summary>
        private static object CopyValue(object _v, Dictionary<object, object> _map)
        {
            if (_v == null || _v is string)
            {
                return _v;
            }
            Type t = _v.GetType();
            if (t.IsValueType)
            {
                return _v;
            }
            if (_map.TryGetValue(_v, out object mapped))
            {
                return mapped;
            }
            if (_v is Object)
            {
                return _v;
            }
            if (_v is Array a)
            {
                Array na = (Array)a.Clone();
                _map[_v] = na;
                if (a.Rank == 1 && !t.GetElementType().IsValueType)
                {
                    for (int i = 0; i < a.Length; i++)
                    {
                        na.SetValue(CopyValue(a.GetValue(i), _map), i);
                    }
                }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList nl = (IList)Activator.CreateInstance(t);
                _map[_v] = nl;
                foreach (object e in (IList)_v)
                {
                    nl.Add(CopyValue(e, _map));
                }
                return nl;
            }
            if (_v is Delegate d)
            {
                Delegate result = null;
                foreach (Delegate one in d.GetInvocationList())
                {
                    Delegate rebound = one.Target != null && _map.TryGetValue(one.Target, out object target)
                        ? Delegate.CreateDelegate(t, target, one.Method)
                        : one;
                    result = Delegate.Combine(result, rebound);
                }
                return result;
            }
            if (IsSerializableData(t))
            {
                object n = RuntimeHelpers.GetUninitializedObject(t);
                _map[_v] = n;
                CopyFields(_v, n, _map);
                return n;
            }
            return _v;
        }

        /// <summary>A class of the game or the stand-ins marked [Serializable], itself or a base class.</summary>
        private static bool IsSerializableData(Type _t)
        {
            for (Type t = _t; t != null && t.Assembly != typeof(object).Assembly; t = t.BaseType)
            {
                if (t.IsDefined(typeof(SerializableAttribute), false))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
