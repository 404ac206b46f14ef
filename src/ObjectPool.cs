/*
 * Prebuilds num inactive copies of a prefab, registers itself with CacheTest under its cacheType,
 * and hands out copies on request.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool : MonoBehaviour
{
    public int num;
    public GameObject prefab;
    List<GameObject> pool = new List<GameObject>();

    public CacheTypeTest cacheType;
	
    void Start()
    {
        for (int i = 0; i < num; i++)
        {
            var go = Instantiate(prefab);
            go._SetActiveRecursively(false);
            pool.Add(go);
        }
        CacheTest.m_Instance.AddCache(cacheType,this);
    }

    public GameObject Get()
    {
        GameObject bullet = null;
        for (int i = 0; i < pool.Count; i++)
        {
            // An object counts as free while inactive, so the caller must activate what it gets;
            // deactivating it later makes it available again.
            if (!pool[i].activeSelf)
            {
                bullet = pool[i];
                break;
            }
        }
        // When every copy is in use, the pool grows by one instead of failing.
        if (bullet == null)
        {
            bullet = Instantiate(prefab);
            bullet._SetActiveRecursively(false);
            pool.Add(bullet);
        }
        return bullet;
    }
	
}
