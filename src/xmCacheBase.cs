/*
 * Base of the pools. On Awake each pool registers itself with the cache manager under m_Type and
 * then runs Init. It supplies a growing single Get and fixed-size batch getters over _Cache, and
 * the other overloads return null so subclasses can replace them. An object counts as free while
 * it is inactive, so handing one out does not reserve it; the caller reserves it by activating it.
 */
using UnityEngine;
using System.Collections.Generic;

public class xmCacheBase : MonoBehaviour {

    public GameObject Prefab;
    public CacheType m_Type;
    public List<GameObject> _Cache = new List<GameObject>();

    public virtual void Init()
    {
        
    }

    public virtual GameObject Get()
    {
        
        GameObject cacheObjcet = null;
        // Takes the first inactive object in list order.
        for(int i = 0;i<_Cache.Count;i++){
            if (!_Cache[i].gameObject.activeSelf)
            {
                cacheObjcet = _Cache[i];
                break;
            }
        }

        // When all are in use, a new inactive instance is made and kept, so the pool grows without
        // limit under load.
        if(cacheObjcet==null)
        {

            cacheObjcet = Instantiate(Prefab);
            cacheObjcet._SetActiveRecursively(false);
            _Cache.Add(cacheObjcet);
        }

        return cacheObjcet;
    }

    public virtual GameObject[] Get2()
    {
        // A fixed array of two; it stays partly or wholly null when fewer objects are free, and
        // nothing new is created.
        GameObject[] cacheObjcet=new GameObject[2];
        int count=0;
        for (int i = 0; i < _Cache.Count; i++)
        {
            if(!_Cache[i].gameObject.activeSelf){
                cacheObjcet[count] = _Cache[i];
                count++;
                if(count>=2){
                    break;
                }
            }
        }
        return cacheObjcet;
    }

    public virtual GameObject[] Get3()
    {
        int len = 3;
        GameObject[] cacheObjcet = new GameObject[len];
        int count = 0;
        for (int i = 0; i < _Cache.Count; i++)
        {
            if (!_Cache[i].gameObject.activeSelf)
            {
                cacheObjcet[count] = _Cache[i];
                count++;
                if (count >= len)
                {
                    break;
                }
            }
        }
        return cacheObjcet;
    }

    public virtual GameObject[] Get6()
    {
        int len = 6;
        GameObject[] cacheObjcet = new GameObject[len];
        int count = 0;
        for (int i = 0; i < _Cache.Count; i++)
        {
            if (!_Cache[i].gameObject.activeSelf)
            {
                cacheObjcet[count] = _Cache[i];
                count++;
                if (count >= len)
                {
                    break;
                }
            }
        }
        return cacheObjcet;
    }

    public virtual GameObject Get(WeaponType t)
    {
        return null;
    }
    public virtual GameObject Get(int t)
    {
        return null;
    }

    public virtual GameObject[] GetX(int x)
    {
        return null;
    }
    public virtual GameObject GetInNetwork(int kind)
    {
        return null;
    }
    public virtual GameObject GetInNetwork(int kind,int ammonum)
    {
        return null;
    }

    public virtual GameObject GetInNetwork(Vector3 v, int kind)
    {
        return null;
    }

    public virtual GameObject GetInNetwork(Vector3 v, int kind, object[] datas)
    {
        return null;
    }

   
	// Use this for initialization
    private void Awake()
    {
        // The manager's singleton is set in its own Awake, which may not have run yet; in that
        // case the manager is found on this object or a parent instead. A second pool with the
        // same m_Type makes the manager's Dictionary.Add throw, and Init below is then skipped.
        if (xmCacheManager.m_Instance != null)
        {
            xmCacheManager.m_Instance.AddCache(m_Type,this);
        }
        else
        {
            this.gameObject.GetComponentInParent<xmCacheManager>().AddCache(m_Type, this);
           
        }

        Init();
    }
}
