using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Weapons, the grenade launcher and the hand grenade through the Egypt stage, and the rules
/// they rest on: head and body damage, clip and reload, automatic cooldown.
/// </summary>
public class WeaponTests
{
	// ---- played from the start ----

	[Fact]
	public void BoughtWeaponSwitchesFiresAndIsInHandInTheNextLevel()
	{
		TestScene.Begin();
		Enter(0, false);
		Player player = Player.m_Instance;
		Assert.Equal("Revolver", player.currentWeapon.name);
		Play.Wait(7.1f);
		Play.Key(KeyCode.RightArrow);
		Weapon gun = player.currentWeapon;
		Assert.Equal("DesertEagle", gun.name);
		Enemy target = Target();
		Play.Shoot("enemy");
		Assert.Equal("6", gun.ammoText.text);
		Assert.True(target.hp < 100);
		Assert.Contains(Clones("BulletEffect"), e => Vector3.Distance(e.transform.position, target.transform.position) < 3);

		Load();
		Assert.Equal("DesertEagle", Player.m_Instance.currentWeapon.name);
	}

	[Fact]
	public void LauncherShellExplodesOnTheEnemyItIsFiredAt()
	{
		TestScene.Begin();
		Enter(0, false);
		Play.Wait(7.1f);
		Play.Key(KeyCode.LeftArrow);
		Weapon launcher = Player.m_Instance.currentWeapon;
		Assert.Equal("GrenadeLauncher", launcher.name);
		Enemy target = Target();
		Play.Shoot("enemy");
		Assert.Equal("5", launcher.ammoText.text);
		Assert.Single(Clones("LauncherBullet"));
		Play.Wait(1.2f);
		Assert.True(target.m_IsDead);
		Assert.Empty(Clones("LauncherBullet"));
		Assert.Contains(Clones("Explosion"), e => Vector3.Distance(e.transform.position, target.transform.position) < 4);
		Assert.True(Playing("explosion"));
	}

	[Fact]
	public void HandGrenadeChargesUpAndDownIsThrownAndTheGunComesBack()
	{
		Play.Map("Egypt", "Stage");
		Player player = Player.m_Instance;
		Play.Wait(9f);
		Play.Aim("enemy");
		Enemy target = Target();
		Play.Key(KeyCode.Minus);
		Grenade grenade = Assert.IsType<Grenade>(player.currentProp);
		EngineHost.Press(KeyCode.Mouse0);
		Assert.Empty(TestScene.Logged(() => Play.Wait(1f)));
		Assert.Equal(0.5f, grenade.power.fillAmount, 1);
		Play.Wait(1.2f);
		float falling = grenade.power.fillAmount;
		Assert.InRange(falling, 0.85f, 0.95f);
		EngineHost.Release(KeyCode.Mouse0);
		EngineHost.Step();
		Assert.Equal("Revolver", player.currentWeapon.name);
		Assert.Null(player.currentProp);
		Assert.Single(Clones("GrenadeBullet"));
		Play.Wait(1f);
		Assert.Empty(Clones("GrenadeBullet"));
		Assert.True(target.m_IsDead);
		Assert.True(Playing("explosion"));
	}

	/// <summary>
	/// The hand grenade is held and thrown where the player stands after the stage has moved them.
	/// </summary>
	[Fact]
	public void HandGrenadeIsThrownFromTheHandOnTheNextField()
	{
		Play.Map("Egypt", "Stage");
		Transform rig = GameManager.m_Instance.transform;
		rig.position = SpawnSystem.m_Instance.battleFields[1].transform.position;
		Play.Key(KeyCode.Minus);
		EngineHost.Press(KeyCode.Mouse0);
		Play.Wait(0.5f);
		EngineHost.Release(KeyCode.Mouse0);
		EngineHost.Step();
		Assert.True(Vector3.Distance(Clones("GrenadeBullet")[0].transform.position, rig.position) < 3);
	}

	// ---- rules ----

