// The maps' spawn scenes: pools with their inactive prefabs, the enemies, and the spawners (stage:
// SpawnSystem with battle fields and arrows; survival: SurvivalSpwan with squads and waves, plus
// the data-file level of SurvivalModeManager). EnemyManager is in both, without a mode of its own:
// it holds the enemy root that EnemyAlert watches and yells now and then.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static readonly EnemyType[] pooledEnemies = { EnemyType.bigEye, EnemyType.giant, EnemyType.worm, EnemyType.octopus, EnemyType.turtle, EnemyType.lizard };

	/// <summary>
	/// Three fields 40 units apart along z, each with five spawn points 20 units ahead of it and
	/// two waves; an arrow between each field and the next.
	/// </summary>
	public static void StageSpawn(MapType map)
	{
		Dictionary<EnemyType, GameObject> enemies = Prefabs(false);
		Transform enemyRoot = Obj("Enemies", null, Vector3.zero).transform;

		GameObject go = Obj("SpawnSystem", null, Vector3.zero);
		SpawnSystem spawn = go.AddComponent<SpawnSystem>();
		List<SpawnWave>[] waves = StageWaves();
		spawn.battleFields = new BattleField[waves.Length];
		spawn.arrows = new GameObject[waves.Length - 1];
		for (int i = 0; i < waves.Length; i++)
		{
			BattleField field = Obj("BattleField" + (i + 1), go.transform, new Vector3(0, 0, 40 * i)).AddComponent<BattleField>();
			field.index = i;
			field.snowmanPrefab = enemies[EnemyType.snowMan];
			field.SpawnWaves = waves[i];
			for (int k = 0; k < 5; k++)
			{
				Obj("SpawnPoint" + (k + 1), field.transform, Around(20, -60 + 30 * k)).AddComponent<SpawnPoint>();
			}
			spawn.battleFields[i] = field;
			if (i < waves.Length - 1)
			{
				GameObject arrow = Obj("Arrow" + (i + 1), go.transform, new Vector3(0, 1.6f, 40 * i + 8));
				arrow.tag = "enemy";
				arrow.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1, 1);
				arrow.AddComponent<Arrow>();
				spawn.arrows[i] = arrow;
			}
		}
		spawn.maxEnemyNum = 10;
		spawn.enemyRoot = enemyRoot;
		spawn.enemies = new List<GameObject>();

		NewEnemyManager(enemyRoot, enemies[EnemyType.snowMan]);
	}

	/// <summary>
	/// Three squads of six spawn points 22 units out (ahead, right, left) and six waves.
	/// </summary>
	public static void SurvivalSpawn(MapType map)
	{
		Dictionary<EnemyType, GameObject> enemies = Prefabs(true);
		Transform enemyRoot = Obj("Enemies", null, Vector3.zero).transform;

		GameObject go = Obj("SurvivalSpawn", null, Vector3.zero);
		SurvivalSpwan spawn = go.AddComponent<SurvivalSpwan>();
		float[] directions = { 0, 80, -80 };
		spawn.Squads = new SurvivalSquad[3];
		for (int i = 0; i < 3; i++)
		{
			SurvivalSquad squad = Obj("Squad" + (i + 1), go.transform, Vector3.zero).AddComponent<SurvivalSquad>();
			squad.index = i;
			squad.spawnPoints = new Transform[6];
			for (int k = 0; k < 6; k++)
			{
				squad.spawnPoints[k] = Obj("SpawnPoint" + (k + 1), squad.transform, Around(22, directions[i] - 25 + 10 * k)).transform;
			}
			spawn.Squads[i] = squad;
		}
		spawn.survivalWavs = SurvivalWaves();
		spawn.snowmanPrefab = enemies[EnemyType.snowMan];
		spawn.enemyRoot = enemyRoot;
		spawn.enemies = new List<GameObject>();
		spawn.maxEnemyNum = 15;

		NewEnemyManager(enemyRoot, enemies[EnemyType.snowMan]);
		Obj("SurvivalModeManager", null, Vector3.zero).AddComponent<SurvivalModeManager>().level = SurvivalLevel(map);
	}

	/// <summary>
	/// A point on the ground at that distance from the parent, the angle in degrees from +z toward
	/// +x.
	/// </summary>
	static Vector3 Around(float distance, float degrees)
	{
		double a = degrees * System.Math.PI / 180.0;
		return new Vector3(distance * (float)System.Math.Sin(a), 0, distance * (float)System.Math.Cos(a));
	}

	static List<SpawnWave>[] StageWaves()
	{
		return new List<SpawnWave>[]
		{
			new List<SpawnWave>
			{
				Wave(Info(EnemyType.random, 1, 0), Info(EnemyType.random, 3, 0)),
				Wave(Info(EnemyType.octopus, 2, 1), Info(EnemyType.random, 0, 0), Info(EnemyType.random, 4, 0)),
			},
			new List<SpawnWave>
			{
				Wave(Info(EnemyType.turtle, 2, 0), Info(EnemyType.random, 0, 2)),
				Wave(Info(EnemyType.lizard, 1, 0), Info(EnemyType.random, 3, 3), Info(EnemyType.random, 4, 1)),
			},
			new List<SpawnWave>
			{
				Wave(Info(EnemyType.snowMan, 2, 0), Info(EnemyType.random, 0, 0)),
				Wave(Info(EnemyType.random, 1, 1), Info(EnemyType.random, 3, 2), Info(EnemyType.turtle, 4, 0)),
			},
		};
	}

	static SpawnWave Wave(params EnemyInfo[] enemies)
	{
		SpawnWave wave = new SpawnWave();
		wave.enemiesInfo = new List<EnemyInfo>(enemies);
		return wave;
	}

	static EnemyInfo Info(EnemyType type, int spawnPoint, int buff)
	{
		EnemyInfo info = new EnemyInfo();
		info.enemyType = type;
		info.spawnPoint = spawnPoint;
		info.buff = buff;
		return info;
	}

	/// <summary>
	/// Six waves; after the last one the fifth repeats. Buffs go only to the mixed kinds (random),
	/// which carry mask, shield and skateboard; counts stay within a squad's six points.
	/// </summary>
	static List<SurvivalWave> SurvivalWaves()
	{
		return new List<SurvivalWave>
		{
			SWave(Sub(3, 0, EnemyType.random, 0), Sub(3, 1, EnemyType.random, 0), Sub(2, 2, EnemyType.random, 0)),
			SWave(Sub(3, 0, EnemyType.random, 1), Sub(2, 1, EnemyType.turtle, 0), Sub(3, 2, EnemyType.random, 0)),
			SWave(Sub(3, 0, EnemyType.random, 2), Sub(2, 1, EnemyType.lizard, 0), Sub(1, 2, EnemyType.snowMan, 0)),
			SWave(Sub(4, 0, EnemyType.random, 3), Sub(2, 1, EnemyType.turtle, 0), Sub(2, 2, EnemyType.lizard, 0), Sub(3, 1, EnemyType.random, 1)),
			SWave(Sub(4, 0, EnemyType.random, 1), Sub(1, 1, EnemyType.snowMan, 0), Sub(3, 2, EnemyType.random, 2), Sub(2, 0, EnemyType.turtle, 0)),
			SWave(Sub(4, 0, EnemyType.random, 2), Sub(2, 1, EnemyType.lizard, 0), Sub(2, 2, EnemyType.snowMan, 0), Sub(4, 1, EnemyType.random, 3)),
		};
	}

	static SurvivalWave SWave(params SurvivalSubWave[] subWaves)
	{
		SurvivalWave wave = new SurvivalWave();
		wave.subWaves = new List<SurvivalSubWave>(subWaves);
		return wave;
	}

	static SurvivalSubWave Sub(int count, int squad, EnemyType type, int buff)
	{
		SurvivalSubWave sub = new SurvivalSubWave();
		sub.count = count;
		sub.squad = squad;
		sub.enemyType = type;
		sub.buff = buff;
		return sub;
	}

	/// <summary>
	/// EnemyManager at the map's centre: the UFO (its root parked far away, looking back at the
	/// centre), ten spawn points for the data file's point numbers 1 to 10, and the shared enemy
	/// root. Its mode stays none here: the spawning of survival is SurvivalSpwan's.
	/// </summary>
	static EnemyManager NewEnemyManager(Transform enemyRoot, GameObject snowman)
	{
		GameObject go = Obj("EnemyManager", null, Vector3.zero);
		EnemyManager manager = go.AddComponent<EnemyManager>();
		manager.gameMode = EnemyManager.GameMode.none;
		manager.maxEnemyNum = 15;
		manager.enemyRoot = enemyRoot;
		manager.snowmanPrefab = snowman;
		manager.ufoRoot = Obj("UFORoot", go.transform, new Vector3(-99999, -99999, -99999)).transform;
		Obj("UFO", manager.ufoRoot, Vector3.zero).AddComponent<Animator>();
		Transform[][] points = new Transform[10][];
		for (int i = 0; i < 10; i++)
		{
			points[i] = new Transform[] { Obj("EnemyPoint" + (i + 1), go.transform, Around(24, 36 * i)).transform };
		}
		manager.spawnPonts_1 = points[0];
		manager.spawnPonts_2 = points[1];
		manager.spawnPonts_3 = points[2];
		manager.spawnPonts_4 = points[3];
		manager.spawnPonts_5 = points[4];
		manager.spawnPonts_6 = points[5];
		manager.spawnPonts_7 = points[6];
		manager.spawnPonts_8 = points[7];
		manager.spawnPonts_9 = points[8];
		manager.spawnPonts_10 = points[9];
		return manager;
	}

	// ---- pools and prefabs ----

	/// <summary>
	/// The inactive prefabs under "Prefabs", xmCacheManager with the effect, grenade and launcher
	/// pools (and, for survival, EnemyManager's enemy_* pools), and EnemyCacheManager with a cache
	/// per pooled EnemyType. Returns the enemy prefabs, the snowman's included.
	/// </summary>
	static Dictionary<EnemyType, GameObject> Prefabs(bool survival)
	{
		Transform holder = Obj("Prefabs", null, Vector3.zero).transform;
		Dictionary<EnemyType, GameObject> enemies = new Dictionary<EnemyType, GameObject>();
		enemies[EnemyType.bigEye] = Mixed("BigEye", holder, 1f);
		enemies[EnemyType.giant] = Mixed("Giant", holder, 1.4f);
		enemies[EnemyType.worm] = Mixed("Worm", holder, 0.8f);
		enemies[EnemyType.octopus] = Mixed("Octopus", holder, 1f);
		enemies[EnemyType.turtle] = TurtlePrefab(holder);
		enemies[EnemyType.lizard] = LizardPrefab(holder);
		enemies[EnemyType.snowMan] = SnowManPrefab(holder);

		GameObject effect = Effect("BulletEffect", holder, 0.3f);
		GameObject cloud = Effect("Cloud", holder, 1f);
		GameObject explosion = Effect("Explosion", holder, 1f);

		GameObject grenade = Prefab("GrenadeBullet", holder);
		GrenadeBullet grenadeBullet = grenade.AddComponent<GrenadeBullet>();
		// The grenade flies along its -forward and falls; its contact ray looks ahead and down.
		grenadeBullet.checkPoint = Obj("checkPoint", grenade.transform, Vector3.zero).transform;
		grenadeBullet.checkPoint.localEulerAngles = new Vector3(45, 180, 0);

		GameObject launcherBullet = Prefab("LauncherBullet", holder);
		BoxCollider trigger = launcherBullet.AddComponent<BoxCollider>();
		trigger.size = new Vector3(0.3f, 0.3f, 0.3f);
		trigger.isTrigger = true;
		launcherBullet.AddComponent<Rigidbody>();
		launcherBullet.AddComponent<GrenadeLauncherBullet>();

		GameObject caches = Obj("xmCacheManager", null, Vector3.zero);
		caches.AddComponent<xmCacheManager>();
		Pool(caches.transform, CacheType.bulletEffect, effect, 10);
		Pool(caches.transform, CacheType.cloud, cloud, 5);
		Pool(caches.transform, CacheType.explosion, explosion, 3);
		Pool(caches.transform, CacheType.grenade, grenade, 3);
		Pool(caches.transform, CacheType.grenadeLauncher_bullet, launcherBullet, 3);
		if (survival)
		{
			Pool(caches.transform, CacheType.enemy_octopus, enemies[EnemyType.octopus], 3);
			Pool(caches.transform, CacheType.enemy_bigeye, enemies[EnemyType.bigEye], 3);
			Pool(caches.transform, CacheType.enemy_worm, enemies[EnemyType.worm], 3);
			Pool(caches.transform, CacheType.enemy_giant, enemies[EnemyType.giant], 3);
			Pool(caches.transform, CacheType.enemy_turtle, enemies[EnemyType.turtle], 3);
			Pool(caches.transform, CacheType.enemy_lizard, enemies[EnemyType.lizard], 3);
		}

		GameObject enemyCaches = Obj("EnemyCacheManager", null, Vector3.zero);
		enemyCaches.AddComponent<EnemyCacheManager>();
		foreach (EnemyType type in pooledEnemies)
		{
			EnemyCache cache = Obj(type + "Cache", enemyCaches.transform, Vector3.zero).AddComponent<EnemyCache>();
			cache.m_Type = type;
			cache.Prefab = enemies[type];
			cache.MaxCount = 4;
		}
		return enemies;
	}

	static void Pool(Transform manager, CacheType type, GameObject prefab, int count)
	{
		xmCache cache = Obj(type + "Cache", manager, Vector3.zero).AddComponent<xmCache>();
		cache.m_Type = type;
		cache.Prefab = prefab;
		cache.MaxCount = count;
	}

	/// <summary>
	/// A prefab: an inactive object, never woken itself; its copies wake when activated.
	/// </summary>
	static GameObject Prefab(string name, Transform holder)
	{
		GameObject go = Obj(name, holder, Vector3.zero);
		go.SetActive(false);
		return go;
	}

	static GameObject Effect(string name, Transform holder, float time)
	{
		GameObject go = Prefab(name, holder);
		go.AddComponent<SelfHide>().time = time;
		return go;
	}

	/// <summary>
	/// An enemy's common parts: nav agent, the "score" popup (Animator + TextMesh, first child so
	/// name lookups find it before any rider's), and head and body fragments (tag enemy,
	/// MeshCollider, MeshRenderer). Size scales the body; the root stands on the ground.
	/// </summary>
	static T EnemyBody<T>(string name, Transform parent, Vector3 localPosition, float size) where T : Enemy
	{
		GameObject go = Obj(name, parent, localPosition);
		go.AddComponent<NavMeshAgent>().speed = 1.2f;
		GameObject score = Obj("score", go.transform, new Vector3(0, 2.4f * size, 0));
		score.AddComponent<Animator>();
		score.AddComponent<TextMesh>();
		EnemyFragment head = Fragment<EnemyFragment>("head", go.transform, new Vector3(0, 1.7f, 0) * size, new Vector3(0.5f, 0.5f, 0.5f) * size, FragmentType.Head);
		EnemyFragment body = Fragment<EnemyFragment>("body", go.transform, new Vector3(0, 0.9f, 0) * size, new Vector3(0.8f, 1.1f, 0.6f) * size, FragmentType.Body);
		T enemy = go.AddComponent<T>();
		enemy.fragments = new EnemyFragment[] { head, body };
		enemy.numOfMonster = 1;
		head.mainBody = enemy;
		body.mainBody = enemy;
		return enemy;
	}

	static T Fragment<T>(string name, Transform parent, Vector3 localPosition, Vector3 scale, FragmentType type) where T : EnemyFragment
	{
		GameObject go = Obj(name, parent, localPosition);
		go.transform.localScale = scale;
		go.tag = "enemy";
		go.AddComponent<MeshCollider>();
		go.AddComponent<MeshRenderer>().material = new Material(name);
		T fragment = go.AddComponent<T>();
		fragment.fragmentType = type;
		return fragment;
	}

	/// <summary>
	/// The four mixed kinds (bigEye, giant, worm, octopus) use the Octopus script, the one plain
	/// enemy with stats, and carry the three buff props: mask, shield, skateboard ("sb").
	/// </summary>
	static GameObject Mixed(string name, Transform holder, float size)
	{
		Octopus enemy = EnemyBody<Octopus>(name, holder, Vector3.zero, size);
		NewProp(enemy.transform, "mask", new Vector3(0, 1.7f, 0.35f) * size, new Vector3(0.5f, 0.4f, 0.1f) * size);
		NewProp(enemy.transform, "shield", new Vector3(0, 0.9f, 0.5f) * size, new Vector3(0.9f, 1f, 0.1f) * size);
		NewProp(enemy.transform, "sb", new Vector3(0, 0.05f, 0), new Vector3(0.6f, 0.1f, 1.2f) * size);
		enemy.gameObject.SetActive(false);
		return enemy.gameObject;
	}

	static void NewProp(Transform enemy, string name, Vector3 localPosition, Vector3 scale)
	{
		GameObject go = Obj(name, enemy, localPosition);
		go.transform.localScale = scale;
		// The prop's collider is on only while it falls.
		go.AddComponent<MeshCollider>().enabled = false;
		go.AddComponent<MeshRenderer>().material = new Material(name);
		go.AddComponent<EnemyProp>().hp = 3;
	}

	/// <summary>
	/// The turtle's two shield pieces stand in front of it (its +z faces the player) under
	/// "shieldRoot" with the ShieldController; they are not named "shield", which is the prop's
	/// name.
	/// </summary>
	static GameObject TurtlePrefab(Transform holder)
	{
		Turtle turtle = EnemyBody<Turtle>("Turtle", holder, Vector3.zero, 1f);
		GameObject shieldRoot = Obj("shieldRoot", turtle.transform, Vector3.zero);
		ShieldController controller = shieldRoot.AddComponent<ShieldController>();
		Shield left = Fragment<Shield>("shieldL", shieldRoot.transform, new Vector3(-0.35f, 0.95f, 0.7f), new Vector3(0.7f, 1.9f, 0.15f), FragmentType.Body);
		Shield right = Fragment<Shield>("shieldR", shieldRoot.transform, new Vector3(0.35f, 0.95f, 0.7f), new Vector3(0.7f, 1.9f, 0.15f), FragmentType.Body);
		left.shield = controller;
		right.shield = controller;
		left.mainBody = turtle;
		right.mainBody = turtle;
		controller.mainBody = turtle;
		controller.shields = new Shield[] { left, right };
		turtle.shieldController = controller;
		turtle.gameObject.SetActive(false);
		return turtle.gameObject;
	}

	static GameObject LizardPrefab(Transform holder)
	{
		Lizard lizard = EnemyBody<Lizard>("Lizard", holder, Vector3.zero, 1f);
		lizard.material_1 = new Material("lizard_vulnerable");
		lizard.material_2 = new Material("lizard_immune");
		lizard.gameObject.SetActive(false);
		return lizard.gameObject;
	}

	/// <summary>
	/// The snowman counts as three monsters: itself and the two nunus riding on it, each a small
	/// enemy with its own score popup and the "GameObject" child that DropAndMove turns.
	/// </summary>
	static GameObject SnowManPrefab(Transform holder)
	{
		SnowMan snowman = EnemyBody<SnowMan>("SnowMan", holder, Vector3.zero, 1.3f);
		snowman.numOfMonster = 3;
		snowman.nunu_1 = NewNunu("nunu_1", snowman.transform, new Vector3(-0.7f, 2.3f, 0));
		snowman.nunu_2 = NewNunu("nunu_2", snowman.transform, new Vector3(0.7f, 2.3f, 0));
		snowman.gameObject.SetActive(false);
		return snowman.gameObject;
	}

	static Nunu NewNunu(string name, Transform snowman, Vector3 localPosition)
	{
		Nunu nunu = EnemyBody<Nunu>(name, snowman, localPosition, 0.4f);
		Obj("GameObject", nunu.transform, Vector3.zero);
		return nunu;
	}
}
