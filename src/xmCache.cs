/*
 * A prefilled object pool. Init, run from the base Awake, creates MaxCount inactive copies of
 * Prefab, and Get hands out the first inactive one, growing the pool when none is free. The batch
 * getters collect up to a set number of inactive objects without activating them, so callers must
 * switch each one on before asking again or they receive the same ones.
 */
using UnityEngine;

public class xmCache : xmCacheBase {
    public int MaxCount;
    public override void Init()
    {
        // Copies get their index appended to the name. A missing Prefab logs once for each of the
        // MaxCount passes and leaves the pool empty.
        for (int i = 0; i < MaxCount; i++)
        {
            GameObject cacheObject = null;
            if (Prefab != null)
            {
                cacheObject = Instantiate(Prefab);
                cacheObject.name = cacheObject.name+i.ToString();
                cacheObject.SetActive(false);
                _Cache.Add(cacheObject);
            }
            else
            {
                Debug.Log("Not set prefab");
            }
        }
    }

    public override GameObject Get()
    {
        return base.Get();
    }

    public override GameObject[] Get2()
    {
        // Unfilled slots stay null: with only one inactive object, the result is that object
        // followed by null. Unlike Get, these getters never grow the pool.
        GameObject[] cacheObjcet = new GameObject[2];
        int count = 0;
        for (int i = 0; i < _Cache.Count; i++)
        {
            if (!_Cache[i].gameObject.activeSelf)
            {
                cacheObjcet[count] = _Cache[i];
                count++;
                if (count >= 2)
                {
                    break;
                }
            }
        }
        return cacheObjcet;

    }

    public override GameObject[] Get3()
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

    public override GameObject[] Get6()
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

    public override GameObject[] GetX(int x)
    {
        // Same fill as Get3 with a length chosen by the caller; slots past the number of free
        // objects stay null.
        int len = x;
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
}
