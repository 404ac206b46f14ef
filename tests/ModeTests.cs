using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Stage, survival and survival from the data file through the maps' scenes, and the rules
/// they rest on: the spawn caps, stage win on the last field, survival's repeat of wave five.
/// </summary>
public class ModeTests
{
	// ---- played from the start ----

	[Fact]
	public void ClearedFieldShowsArrowShootingItMovesThePlayerToTheNextFieldsWaves()
	{
		Play.Map("Egypt", "Stage");
		TipBoardManager tip = TipBoardManager.m_Instance;
		Play.Wait(0.2f);
		Assert.Equal("5", tip.enemies_text.text);
		Assert.EndsWith(" 1/3", tip.wave_text.text);
		Play.Wait(7f);
		KillAll();
		Play.Wait(7f);
		KillAll();
		Assert.Null(GameObject.Find("Arrow1"));
		Play.Wait(7f);
		Assert.NotNull(GameObject.Find("Arrow1"));
		Assert.False(GameManager.m_Instance.isGameEnd);
		Assert.EndsWith(" 2/3", tip.wave_text.text);
		Assert.Equal("5", tip.enemies_text.text);

		Play.Shoot("Arrow1");
		Weapon gun = Player.m_Instance.currentWeapon;
		int ammo = gun.ammoInClip;
		Play.Key(KeyCode.Space);
		Assert.Equal(ammo, gun.ammoInClip);
		Play.Wait(10.5f);
		Transform rig = GameManager.m_Instance.transform;
		Assert.True(Vector3.Distance(rig.position, SpawnSystem.m_Instance.battleFields[1].transform.position) < 3);
		Assert.True(GameManager.m_Instance.canShoot);
		Play.Wait(10f);
		Assert.Equal(7, SpawnSystem.m_Instance.enemies.Count);
		Assert.All(SpawnSystem.m_Instance.enemies.Skip(5), e => Assert.True(Vector3.Distance(e.transform.position, rig.position) < 21));
	}

	[Fact]
	public void SurvivalSpawnsSubWavesEverySixSecondsAndTheBoardCounts()
	{
		Play.Map("Egypt", "Survival");
		TipBoardManager tip = TipBoardManager.m_Instance;
		Play.Wait(1.2f);
		Assert.Equal(Wave(1), tip.wave_text.text);
		Assert.Equal("8", tip.enemies_text.text);
		Play.Wait(4.7f);
		Assert.Empty(SurvivalSpwan.m_Instance.enemies);
		Play.Wait(0.3f);
		Transform[] ahead = SurvivalSpwan.m_Instance.Squads[0].spawnPoints;
		Assert.Equal(3, SurvivalSpwan.m_Instance.enemies.Count);
		Assert.All(SurvivalSpwan.m_Instance.enemies, e => Assert.Contains(ahead, p => Vector3.Distance(p.position, e.transform.position) < 2));
		Kill();
		Assert.Equal("10", tip.score_text.text);
		Assert.Equal("7", tip.enemies_text.text);
		Play.Wait(6f);
		Assert.Equal(6, SurvivalSpwan.m_Instance.enemies.Count);
		Assert.Equal(5, GameManager.m_Instance.enemyNum);
		Assert.InRange(int.Parse(tip.time_text.text), 12, 13);
	}

	[Fact]
	public void EnemyManagerSpawnsItsLevelsFirstSubWaveFromTheDataFile()
	{
		Play.Map("Egypt", "Survival");
		EnemyManager manager = DataSpawner();
		Play.Wait(3.1f);
		// Level 1 (Egypt), wave 1, sub-wave 1: "4.1.1.2.0", two mixed enemies on foot at point 4.
		Vector3 point = GameObject.Find("EnemyPoint4").transform.position;
		Transform[] spawned = Enumerable.Range(0, manager.enemyRoot.childCount).Select(i => manager.enemyRoot.GetChild(i)).ToArray();
		Assert.Equal(1, manager.subWave);
		Assert.Equal(2, manager.enemyNum);
		Assert.Equal(2, spawned.Length);
		Assert.All(spawned, e => Assert.True(e.gameObject.activeSelf && Mathf.Abs(e.position.x - point.x) <= 5 && Mathf.Abs(e.position.z - point.z) <= 5));
		Assert.All(spawned, e => Assert.IsType<Octopus>(e.GetComponent<Enemy>()));
		Assert.Equal(2, EngineHost.s_Objects.Count(o => o.activeInHierarchy && o.name.StartsWith("Cloud(Clone)")));
	}

	// ---- rules ----

