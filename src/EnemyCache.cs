/*
 * A pool for one enemy prefab. When the base class's Awake calls Init, it creates MaxCount
 * inactive copies, each named with its index added.
 */
using UnityEngine;

public class EnemyCache : EnemyCacheBase {
	public int MaxCount;
	
	public override void Init()
	{
		for (int i = 0; i < MaxCount; ++i)
		{
			GameObject obj = null;
			if (Prefab != null)
			{
				obj = Instantiate(Prefab);
				obj.name += i.ToString();
				obj.SetActive(false);
				_Cache.Add(obj);
			}
			else
			{
				Debug.Log("Not set prefab");
			}
		}
	}
	
	public override GameObject Get() {
		return base.Get();
	}
}
