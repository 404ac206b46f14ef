/*
 * Pools monsters built from several prefabs, tagging each with its prefab index as its kind.
 * Spawners can then ask for any free monster or for one of a given kind. Unlike the base pool it
 * never grows: when nothing suitable is inactive, it logs and returns null.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pairs a pooled monster with the index of the prefab it was made from.
/// </summary>
public class SpawnCache
{
    public GameObject m_cacheMst;
    public int m_kind;

    public SpawnCache(GameObject mst, int kind)
    {
        this.m_kind = kind;
        this.m_cacheMst = mst;
    }
}

/// <summary>
/// manager the spawn of all kind of Monsters
/// </summary>
public class xmCacheMstManager : xmCacheBase {
    public int m_MaxCount;
    public GameObject[] Prefabs;
	/// <summary>
	/// Declared anew here; this list, not the base GameObject list, is the one Init and both
	/// getters use.
	/// </summary>
	public List<SpawnCache> _Cache = new List<SpawnCache>();
	
    public override void Init()
    {
        // Every prefab is pooled m_MaxCount times under its index as kind. For example, 4 prefabs
        // with m_MaxCount 5 give 20 monsters.
        for (int j = 0; j < Prefabs.Length; j++)
        {
            for (int i = 0; i < m_MaxCount; i++)
            {
				GameObject cacheObject = Instantiate(Prefabs[j]);
                // Instantiate names a copy after its prefab, and the prefab index is appended to
                // that name.
                cacheObject.name = cacheObject.name + j.ToString();
				cacheObject._SetActiveRecursively(false);
                _Cache.Add(new SpawnCache(cacheObject, j));
            } 
        }
    }

    public override GameObject Get()
    {
        GameObject m = null;
		// The loop does not stop at a match, so the last inactive monster in list order is
		// returned; when all are free, that is the final copy of the last prefab.
		for(int i=0;i<_Cache.Count;i++){
			if(!_Cache[i].m_cacheMst.activeSelf){
		     	m = _Cache[i].m_cacheMst;
			}
		}
		
		if(m == null){
			Debug.Log("Get Monster failed");
		}
		
		return m;
    }

    public override GameObject Get(int kind)
    {
        GameObject m = null;
        for (int i = 0; i < _Cache.Count; i++)
        {
            // Same scan filtered by kind, so it returns the last free monster of that kind.
            if (!_Cache[i].m_cacheMst.activeSelf && _Cache[i].m_kind.Equals(kind))
            {
                m = _Cache[i].m_cacheMst;
            }
        }

        if (m == null)
        {
            Debug.Log("Get Monster failed kind = "+kind);
        }

        return m;
    }

    public override GameObject GetInNetwork(int kind)
    {
        return null;
    }

    public void SetAllReference()
    {
    }
}