	[Theory]
	[InlineData("Revolver", 100, 50)]
	[InlineData("DesertEagle", 100, 40)]
	[InlineData("M4", 100, 35)]
	[InlineData("ShotGun", 100, 40)]
	[InlineData("AK47", 100, 40)]
	[InlineData("Glock", 50, 20)]
	[InlineData("UMP45", 80, 25)]
	[InlineData("M10", 80, 35)]
	[InlineData("SwanShotGun", 70, 40)]
	public void HeadShotDealsHeadDamageBodyShotDamage(string weapon, int head, int body)
	{
		TestScene.Begin();
		int scene = Array.IndexOf(sceneGuns, weapon), joined = Array.IndexOf(joinedGuns, weapon);
		Enter(scene >= 0 ? scene : joined, scene < 0);
		Assert.Equal(weapon, Player.m_Instance.currentWeapon.name);
		BattleField field = SpawnSystem.m_Instance.battleFields[0];
		field.SpawnEnemy(EnemyType.octopus, new Vector3(-1.5f, 0, 6), 0);
		field.SpawnEnemy(EnemyType.octopus, new Vector3(1.5f, 0, 6), 0);
		Enemy left = SpawnSystem.m_Instance.enemies[0].GetComponent<Enemy>();
		Enemy right = SpawnSystem.m_Instance.enemies[1].GetComponent<Enemy>();
		Play.Shoot(left.name + "/head");
		Play.Wait(0.3f);
		Play.Shoot(right.name + "/body");
		Assert.Equal(head, 100 - left.hp);
		Assert.Equal(body, 100 - right.hp);
	}

	[Fact]
	public void ShotGunFiresItsFifthPellet()
	{
		TestScene.Begin();
		Enter(4, false);
		ShotGun gun = Assert.IsType<ShotGun>(Player.m_Instance.currentWeapon);
		SpawnSystem.m_Instance.battleFields[0].SpawnEnemy(EnemyType.octopus, Vector3.zero, 0);
		Enemy target = SpawnSystem.m_Instance.enemies[0].GetComponent<Enemy>();
		Transform head = target.transform.Find("head");
		// 25 units out, the other pellets pass the head of an enemy on the fifth one's line.
		target.transform.position = gun.fp_5.position + gun.fp_5.forward * 25 - (head.position - target.transform.position);
		Play.Key(KeyCode.Space);
		Assert.True(target.m_IsDead);
	}

	[Fact]
	public void EmptyClipReloadsWithFillBarRevolverNeverEmpties()
	{
		TestScene.Begin();
		Enter(2, false);
		Weapon gun = Player.m_Instance.currentWeapon;
		for (int i = 0; i < 7; i++)
		{
			Play.Key(KeyCode.Space);
		}
		Assert.True(gun.isReloading);
		Assert.Equal(string.Empty, gun.ammoText.text);
		Assert.True(Playing("revolverReload"));
		Play.Key(KeyCode.Space);
		Assert.Equal(0, gun.ammoInClip);
		Play.Wait(1f);
		Assert.Equal(0.5f, gun.reload.fillAmount, 1);
		Play.Wait(1f);
		Assert.False(gun.isReloading);
		Assert.Equal("7", gun.ammoText.text);
		Assert.Equal(0f, gun.reload.fillAmount);

		Play.Key(KeyCode.LeftArrow);
		Weapon revolver = Player.m_Instance.currentWeapon;
		Assert.Equal("Revolver", revolver.name);
		for (int i = 0; i < 3; i++)
		{
			Play.Key(KeyCode.Space);
		}
		Assert.False(revolver.isReloading);
		Assert.Equal("-4", revolver.ammoText.text);
	}

	[Fact]
	public void AutomaticFiresEveryGapWhileHeldSingleShotOncePerPress()
	{
		TestScene.Begin();
		Enter(3, false);
		Weapon m4 = Player.m_Instance.currentWeapon;
		Assert.Equal(5, Held(1f));
		Play.Key(KeyCode.LeftArrow);
		Weapon eagle = Player.m_Instance.currentWeapon;
		Assert.Equal("DesertEagle", eagle.name);
		Assert.Equal(1, Held(1f));
	}

	// ---- helpers ----

	static readonly string[] sceneGuns = { "Revolver", "", "DesertEagle", "M4", "ShotGun", "AK47" };
	static readonly string[] joinedGuns = { "Revolver", "", "Glock", "UMP45", "M10", "SwanShotGun" };

