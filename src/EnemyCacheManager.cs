/*
 * A single registry that maps each EnemyType to one pool. Enemy requests go through Get, which
 * logs and returns null for a type that has no pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyCacheManager : MonoBehaviour {
	public static EnemyCacheManager m_Instance;

	private Dictionary<EnemyType,EnemyCacheBase> enemyCacheData = new Dictionary<EnemyType,EnemyCacheBase>();

	void Awake(){
		m_Instance = this;
	}

	public void AddCache(EnemyType t,EnemyCacheBase c){
		// Dictionary.Add throws on a key that is already there, so each type can register only one
		// pool.
		enemyCacheData.Add(t,c);
	}

	public GameObject Get(EnemyType t){
		if(enemyCacheData.ContainsKey(t)){
			return enemyCacheData[t].Get();
		}else{
			Debug.Log("Cache data don't have:" + t);
			return null;
		}
	}
}