	[Fact]
	public void EnemyManagerEndsItsBlockOfSixWithTheUfoDrop()
	{
		Play.Map("Egypt", "Survival");
		EnemyManager manager = DataSpawner();
		Play.Wait(18.1f);
		// Sub-wave 6 of level 1's first wave, "9.2.1.2.0": the UFO goes to point 9 and drops two
		// enemies a second later, with no cloud; then the block stops.
		Vector3 point = GameObject.Find("EnemyPoint9").transform.position;
		Assert.Equal(6, manager.subWave);
		Assert.True(Vector3.Distance(point, manager.ufoRoot.position) < 0.01f);
		Assert.True(manager.ufoRoot.Find("UFO").GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("UFO_idle"));
		Assert.Equal(10, manager.enemyNum);
		Play.Wait(1f);
		Assert.Equal(12, manager.enemyNum);
		Assert.Equal(0, EngineHost.s_Objects.Count(o => o.activeInHierarchy && o.name.StartsWith("Cloud(Clone)")));
		Play.Wait(5f);
		Assert.Equal(6, manager.subWave);
		Assert.True(Vector3.Distance(point, manager.ufoRoot.position) > 1000);
	}

	[Fact]
	public void SpawnersHoldBackAtTheirCap()
	{
		// Stage: cap 10, a wave every 7 s.
		Play.Map("Egypt", "Stage");
		EngineHost.Step();
		BattleField field = SpawnSystem.m_Instance.battleFields[0];
		for (int i = 0; i < 10; i++)
		{
			field.SpawnEnemy(EnemyType.octopus, new Vector3(-9 + 2 * i, 0, 45), 0);
		}
		Play.Wait(7.1f);
		Assert.Equal(10, SpawnSystem.m_Instance.enemies.Count);
		Kill();
		Play.Wait(7f);
		Assert.Equal(12, SpawnSystem.m_Instance.enemies.Count);

		// Survival: cap 15, a sub-wave every 6 s; the first one of a wave waits for none left.
		Play.Map("Egypt", "Survival");
		Play.Wait(6.1f);
		SurvivalSpwan spawn = SurvivalSpwan.m_Instance;
		Assert.Equal(3, GameManager.m_Instance.enemyNum);
		for (int i = 0; i < 12; i++)
		{
			spawn.SpawnEnemy(EnemyType.octopus, new Vector3(-11 + 2 * i, 0, 45), 0);
		}
		Play.Wait(6f);
		Assert.Equal(15, GameManager.m_Instance.enemyNum);
		Kill();
		Play.Wait(6f);
		Assert.Equal(17, GameManager.m_Instance.enemyNum);

		// The data file's spawner: cap 15, an entry every 3 s, a capped entry tried again.
		Play.Map("Egypt", "Survival");
		EnemyManager manager = DataSpawner();
		Play.Wait(3.1f);
		for (int i = 0; i < 13; i++)
		{
			manager.GenerateEnemy(CacheType.enemy_octopus, new Vector3(-12 + 2 * i, 0, 30), 0);
		}
		Play.Wait(3f);
		Assert.Equal(1, manager.subWave);
		Assert.Equal(15, manager.enemyNum);
		Kill();
		Play.Wait(3f);
		Assert.Equal(2, manager.subWave);
		Assert.Equal(16, manager.enemyNum);
	}

	[Fact]
	public void EnemyManagerStartingAtTheCapTriesItsFirstEntryAgain()
	{
		Play.Map("Egypt", "Survival");
		EnemyManager manager = DataSpawner();
		for (int i = 0; i < 15; i++)
		{
			manager.GenerateEnemy(CacheType.enemy_octopus, new Vector3(-14 + 2 * i, 0, 30), 0);
		}
		Play.Wait(1.2f);
		string wave = TipBoardManager.m_Instance.wave_text.text;
		Play.Wait(2f);
		Assert.Equal(0, manager.subWave);
		Assert.Equal(wave, TipBoardManager.m_Instance.wave_text.text);
		Kill();
		Play.Wait(3.1f);
		Assert.Equal(1, manager.subWave);
		Assert.Equal(16, manager.enemyNum);
		Assert.NotEqual(wave, TipBoardManager.m_Instance.wave_text.text);
	}

	[Fact]
	public void SurvivalWaveOfOneSubWaveGoesOnToTheNextWave()
	{
		Play.Map("Egypt", "Survival");
		EngineHost.Step();
		SurvivalSpwan spawn = SurvivalSpwan.m_Instance;
		spawn.survivalWavs[0].subWaves.RemoveRange(1, spawn.survivalWavs[0].subWaves.Count - 1);
		Play.Wait(6.1f);
		Play.Key(KeyCode.D);
		Assert.DoesNotContain(TestScene.Logged(() => Play.Wait(6f)), m => m.Contains("Exception"));
		Assert.Equal(spawn.survivalWavs[1].subWaves[0].count, spawn.enemies.Count);
	}

