using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers for the scene builders: new objects, dormant prefabs, pools, and a reflection helper that sets
/// serialized fields and fills the remaining references with blank placeholders, as a scene file would.
/// </summary>
public static class Build
{
    /// <summary>The inactive holder of the current scene's prefabs (dies with the scene).</summary>
    private static GameObject prefabs;

    /// <summary>A new active object, a child of _parent when given.</summary>
    public static GameObject Go(string _name, Transform _parent = null)
    {
        GameObject go = new GameObject(_name);
        if (_parent != null)
        {
            go.transform.SetParent(_parent, false);
        }
        return go;
    }

    /// <summary>A new object with a component of type T; returns the component.</summary>
    public static T Add<T>(string _name, Transform _parent = null) where T : Component
    {
        return Go(_name, _parent).AddComponent<T>();
    }

    /// <summary>A new dormant object under the scene's inactive "Prefabs" holder.</summary>
    public static GameObject Prefab(string _name)
    {
        if (prefabs == null)
        {
            prefabs = new GameObject("Prefabs");
            prefabs.SetActive(false);
        }
        return Go(_name, prefabs.transform);
    }

    /// <summary>Registers a pool with that prefab.</summary>
    public static void Pool(int _id, GameObject _prefab)
    {
        FastPoolManager.CreatePool(_id, _prefab);
    }

    /// <summary>Sets a field (any access, searched up the base types); converts numbers, enums and
    /// types with an implicit conversion (e.g. ObscuredInt from int).</summary>
    public static void Set(object _target, string _field, object _value)
    {
        FieldInfo f = FindField(_target.GetType(), _field);
        if (f == null)
        {
            throw new MissingFieldException(_target.GetType().Name, _field);
        }
        f.SetValue(_target, Convert(_value, f.FieldType));
    }

    /// <summary>Sets every serialized field of _c (public or [SerializeField], its class and bases up to
    /// MonoBehaviour) that is still null, except the _except fields (references the scene leaves empty):
    /// objects, transforms and components become new blank children named after the field, arrays and
    /// lists become empty, strings "", art assets and [Serializable] classes new blank instances.</summary>
    public static void Fill(Component _c, params string[] _except)
    {
        for (Type t = _c.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour)
            && t != typeof(Component); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public
                | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!IsSerialized(f) || !IsNull(f.GetValue(_c)) || Array.IndexOf(_except, f.Name) >= 0)
                {
                    continue;
                }
                object v = Blank(f.FieldType, f.Name, _c.transform);
                if (v != null)
                {
                    f.SetValue(_c, v);
                }
            }
        }
    }

    /// <summary>_count new objects _name0, _name1, ... with a component of type T; returns the components.</summary>
    public static T[] Many<T>(string _name, int _count, Transform _parent = null) where T : Component
    {
        T[] all = new T[_count];
        for (int i = 0; i < _count; i++)
        {
            all[i] = Add<T>(_name + i, _parent);
        }
        return all;
    }

    /// <summary>A new active Button (child of _parent) whose click runs _onClick.</summary>
    public static Button Button(string _name, Transform _parent, Action _onClick)
    {
        Button b = Add<Button>(_name, _parent);
        b.onClick.AddListener(() => _onClick());
        return b;
    }

    /// <summary>A placeholder for a field of that type, or null when Unity would leave it null.</summary>
    private static object Blank(Type _type, string _name, Transform _parent)
    {
        if (_type == typeof(string))
        {
            return "";
        }
        if (_type == typeof(GameObject))
        {
            return Go(_name, _parent);
        }
        if (typeof(Component).IsAssignableFrom(_type))
        {
            if (_type.IsAbstract)
            {
                return null;
            }
            GameObject go = Go(_name, _parent);
            Component c = go.GetComponent(_type);
            return c != null ? c : go.AddComponent(_type);
        }
        if (_type.IsArray)
        {
            return Array.CreateInstance(_type.GetElementType(), 0);
        }
        if (_type.IsGenericType && _type.GetGenericTypeDefinition() == typeof(List<>))
        {
            return Activator.CreateInstance(_type);
        }
        if (typeof(UnityEngine.Object).IsAssignableFrom(_type))
        {
            if (_type.IsAbstract || _type.GetConstructor(BindingFlags.Instance | BindingFlags.Public
                | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(_type, true);
            o.name = _name;
            return o;
        }
        if (_type.IsClass && _type.IsSerializable && !typeof(Delegate).IsAssignableFrom(_type)
            && _type.Assembly != typeof(object).Assembly && _type.GetConstructor(Type.EmptyTypes) != null)
        {
            return Activator.CreateInstance(_type);
        }
        return null;
    }

    /// <summary>True for a field Unity serializes: public or [SerializeField], not static or [NonSerialized].</summary>
    private static bool IsSerialized(FieldInfo _f)
    {
        return !_f.IsInitOnly && !_f.IsLiteral && !_f.IsNotSerialized
            && (_f.IsPublic || _f.IsDefined(typeof(SerializeField), true));
    }

    /// <summary>Null, or a destroyed engine object.</summary>
    private static bool IsNull(object _v)
    {
        if (_v is UnityEngine.Object o)
        {
            return o == null;
        }
        return _v == null;
    }

    /// <summary>The field of that name in the type or its bases.</summary>
    private static FieldInfo FindField(Type _type, string _name)
    {
        for (Type t = _type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(_name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public
                | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            if (f != null)
            {
                return f;
            }
        }
        return null;
    }

    /// <summary>The value as the given type: as is when it fits, else an enum, an implicit conversion,
    /// or a number conversion.</summary>
    public static object Convert(object _value, Type _type)
    {
        if (_value == null || _type.IsInstanceOfType(_value))
        {
            return _value;
        }
        if (_type.IsEnum)
        {
            return _value is string s ? Enum.Parse(_type, s, true) : Enum.ToObject(_type, _value);
        }
        foreach (MethodInfo m in _type.GetMethods(BindingFlags.Public | BindingFlags.Static))
        {
            if (m.Name == "op_Implicit" && m.ReturnType == _type
                && m.GetParameters()[0].ParameterType.IsInstanceOfType(_value))
            {
                return m.Invoke(null, new[] { _value });
            }
        }
        return System.Convert.ChangeType(_value, _type, System.Globalization.CultureInfo.InvariantCulture);
    }
}
