/*
 * A central registry that maps each CacheType to the pool that registered for it and forwards
 * every request to that pool. Pools add themselves during their Awake, so lookups work once those
 * have run. Each getter checks the key first; for an unknown type it logs the type and returns
 * null. A known type can still yield null, or arrays with null slots, from the pool itself.
 */
using UnityEngine;
using System.Collections.Generic;


public class xmCacheManager : MonoBehaviour {

    public static xmCacheManager m_Instance;

    private Dictionary<CacheType, xmCacheBase> m_CacheData=new Dictionary<CacheType,xmCacheBase>();



    private void Awake()
    {
        // The first manager to wake becomes the instance; later ones keep their own dictionaries
        // but cannot be reached through m_Instance.
        if (m_Instance == null)
        {
            m_Instance = this;
        }
    }

    //add the cache
    public void AddCache(CacheType t,xmCacheBase c)
    {
        
        // Dictionary.Add throws on a type already present, so each CacheType maps to exactly one
        // pool.
        m_CacheData.Add(t, c);
    }

    public GameObject Get(CacheType t)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].Get();
        }
        Debug.Log("Cache data don't have:" + t.ToString());
        return null;
    }

    public GameObject[] Get2(CacheType t)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].Get2();
        }
        Debug.Log("Cache data don't have:" + t.ToString());
        return null;
    }

    public GameObject[] Get3(CacheType t)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].Get3();
        }
        Debug.Log("Cache data don't have:" + t.ToString());
        return null;
    }

    public GameObject[] Get6(CacheType t)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].Get6();
        }
        Debug.Log("Cache data don't have:" + t.ToString());
        return null;
    }

    /// <summary>
    /// Routed to the pool's Get by weapon type; the base pool returns null here, so only overriding
    /// subclasses yield objects.
    /// </summary>
    public GameObject Get(CacheType t ,WeaponType k)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].Get(k);
        }
        Debug.Log("there have no cache of this type"+t);
        return null;
    }

    /// <summary>
    /// Routed to the pool's Get by kind number, which the monster pool uses to choose a prefab
    /// kind; the base pool returns null.
    /// </summary>
    public GameObject Get(CacheType t, int k)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].Get(k);
        }
        Debug.Log("there have no cache of this type" + t);
        return null;
    }

    public GameObject GetInNetwork(CacheType t, int kind)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].GetInNetwork(kind);
        }
        Debug.Log("Cache data don't have:" + t.ToString());
        return null;
    }

    public GameObject GetInNetwork(Vector3 v,CacheType t, int kind)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].GetInNetwork(v,kind);
        }
        Debug.Log("Cache data don't have:" + t.ToString());
        return null;
    }

    public GameObject GetInNetwork(Vector3 v, CacheType t, int kind, object[] data)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].GetInNetwork(v, kind, data);
        }
        Debug.Log("Cache data don't have:" + t.ToString());
        return null;
    }

    public GameObject[] GetX(CacheType t,int k)
    {
        if (m_CacheData.ContainsKey(t))
        {
            return m_CacheData[t].GetX(k);
        }
        Debug.Log("Cache data don't have:" + t.ToString());
        return null;
    }
}