	/// <summary>
	/// From the menu with every shop weapon bought (the Revolver's key 1 saved too) and weapon
	/// `last` (shop id, 0 the Revolver) used last, into the Egypt stage as Loading loads it; joined,
	/// the player's hands hold the guns no scene has (ids 2 to 5: Glock, UMP45, M10, SwanShotGun)
	/// as Player.Start expects.
	/// </summary>
	static void Enter(int last, bool joined)
	{
		Play.Start("MainMenu");
		for (int i = 1; i <= 6; i++)
		{
			PlayerPrefs.SetInt("AlienAttack_" + i, 1);
		}
		PlayerPrefs.SetInt("AlienAttackLastWeapon", last);
		if (joined)
		{
			EngineHost.RegisterScene("EgyptStageScene", delegate
			{
				Scenes.StageScene(MapType.egypt);
				Player player = GameObject.Find("Player").GetComponent<Player>();
				Weapon[] w = player.weapons;
				Transform hands = w[0].transform.parent.parent;
				SwanShotGun swan = Gun<SwanShotGun>(hands, "SwanShotGun");
				Transform[] pellets = new Transform[5];
				for (int i = 0; i < 5; i++)
				{
					pellets[i] = Part(swan.transform, "fp_" + (i + 1));
					pellets[i].localEulerAngles = new Vector3(i == 1 ? 2 : i == 2 ? -2 : 0, i == 3 ? 2 : i == 4 ? -2 : 0, 0);
				}
				swan.fp_1 = pellets[0];
				swan.fp_2 = pellets[1];
				swan.fp_3 = pellets[2];
				swan.fp_4 = pellets[3];
				swan.fp_5 = pellets[4];
				player.weapons = new Weapon[] { w[0], Gun<Glock>(hands, "Glock"), Gun<UMP45>(hands, "UMP45"), Gun<M10>(hands, "M10"), swan, w[5] };
			});
		}
		Load();
	}

	/// <summary>
	/// The Egypt stage and its spawn scene, loaded as Loading does, and their first frame.
	/// </summary>
	static void Load()
	{
		SceneManager.LoadSceneAsync("EgyptStageScene");
		SceneManager.LoadSceneAsync("EgyptStageSpawn", LoadSceneMode.Additive);
		Play.Wait(0.04f);
	}

	/// <summary>
	/// A gun as the host's player holds one: own parent, Animator, GunScript, laser, fire points,
	/// reload fill and ammo text.
	/// </summary>
	static T Gun<T>(Transform hands, string name) where T : Weapon
	{
		Transform gun = Part(Part(hands, name + "Hand"), name);
		gun.gameObject.AddComponent<Animator>();
		gun.gameObject.AddComponent<GunScript>();
		T weapon = gun.gameObject.AddComponent<T>();
		weapon.laser = gun.gameObject.AddComponent<LineRenderer>();
		weapon.HeadModelFp = Part(gun, "HeadModelFp");
		weapon.fp = Part(gun, "fp");
		weapon.reload = Part(gun, name + "Reload").gameObject.AddComponent<Image>();
		weapon.ammoText = Part(gun, name + "Ammo").gameObject.AddComponent<Text>();
		return weapon;
	}

	static Transform Part(Transform parent, string name)
	{
		Transform t = new GameObject(name).transform;
		t.SetParent(parent, false);
		return t;
	}

	/// <summary>
	/// Holds the trigger key for that long; returns the rounds spent.
	/// </summary>
	static int Held(float seconds)
	{
		Weapon gun = Player.m_Instance.currentWeapon;
		int before = gun.ammoInClip;
		EngineHost.Press(KeyCode.Space);
		Play.Wait(seconds);
		EngineHost.Release(KeyCode.Space);
		Play.Wait(0.5f);
		return before - gun.ammoInClip;
	}

	/// <summary>
	/// The enemy that "aim enemy" turns to.
	/// </summary>
	static Enemy Target()
	{
		return Aim.Find("enemy", Player.m_Instance.transform.Find("Head").position).GetComponent<EnemyFragment>().mainBody;
	}

	static GameObject[] Clones(string prefab)
	{
		return EngineHost.s_Objects.Where(o => o.activeInHierarchy && o.name.StartsWith(prefab + "(Clone)")).ToArray();
	}

	static bool Playing(string clip)
	{
		Transform pool = AudioManager.instance.transform;
		return Enumerable.Range(0, pool.childCount).Select(i => pool.GetChild(i).GetComponent<AudioSource>()).Any(s => s.isPlaying && s.clip.name == clip);
	}
}
