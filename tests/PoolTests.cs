/*
 * Exercises the object pools: the map's own caches handing out inactive copies, pools built by
 * hand in an empty scene that grow past a full count, and a kinded monster pool that picks copies
 * by prefab index. A copy counts as taken once it is set active. Get alone leaves it inactive, so
 * repeated calls return the same free copy until the caller activates it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PoolTests
{
	/// <summary>
	/// A prefab as a scene keeps it: an inactive object that pools copy.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	static T Pool<T>(Component manager, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		// Every pool in these tests is built as a child of its manager's transform.
		go.transform.SetParent(manager.transform);
		return go.AddComponent<T>();
	}

	static xmCacheMstManager Monsters(xmCacheManager manager, int count)
	{
		xmCacheMstManager mst = Pool<xmCacheMstManager>(manager, "monsters");
		// Three prefabs with a max count of two give six copies, two per prefab, with kinds 0, 1
		// and 2 in prefab order, as checked below.
		mst.m_Type = CacheType.enemy_giant;
		mst.m_MaxCount = count;
		mst.Prefabs = new[] { Prefab("worm"), Prefab("giant"), Prefab("crab") };
		return mst;
	}

	[Fact]
	public void MapPoolsHandOutTheirFreeCopies()
	{
		Play.Map("Egypt", "Survival");
		xmCacheManager caches = xmCacheManager.m_Instance;
		// Get does not activate what it returns, so the test activates this copy to take it out of
		// the free ones.
		GameObject first = caches.Get(CacheType.bulletEffect);
		Assert.False(first.activeSelf);
		first.SetActive(true);
		GameObject[] six = caches.Get6(CacheType.bulletEffect);
		// The six are distinct inactive copies, and none of them is the activated first one.
		Assert.Equal(6, six.Where(g => g != null && !g.activeSelf && g != first).Distinct().Count());
		// Nothing activated the six, so each getter starts again from the same free copies in the
		// same order.
		Assert.Same(six[0], caches.Get(CacheType.bulletEffect));
		Assert.Equal(six.Take(2), caches.Get2(CacheType.bulletEffect));
		Assert.Equal(six.Take(3), caches.Get3(CacheType.bulletEffect));
		Assert.Equal(six.Take(4), caches.GetX(CacheType.bulletEffect, 4));

		GameObject octopus = EnemyCacheManager.m_Instance.Get(EnemyType.octopus);
		Assert.False(octopus.activeSelf);
		Assert.StartsWith("Octopus", octopus.name);
	}

	[Fact]
	public void FullPoolsGrowByOneWhileMultiGetsLeaveSlotsEmpty()
	{
		TestScene.Begin();
		xmCache effects = null;
		EnemyCache octopi = null;
		TestScene.Load(() =>
		{
			effects = Pool<xmCache>(new GameObject("caches").AddComponent<xmCacheManager>(), "effects");
			effects.m_Type = CacheType.bulletEffect;
			// MaxCount 1 gives each pool a single copy, so the second Get below can only succeed
			// by growing the pool.
			effects.MaxCount = 1;
			effects.Prefab = Prefab("effect");
			octopi = Pool<EnemyCache>(new GameObject("enemies").AddComponent<EnemyCacheManager>(), "octopi");
			octopi.m_Type = EnemyType.octopus;
			octopi.MaxCount = 1;
			octopi.Prefab = Prefab("octopus");
			new GameObject("test").AddComponent<CacheTest>();
			ObjectPool bullets = new GameObject("bullets").AddComponent<ObjectPool>();
			bullets.cacheType = CacheTypeTest.test;
			bullets.num = 1;
			bullets.prefab = Prefab("bullet");
			// The prefab is moved off the origin so that the bullets' position can be told apart
			// from the prefab's.
			bullets.prefab.transform.position = new Vector3(5, 5, 5);
		});
		foreach (System.Func<GameObject> get in new System.Func<GameObject>[] { () => xmCacheManager.m_Instance.Get(CacheType.bulletEffect), () => EnemyCacheManager.m_Instance.Get(EnemyType.octopus) })
		{
			GameObject a = get();
			a.SetActive(true);
			GameObject b = get();
			Assert.NotSame(a, b);
			Assert.False(b.activeSelf);
			b.SetActive(true);
		}
		// Each pool grew by exactly one copy, from one to two.
		Assert.Equal(2, effects._Cache.Count);
		Assert.Equal(2, octopi._Cache.Count);
		// With both copies active, the multi-gets return arrays of the requested length holding
		// only nulls.
		Assert.Equal(new GameObject[2], xmCacheManager.m_Instance.Get2(CacheType.bulletEffect));
		Assert.Equal(new GameObject[6], xmCacheManager.m_Instance.Get6(CacheType.bulletEffect));

		// The two Space presses leave two active bullet clones at the origin, not at the prefab's
		// (5, 5, 5).
		Play.Key(KeyCode.Space);
		Play.Key(KeyCode.Space);
		GameObject[] shown = EngineHost.s_Objects.Where(o => o.name == "bullet(Clone)" && o.activeSelf).ToArray();
		Assert.Equal(2, shown.Length);
		Assert.All(shown, o => Assert.Equal(Vector3.zero, o.transform.position));
	}

	[Fact]
	public void KindedPoolsHandOutFreeMonstersByKindWithoutGrowingAndNoWeaponBoxes()
	{
		TestScene.Begin();
		xmCacheMstManager mst = null;
		TestScene.Load(() =>
		{
			xmCacheManager manager = new GameObject("caches").AddComponent<xmCacheManager>();
			mst = Monsters(manager, 2);
			// The box pool has no entry for the M4, so the lookup below logs a message.
			Pool<xmCacheItemBoxManager>(manager, "boxes").m_Type = CacheType.None;
		});
		Assert.Contains("No such weapon box in cacheM4", TestScene.Logged(() => xmCacheManager.m_Instance.Get(CacheType.None, WeaponType.M4)));
		Assert.Equal(new[] { 0, 0, 1, 1, 2, 2 }, mst._Cache.Select(c => c.m_kind));
		Assert.StartsWith("worm(Clone)", xmCacheManager.m_Instance.Get(CacheType.enemy_giant, 0).name);
		GameObject first = xmCacheManager.m_Instance.Get(CacheType.enemy_giant, 1);
		Assert.StartsWith("giant(Clone)", first.name);
		first.SetActive(true);
		// The second free copy of kind 1 is a different object from the first.
		GameObject second = xmCacheManager.m_Instance.Get(CacheType.enemy_giant, 1);
		Assert.StartsWith("giant(Clone)", second.name);
		Assert.NotSame(first, second);
		second.SetActive(true);
		// With both kind-1 copies active, the kinded Get returns null, and the count check below
		// shows the pool stayed at six copies.
		Assert.Null(xmCacheManager.m_Instance.Get(CacheType.enemy_giant, 1));
		Assert.StartsWith("crab(Clone)", xmCacheManager.m_Instance.Get(CacheType.enemy_giant).name);
		Assert.Equal(6, mst._Cache.Count);
	}
}
