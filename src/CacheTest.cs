/*
 * Test harness that maps each CacheTypeTest to the ObjectPool registered for it and, on Space,
 * takes one pooled object and shows it at the world origin.
 */
using UnityEngine;
using System.Collections.Generic;

public class CacheTest : MonoBehaviour
{
    public static CacheTest m_Instance;
    Dictionary<CacheTypeTest, ObjectPool> m_Pool = new Dictionary<CacheTypeTest, ObjectPool>();

	void Awake ()
    {
        if (m_Instance == null)
        {
            m_Instance = this;
        }
	}
    public GameObject Get(CacheTypeTest cacheType)
    {
        GameObject go = null;
        // A type with no registered pool yields null.
        if (m_Pool.ContainsKey(cacheType))
        {
            go = m_Pool[cacheType].Get();
        }
        return go;
    }
    public void AddCache(CacheTypeTest c,ObjectPool p)
    {
        // Pools call this from their Start; Dictionary.Add throws if the same type is registered
        // twice.
        m_Pool.Add(c, p);

    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            GameObject tBullet = Get(CacheTypeTest.test);
            tBullet._SetActiveRecursively(true);
            tBullet.transform.rotation = new Quaternion(0,0,0,0);
            tBullet.transform.position = Vector3.zero;
        }
    }
}
