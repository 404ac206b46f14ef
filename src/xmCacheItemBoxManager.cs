/*
 * A pool subclass whose Init creates nothing and whose kind, network and weapon lookups return
 * null, the weapon lookup also logging the requested type. The plain Get is inherited from the
 * base pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class xmCacheItemBoxManager : xmCacheBase {
    public int MaxCount;
    // collects of child node, for example:Shield-0;Shield-1;Health-0...etc
    public Dictionary<string, List<GameObject>> m_cacheList =
        new Dictionary<string, List<GameObject>>();

    public override void Init()
    {
    }

    public override GameObject GetInNetwork(int kind)
    {
        return null;
    }

    public override GameObject GetInNetwork(Vector3 v, int kind, object[] datas)
    {
        return null;
    }

    public override GameObject Get(int k)
    { 
        return null;
    }

    public override GameObject Get(WeaponType k)
    {
        Debug.Log("No such weapon box in cache"+k);
        return null;
    }
}
