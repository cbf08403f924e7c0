// Stand-in for the FastPool plugin: pools of reusable copies of a prefab, keyed by id.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pools by id. The host registers each with <see cref="CreatePool"/> (a new pool replaces one of the
/// same id). All are forgotten when a scene loads or Engine.Reset runs.
/// </summary>
public static class FastPoolManager
{
    static readonly Dictionary<int, FastPool> pools = new Dictionary<int, FastPool>();

    static FastPoolManager()
    {
        Engine.sceneUnloaded += pools.Clear;
    }

    public static FastPool CreatePool(int _id, GameObject _prefab)
    {
        FastPool pool = new FastPool(_prefab);
        pools[_id] = pool;
        return pool;
    }

    /// <summary>The pool of that id, or null.</summary>
    public static FastPool GetPool(int _id)
    {
        pools.TryGetValue(_id, out FastPool pool);
        return pool;
    }

    /// <summary>The pool that holds that instance, or null.</summary>
    public static FastPool GetPool(GameObject _instance)
    {
        foreach (FastPool pool in pools.Values)
        {
            if (pool.instances.Contains(_instance))
            {
                return pool;
            }
        }
        return null;
    }
}

/// <summary>One pool: every instance it made or took back; an inactive one is free for reuse.</summary>
public class FastPool
{
    readonly GameObject prefab;
    internal readonly List<GameObject> instances = new List<GameObject>();

    public FastPool(GameObject _prefab)
    {
        prefab = _prefab;
    }

    /// <summary>Reuses an inactive instance or clones the prefab, and activates it.</summary>
    public GameObject FastInstantiate()
    {
        instances.RemoveAll(i => i == null);
        GameObject instance = instances.Find(i => !i.activeSelf);
        if (instance == null)
        {
            instance = Object.Instantiate(prefab);
            instances.Add(instance);
        }
        instance.SetActive(true);
        return instance;
    }

    /// <summary>Deactivates the instance and keeps it for reuse.</summary>
    public void FastDestroy(GameObject _instance)
    {
        _instance.SetActive(false);
        if (!instances.Contains(_instance))
        {
            instances.Add(_instance);
        }
    }
}
