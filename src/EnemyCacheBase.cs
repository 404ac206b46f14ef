/*
 * A pool of enemy objects for one EnemyType. On Awake it registers itself with EnemyCacheManager
 * and then runs Init to fill itself. Get returns the first inactive object in the list; when none
 * is free, it creates, stores and returns a new inactive copy.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyCacheBase : MonoBehaviour {
	public GameObject Prefab;
	public EnemyType m_Type;
	
	public List<GameObject> _Cache = new List<GameObject>();
	
	public virtual void Init()
	{
		
	}

	public virtual GameObject Get()
	{
		GameObject temp = null;
		for(int i = 0; i < _Cache.Count; i++)
		{
			if(!_Cache[i].gameObject.activeSelf)
			{
				temp = _Cache[i];
				break;
			}
		}
		if(temp == null)
		{
			temp = Instantiate(Prefab);
			temp._SetActiveRecursively(false);
			_Cache.Add(temp);
		}
		return temp;
	}

	void Awake()
	{
		if(EnemyCacheManager.m_Instance != null)
		{
			EnemyCacheManager.m_Instance.AddCache(m_Type,this);
		}else
		{
			// If the manager's Awake has not run yet, the manager is found among the parents
			// instead.
			gameObject.GetComponentInParent<EnemyCacheManager>().AddCache(m_Type,this);
		}
		Init();
	}
}