	[Fact]
	public void FieldsMoveThePlayerWhenTheSceneSetsTheCameraRoot()
	{
		Play.Start("EgyptStageScene");
		EngineHost.RegisterScene("EgyptStageSpawn", delegate
		{
			Scenes.StageSpawn(MapType.egypt);
			SpawnSystem spawn = GameObject.Find("SpawnSystem").GetComponent<SpawnSystem>();
			spawn.cameraRoot = GameManager.m_Instance.transform.Find("CameraRoot");
			spawn.cameraRoot.SetParent(null);
			spawn.m_Camera = GameManager.m_Instance.transform;
		});
		SceneManager.LoadSceneAsync("EgyptStageSpawn", LoadSceneMode.Additive);
		Play.Wait(0.1f);
		SpawnSystem.m_Instance.NextBattle();
		Play.Shoot("Arrow1");
		Play.Wait(10.5f);
		Assert.True(Vector3.Distance(GameManager.m_Instance.transform.position, SpawnSystem.m_Instance.battleFields[1].transform.position) < 3);
	}

	[Fact]
	public void ClearingTheLastFieldWins()
	{
		Play.Map("Egypt", "Stage");
		// The player stands on the last field, its waves running, as after the last arrow.
		SpawnSystem spawn = GameObject.Find("SpawnSystem").GetComponent<SpawnSystem>();
		spawn.currentField = 2;
		GameManager.m_Instance.transform.position = spawn.battleFields[2].transform.position;
		Play.Wait(0.2f);
		Assert.EndsWith(" 3/3", TipBoardManager.m_Instance.wave_text.text);
		Play.Wait(7f);
		KillAll();
		Assert.False(GameManager.m_Instance.isGameEnd);
		Play.Wait(7f);
		KillAll();
		Assert.Equal("0", TipBoardManager.m_Instance.enemies_text.text);
		Assert.True(GameManager.m_Instance.isGameEnd);
		Assert.True(GameReults.m_Instance.win.activeInHierarchy);
		Assert.False(GameReults.m_Instance.lose.activeInHierarchy);
		// The last field opens no next one.
		Assert.DoesNotContain(TestScene.Logged(() => Play.Wait(8f)), m => m.Contains("Exception"));
	}

	[Fact]
	public void SurvivalRepeatsWaveFiveAfterTheLast()
	{
		Play.Map("Egypt", "Survival");
		TipBoardManager tip = TipBoardManager.m_Instance;
		// D clears the enemies; the board then counts the next wave.
		Play.Wait(1.2f);
		for (int i = 0; i < 6; i++)
		{
			Play.Key(KeyCode.D);
		}
		Play.Wait(0.1f);
		Assert.Equal(Wave(7), tip.wave_text.text);
		Assert.Equal("12", tip.enemies_text.text);

		// The spawner's 21 sub-waves of six waves, each cleared by D, then wave five again: four
		// masked mixed enemies, then a snowman. Long, so at 0.2 s frames.
		SurvivalSpwan spawn = SurvivalSpwan.m_Instance;
		int tick = 0;
		EngineHost.step = 0.2f;
		try
		{
			for (int frame = 0; frame < 1000 && tick < 23; frame++)
			{
				EngineHost.Step();
				if (spawn.enemies.Count == 0)
				{
					continue;
				}
				tick++;
				if (tick == 22)
				{
					Assert.Equal(4, spawn.enemies.Count);
					Assert.All(spawn.enemies, e => Assert.True(e.GetComponent<Enemy>().mask.isActive));
				}
				if (tick == 23)
				{
					Assert.IsType<SnowMan>(Assert.Single(spawn.enemies).GetComponent<Enemy>());
				}
				Play.Key(KeyCode.D);
			}
		}
		finally
		{
			EngineHost.step = 0.02f;
		}
		Assert.Equal(23, tick);
	}

	// ---- helpers ----

	/// <summary>
	/// The survival scene's EnemyManager set to survival mode before it starts, as a scene using it
	/// would have it, with the SurvivalSpwan's sub-waves stopped after its start.
	/// </summary>
	static EnemyManager DataSpawner()
	{
		EnemyManager manager = EnemyManager.m_Instance;
		manager.gameMode = EnemyManager.GameMode.survival;
		EngineHost.Step();
		SurvivalSpwan.m_Instance.StopAllCoroutines();
		return manager;
	}

	static string Wave(int n)
	{
		return csLocalizationManager.instance.m_CurrentLanguage == SystemLanguage.English ? "Wave " + n : "第 " + n + " 波";
	}

	/// <summary>
	/// Fires at the nearest enemy until one more is killed (broken-off pieces in the way fly
	/// off within two seconds).
	/// </summary>
	static void Kill()
	{
		int killed = GameManager.m_Instance.enemyKilled;
		for (int i = 0; i < 30 && GameManager.m_Instance.enemyKilled == killed; i++)
		{
			Play.Shoot("enemy");
			Play.Wait(0.1f);
		}
		Assert.Equal(killed + 1, GameManager.m_Instance.enemyKilled);
	}

	static void KillAll()
	{
		while (GameManager.m_Instance.enemyNum > 0 && !GameManager.m_Instance.isGameEnd)
		{
			Kill();
		}
	}
}
