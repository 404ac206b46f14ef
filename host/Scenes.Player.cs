// The camera rig that GameManager sits on, and the player with its head, hand, in-game UI anchor
// and weapons, shared by the menu and the battle scenes.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Where SpawnSystem puts WeaponRoot/Weapons back after a move; the weapons' holder "Hands"
	/// sits at the opposite offset below it, so the guns rest at WeaponRoot itself.
	/// </summary>
	static readonly Vector3 weaponsRest = new Vector3(-14.74f, 1.987718f, 1.079368f);

	/// <summary>
	/// GameManager on the rig that SpawnSystem moves between fields, its CameraRoot (the nav agent
	/// that leads the moves) and the player on it.
	/// </summary>
	public static Player Rig(MapType map, GameManager.GameMode mode, Player.SceneType sceneType)
	{
		GameObject rig = Obj("GameManager", null, Vector3.zero);
		GameManager manager = rig.AddComponent<GameManager>();
		manager.mapType = map;
		manager.gameMode = mode;
		GameObject cameraRoot = Obj("CameraRoot", rig.transform, Vector3.zero);
		cameraRoot.AddComponent<CameraRoot>();
		cameraRoot.AddComponent<NavMeshAgent>().speed = 5;
		return BuildPlayer(rig.transform, sceneType, cameraRoot.transform);
	}

	/// <summary>
	/// Player/Head (the camera: reticle, screen fade), Player/RightHand (the tracked remote),
	/// Player/GameUIPosition/Canvas, and Player/WeaponRoot/Weapons/Hands/&lt;gun&gt;Hand/&lt;gun&gt;
	/// for the six weapons of shop ids 1 to 6, the pointer Revolver (UIWeaponHand) and the
	/// grenade. WeaponRoot's RightHandCtr is created before the guns and the guns before Player,
	/// so each frame the hand moves, then the guns aim, then the player fires.
	/// </summary>
	public static Player BuildPlayer(Transform rig, Player.SceneType sceneType, Transform cameraRoot)
	{
		GameObject go = Obj("Player", rig, Vector3.zero);
		Transform head = Obj("Head", go.transform, new Vector3(0, 1.6f, 0)).transform;
		GameObject reticle = NewImage("Reticle", head, new Vector3(0, 0, 2)).gameObject;
		Image screen = NewImage("ScreenFade", head, new Vector3(0, 0, 0.3f));
		screen.gameObject.AddComponent<Animator>();
		Transform hand = Obj("RightHand", go.transform, new Vector3(0.25f, 1.3f, 0.3f)).transform;
		Transform uiPosition = Obj("GameUIPosition", go.transform, new Vector3(0, 1.6f, 4)).transform;
		GameObject uiCanvas = Obj("Canvas", uiPosition, Vector3.zero);

		GameObject weaponRoot = Obj("WeaponRoot", go.transform, new Vector3(0, 1.6f, 0));
		RightHandCtr handCtr = weaponRoot.AddComponent<RightHandCtr>();
		handCtr.HeadModelTransform = head;
		handCtr.HandelModelTransform = hand;
		GameObject weapons = Obj("Weapons", weaponRoot.transform, weaponsRest);
		weapons.AddComponent<Animator>();
		Transform hands = Obj("Hands", weapons.transform, -weaponsRest).transform;

		Revolver revolver = Gun<Revolver>(hands, "Revolver", "Revolver");
		DesertEagle desertEagle = Gun<DesertEagle>(hands, "DesertEagle", "DesertEagle");
		Rifle_M4 m4 = Gun<Rifle_M4>(hands, "M4", "M4");
		ShotGun shotGun = Gun<ShotGun>(hands, "ShotGun", "ShotGun");
		Vector3[] spread = { Vector3.zero, new Vector3(2, 0, 0), new Vector3(-2, 0, 0), new Vector3(0, 2, 0), new Vector3(0, -2, 0), new Vector3(1.5f, 1.5f, 0), new Vector3(-1.5f, -1.5f, 0) };
		Transform[] pellets = new Transform[7];
		for (int i = 0; i < 7; i++)
		{
			pellets[i] = Obj("fp_" + (i + 1), shotGun.transform, Vector3.zero).transform;
			pellets[i].localEulerAngles = spread[i];
		}
		shotGun.fp_1 = pellets[0];
		shotGun.fp_2 = pellets[1];
		shotGun.fp_3 = pellets[2];
		shotGun.fp_4 = pellets[3];
		shotGun.fp_5 = pellets[4];
		shotGun.fp_6 = pellets[5];
		shotGun.fp_7 = pellets[6];
		Rifle_AK47 ak47 = Gun<Rifle_AK47>(hands, "AK47", "AK47");
		// The AK's OnEnable leaves the gap between automatic shots to the scene.
		ak47.gap = 0.12f;
		GrenadeLauncher launcher = Gun<GrenadeLauncher>(hands, "GrenadeLauncher", "GrenadeLauncher");
		launcher.fireP = Obj("fireP", launcher.transform, new Vector3(0, 0.05f, 0.3f)).transform;
		Revolver pointer = Gun<Revolver>(hands, "Revolver", "UIRevolver");

		GameObject grenadeHand = Obj("GrenadeHand", hands, Vector3.zero);
		Grenade grenade = Obj("Grenade", grenadeHand.transform, new Vector3(0, -0.1f, 0.3f)).AddComponent<Grenade>();
		grenade.power = NewImage("GrenadePower", grenade.transform, new Vector3(0.1f, 0.1f, 0));
		// The thrown grenade flies along -forward.
		grenade.grenadeT = Obj("grenadeT", grenade.transform, Vector3.zero).transform;
		grenade.grenadeT.localEulerAngles = new Vector3(0, 180, 0);

		// The combo marker is placed in the world at each kill, so it is not under the player.
		GameObject combo = Obj("ComboRoot", null, new Vector3(0, -100, 0));
		Animator comboAnimator = combo.AddComponent<Animator>();
		Text comboText = NewText("Combo", combo.transform, Vector3.zero, null);

		Player player = go.AddComponent<Player>();
		player.sceneType = sceneType;
		player.weaponType = WeaponType.Revolver;
		player.Reticle = reticle;
		player.weapons = new Weapon[] { revolver, desertEagle, m4, shotGun, ak47, launcher };
		player.UIWeapon = pointer;
		player.props = new Prop[] { grenade };
		player.screen = screen;
		player.comboText = comboText;
		player.comboAnimator = comboAnimator;
		player.comboRoot = combo.transform;
		player.GameUIPosition = uiPosition;
		player.UICanvas = uiCanvas;
		player.weaponRoot = weaponRoot.transform;
		player.weaponParent = revolver.transform;
		player.cameraRoot = cameraRoot;
		return player;
	}

	/// <summary>
	/// A gun under its own parent (which WeaponIn/WeaponOut move): Animator and GunScript for the
	/// shoot and reload states, the laser, the head fire point at the gun's origin, the hand fire
	/// point a little ahead of it, the reload fill and the ammo count (named &lt;label&gt;Ammo).
	/// </summary>
	static T Gun<T>(Transform hands, string name, string label) where T : Weapon
	{
		GameObject holder = Obj(label + "Hand", hands, Vector3.zero);
		GameObject go = Obj(name, holder.transform, Vector3.zero);
		go.AddComponent<Animator>();
		LineRenderer laser = go.AddComponent<LineRenderer>();
		go.AddComponent<GunScript>();
		T gun = go.AddComponent<T>();
		gun.laser = laser;
		gun.HeadModelFp = Obj("HeadModelFp", go.transform, Vector3.zero).transform;
		gun.fp = Obj("fp", go.transform, new Vector3(0, 0.05f, 0.25f)).transform;
		gun.reload = NewImage(label + "Reload", go.transform, new Vector3(0.1f, 0.1f, 0.3f));
		gun.ammoText = NewText(label + "Ammo", go.transform, new Vector3(0.1f, 0.15f, 0.3f), null);
		return gun;
	}
}
