// Replacement for the ObjectPool asset (global ObjectPool and its Spawn/Recycle extension methods), with the
// project's own addition GetPooledList_Mine. Every prefab that is spawned gets a pool; recycled copies wait,
// inactive, under a hidden holder object of the scene.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.StandIn;

public static class ObjectPool
{
    static readonly Dictionary<GameObject, List<GameObject>> pooled = new Dictionary<GameObject, List<GameObject>>(ReferenceEqualityComparer.Instance);
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>(ReferenceEqualityComparer.Instance);
    static GameObject holder;

    static ObjectPool()
    {
        Engine.ResetHooks += Clear;
    }

    static void Clear()
    {
        pooled.Clear();
        prefabOf.Clear();
        holder = null;
    }

    public static GameObject Spawn(this GameObject prefab, Transform parent)
    {
        return Spawn(prefab, parent, Vector3.zero, Quaternion.identity);
    }

    public static GameObject Spawn(this GameObject prefab, Vector3 position, Quaternion rotation)
    {
        return Spawn(prefab, null, position, rotation);
    }

    public static GameObject Spawn(this GameObject prefab, Transform parent, Vector3 position, Quaternion rotation)
    {
        if (!pooled.TryGetValue(prefab, out List<GameObject> list)) pooled[prefab] = list = new List<GameObject>();
        list.RemoveAll(o => o == null);
        GameObject obj;
        if (list.Count > 0)
        {
            obj = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            obj.transform.SetParent(parent, false);
            obj.transform.localPosition = position;
            obj.transform.localRotation = rotation;
            obj.SetActive(true);
        }
        else
        {
            obj = Object.Instantiate(prefab, parent);
            obj.transform.localPosition = position;
            obj.transform.localRotation = rotation;
            prefabOf[obj] = prefab;
        }
        return obj;
    }

    public static void Recycle(this GameObject obj)
    {
        if (!prefabOf.TryGetValue(obj, out GameObject prefab))
        {
            Object.Destroy(obj);
            return;
        }
        List<GameObject> list = pooled[prefab];
        if (list.Contains(obj)) return;
        if (holder == null)
        {
            foreach (GameObject gone in prefabOf.Keys.Where(o => o == null).ToArray()) prefabOf.Remove(gone);
            holder = new GameObject("[ObjectPool]");
            holder.SetActive(false);
        }
        list.Add(obj);
        obj.SetActive(false);
        obj.transform.SetParent(holder.transform, false);
    }

    public static List<GameObject> GetPooledList_Mine(GameObject prefab)
    {
        if (!pooled.TryGetValue(prefab, out List<GameObject> list)) return new List<GameObject>();
        list.RemoveAll(o => o == null);
        return new List<GameObject>(list);
    }
}
