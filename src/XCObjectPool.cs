using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes the game's objects from the prefabs under Resources/&lt;resourcePath&gt;&lt;subPath&gt;&lt;name&gt;
/// and takes them back: Destroy with pooled set keeps the object inactive in the ObjectPool of
/// its prefab, and the next CreateObject of that prefab hands it out again.
/// </summary>
public class XCObjectPool : XCSingleton<XCObjectPool>
{
    public static string resourcePath = string.Empty;

    Dictionary<string, GameObject> m_prefabs = new Dictionary<string, GameObject>();
    Dictionary<string, ObjectPool> m_pools = new Dictionary<string, ObjectPool>();

    // instance id of a made object -> the key of the prefab it came from
    Dictionary<int, string> m_madeFrom = new Dictionary<int, string>();

    public GameObject GetPrefab(string subPath, string name)
    {
        string key = subPath + name;
        GameObject prefab;
        if (!m_prefabs.TryGetValue(key, out prefab) || prefab == null)
        {
            prefab = Resources.Load<GameObject>(resourcePath + key);
            m_prefabs[key] = prefab;
        }
        return prefab;
    }

    public GameObject CreateObject(string prefabName, string subPath = "")
    {
        string key = subPath + prefabName;

        GameObject obj = TakeFromPool(key);
        if (obj == null)
        {
            GameObject prefab = GetPrefab(subPath, prefabName);
            if (prefab == null)
            {
                Debug.LogError("XCObjectPool: no prefab " + resourcePath + key);
                return null;
            }

            obj = (GameObject)Instantiate(prefab);
            obj.name = prefabName;
            m_madeFrom[obj.GetInstanceID()] = key;
        }

        obj.SetActive(true);
        return obj;
    }

    public GameObject CreateNGUIObject(string prefabName, GameObject parent, string subPath = "")
    {
        GameObject obj = CreateNGUIObject(GetPrefab(subPath, prefabName), parent, subPath);
        if (obj != null) m_madeFrom[obj.GetInstanceID()] = subPath + prefabName;
        return obj;
    }

    public GameObject CreateNGUIObject(GameObject prefab, GameObject parent, string subPath = "")
    {
        if (prefab == null)
            return null;

        GameObject obj = NGUITools.AddChild(parent, prefab);
        obj.name = prefab.name;
        return obj;
    }

    /// <summary>
    /// A pooled object is only put away (inactive, under the pool); any other is destroyed.
    /// </summary>
    public void Destroy(GameObject obj, bool pooled = true)
    {
        if (obj == null)
            return;

        string key;
        if (pooled && m_madeFrom.TryGetValue(obj.GetInstanceID(), out key))
        {
            obj.SetActive(false);
            obj.transform.parent = transform;

            ObjectPool pool;
            if (!m_pools.TryGetValue(key, out pool))
            {
                pool = new ObjectPool();
                m_pools.Add(key, pool);
            }
            pool.Add(obj.GetInstanceID(), obj);
            return;
        }

        m_madeFrom.Remove(obj.GetInstanceID());
        Object.Destroy(obj);
    }

    GameObject TakeFromPool(string key)
    {
        ObjectPool pool;
        if (!m_pools.TryGetValue(key, out pool))
            return null;

        // Objects destroyed with their parent while put away come back as null: skip them.
        while (!pool.isEmpty)
        {
            GameObject obj = pool.Get();
            if (obj != null)
                return obj;
        }
        return null;
    }
}
