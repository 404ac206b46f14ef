/*
 * Plays the menu through the host's registered scenes with the Play helpers, then checks
 * MainMenuManager's canvases, ShopManager's carousel, saved PlayerPrefs and scene loads. Canvas
 * indices follow from the flow: 0 is the root, Shop opens 1, Weapon opens 2, StageMode opens 5,
 * Tutorial opens 6. Shown returns the single active canvas and fails when two are active. Loads
 * records only the loads after it is called. Restart starts the game again on a reset engine while
 * PlayerPrefs and the remote flag carry over, which the language, hand-mode and no-remote tests
 * rely on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Splash, menu, language, input mode, shop, purchase, level start and loading, played from
/// the host's scenes, then the rules and error paths they rest on.
/// </summary>
public class MenuTests
{
	// The carousel's slots beside and in the middle (ShopManager's position_2, _3, _4).
	static readonly Vector3 left = new Vector3(-6.5f, 0, 0), middle = new Vector3(0, 0, -3), right = new Vector3(6.5f, 0, 0);

	// ---- played from the start ----

	[Fact]
	public void SplashFadesTheLogoInAndOutThenLoadsTheMenu()
	{
		Play.Start("Calibration");
		// Attached after Start, so the splash scene's own load is not recorded.
		List<string> loaded = Loads();
		Image logo = GameObject.Find("Calibration").GetComponent<Calibration>().logo;
		// The logo's alpha rises about 0.5 a second to 1 at 2 s and falls back to about 0 by 4.1
		// s. The menu loads between 4.9 s and 5.2 s.
		Play.Wait(1);
		Assert.InRange(logo.m_Alpha, 0.45f, 0.55f);
		Play.Wait(1);
		Assert.InRange(logo.m_Alpha, 0.95f, 1.01f);
		Play.Wait(1);
		Assert.InRange(logo.m_Alpha, 0.45f, 0.55f);
		Play.Wait(1.1f);
		Assert.InRange(logo.m_Alpha, -0.02f, 0.01f);
		Play.Wait(0.8f);
		Assert.Empty(loaded);
		Play.Wait(0.3f);
		Assert.Equal(new[] { "MainMenu" }, loaded);
		Assert.Equal(0, Shown());
	}

	[Fact]
	public void AimedButtonIsHighlightedFiringOpensItsCanvasAndBackGoesUp()
	{
		Play.Start("MainMenu");
		GameObject shop = GameObject.Find("Shop");
		Play.Aim("Shop");
		EngineHost.Step();
		Assert.Same(shop.GetComponent<MenuButton>(), MainMenuManager.m_Instance.selectedButton);
		// Aiming alone selects the button and scales it to 1.2. Space then fires the selected
		// button.
		Assert.Equal(1.2f, shop.transform.localScale.x, 3);
		Play.Key(KeyCode.Space);
		Assert.Equal(1, Shown());
		Play.Shoot("Weapon");
		Assert.Equal(2, Shown());
		// Escape and Joystick1Button1 both go back one canvas.
		Play.Key(KeyCode.Escape);
		Assert.Equal(1, Shown());
		Play.Key(KeyCode.Joystick1Button1);
		Assert.Equal(0, Shown());
		Play.Shoot("Tutorial");
		Assert.Equal(6, Shown());
		Play.Shoot("Back");
		Assert.Equal(0, Shown());
	}

	[Fact]
	public void EnglishAndBackSwitchTheLabelsMarksLogoAndSavedChoice()
	{
		Play.Start("MainMenu");
		// The menu starts with the Chinese labels until English is chosen and saved under
		// AlienAttackLanguage.
		Assert.Equal("商店", Label("ShopLabel"));
		Play.Shoot("English");
		Assert.Equal("Shop", Label("ShopLabel"));
		Assert.Equal("english", PlayerPrefs.GetString("AlienAttackLanguage"));
		LanguageShown(english: true);

		Restart("MainMenu");
		Assert.Equal("Shop", Label("ShopLabel"));
		LanguageShown(english: true);
		Play.Shoot("Chinese");
		Assert.Equal("商店", Label("ShopLabel"));
		Assert.Equal("chinese", PlayerPrefs.GetString("AlienAttackLanguage"));
		LanguageShown(english: false);
	}

	[Fact]
	public void HandButtonTogglesSavedHandModeAndTheLevelFiresFromTheHand()
	{
		Play.Start("MainMenu");
		MainCanvas main = Canvas(0).GetComponent<MainCanvas>();
		Play.Shoot("HandelModel");
		Assert.True(GlobalValue.isHandelModel);
		Assert.Same(main.active, main.ModelButton.sprite);
		Play.Shoot("HandelModel");
		Assert.False(GlobalValue.isHandelModel);
		Assert.Same(main.normal, main.ModelButton.sprite);
		// Turning hand mode off saves 0 and turning it on again saves 1. Restart then reads that
		// value back.
		Assert.Equal(0, PlayerPrefs.GetInt("InputModel"));
		Play.Shoot("HandelModel");
		Assert.Equal(1, PlayerPrefs.GetInt("InputModel"));

		Restart("MainMenu");
		main = Canvas(0).GetComponent<MainCanvas>();
		Assert.True(GlobalValue.isHandelModel);
		Assert.Same(main.active, main.ModelButton.sprite);
		ToMap("StageMode", "StageEgypt");
		Weapon gun = Player.m_Instance.currentWeapon;
		Assert.True(gun.laser.enabled);
		Assert.NotSame(gun.HeadModelFp, gun.fp);
		Transform hand = Player.m_Instance.transform.Find("RightHand");
		// In hand mode the weapon root sits 0.2 ahead of the right hand, and the gun fires from a
		// point other than HeadModelFp.
		Near(hand.position + hand.forward * 0.2f, Player.m_Instance.weaponRoot.position);
	}

	[Fact]
	public void WeaponCanvasShowsSavedCoinsOwnedItemsAndSlidesTheCarousel()
	{
		Play.Start("MainMenu");
		// The coins and item flag are written before the shop is opened. Item 1 shows as owned
		// with no saved key, and item 2 as not owned.
		PlayerPrefs.SetInt("AlienAttackCoin", 45);
		PlayerPrefs.SetInt("AlienAttack_3", 1);
		OpenWeapons();
		Play.Wait(0.6f);
		Assert.Equal("45", ShopManager.m_Instance.gold_text.text);
		Assert.Equal(new[] { true, false, true }, new[] { Owned(1), Owned(2), Owned(3) });
		Play.Shoot("NextItem");
		Play.Wait(0.6f);
		// After one step right, item 2 sits in the middle between 1 and 3. Stepping back puts item
		// 1 in the middle with 6 on its left, as the ring wraps.
		Slots(2, 1, 3);
		Play.Shoot("PreItem");
		Play.Wait(0.6f);
		Slots(1, 6, 2);
	}

	[Fact]
	public void BuyingTakesTheCoinsUnlocksAndReportsAndTheWeaponIsInTheNextLevel()
	{
		Play.Start("MainMenu");
		PlayerPrefs.SetInt("AlienAttackCoin", 45);
		OpenWeapons();
		Play.Shoot("NextItem");
		Play.Wait(2.1f);
		Play.Shoot("item2");
		Assert.True(MainMenuManager.m_Instance.purchaseCanvas.activeSelf);
		// While the dialog is open, the weapon canvas is scaled to zero and restored when it
		// closes.
		Assert.Equal(Vector3.zero, Canvas(2).transform.localScale);
		Assert.Equal("10", Label("Price"));
		List<string> log = TestScene.Logged(() => Play.Shoot("Purchase_yes"));
		Assert.Contains("GA UnlockWeapon: 2", log);
		// 45 coins less the price of 10 leaves 35, both in memory and saved, and the item's key
		// AlienAttack_2 is set to 1.
		Assert.Equal(35, ShopManager.m_Instance.coin);
		Assert.Equal(35, PlayerPrefs.GetInt("AlienAttackCoin"));
		Assert.Equal(1, PlayerPrefs.GetInt("AlienAttack_2"));
		Assert.Equal("", Label("NoCoins"));
		Assert.Equal("购买成功", Label("Bought"));
		Play.Shoot("PurchaseOk");
		Assert.False(MainMenuManager.m_Instance.purchaseCanvas.activeSelf);
		Assert.Equal(Vector3.one, Canvas(2).transform.localScale);
		Assert.True(Owned(2));

		// Two backs return from the weapon canvas to the root, so the bought DesertEagle is
		// expected in a level started from there.
		Play.Key(KeyCode.Escape);
		Play.Key(KeyCode.Escape);
		ToMap("SurvivalMode", "SurvivalEgypt");
		Play.Key(KeyCode.RightArrow);
		Assert.Equal("DesertEagle", Player.m_Instance.currentWeapon.name);
	}

	[Theory]
	[InlineData("StageMode", "StageHawaii", "level1_2", "HawaiiStageScene", "HawaiiStageSpawn", MapType.hawaii, GameManager.GameMode.stage)]
	[InlineData("SurvivalMode", "SurvivalMexico", "level2_3", "MexicoSurvivalScene", "MexicoSurvivalSpawn", MapType.mexico, GameManager.GameMode.survival)]
	public void MapButtonFadesLoadsLoadingWhoseBarStepsToTheMapAndItsSpawn(string mode, string map, string level, string scene, string spawn, MapType mapType, GameManager.GameMode gameMode)
	{
		Play.Start("MainMenu");
		List<string> loaded = Loads();
		Play.Shoot(mode);
		Assert.Contains("GA StartLevel: " + level, TestScene.Logged(() => Play.Shoot(map)));
		Assert.Equal("screenOut", Player.m_Instance.screen.GetComponent<Animator>().m_State);
		// Firing a map button starts the screen fade and disables shooting. The Loading scene
		// follows between 0.9 s and 1.1 s.
		Assert.False(GameManager.m_Instance.canShoot);
		Play.Wait(0.9f);
		Assert.Empty(loaded);
		Play.Wait(0.2f);
		Assert.Equal(new[] { "Loading" }, loaded);

		Loading loading = GameObject.Find("Loading").GetComponent<Loading>();
		float fill = loading.slider.fillAmount;
		// Each frame the bar must grow by exactly 0.01 and the crab must sit at the matching point
		// between the start and end markers. The frame cap of 120 stops the loop if loading never
		// finishes.
		for (int frame = 0; loaded.Count == 1; frame++)
		{
			Assert.True(frame < 120, "Loading never ended");
			EngineHost.Step();
			Assert.Equal(fill + 0.01f, loading.slider.fillAmount, 4);
			fill = loading.slider.fillAmount;
			Near(Vector3.Lerp(loading.startPoint.position, loading.endPoint.position, fill), loading.crab.position);
		}
		Assert.Equal(1f, fill, 4);
		// The map's scene and then its spawn scene load once the bar reaches 1.
		Assert.Equal(new[] { "Loading", scene, spawn }, loaded);
		Assert.Equal(mapType, GameManager.m_Instance.mapType);
		Assert.Equal(gameMode, GameManager.m_Instance.gameMode);
	}

	// ---- the rules and error paths ----

	[Fact]
	public void BackGoesUpAndOnTheRootCanvasAsksToQuit()
	{
		Play.Start("MainMenu");
		OVRManager.confirmQuitCount = 0;
		Play.Shoot("StageMode");
		Assert.Equal(5, Shown());
		Play.Key(KeyCode.Escape);
		Assert.Equal(0, Shown());
		// Back from a sub-canvas only goes up. On the root canvas, Escape and the joystick button
		// each ask to quit once, giving 2.
		Assert.Equal(0, OVRManager.confirmQuitCount);
		Play.Key(KeyCode.Escape);
		Play.Key(KeyCode.Joystick1Button1);
		Assert.Equal(0, Shown());
		Assert.Equal(2, OVRManager.confirmQuitCount);
	}

	[Fact]
	public void WithoutTheRemoteTheHandButtonIsOffAndHeadAimingIsForced()
	{
		Play.Start("MainMenu");
		Play.Shoot("HandelModel");
		// Hand mode is saved as on before the remote is unplugged, so the restart has to override
		// the saved choice.
		OVRInput.rightRemoteConnected = false;
		Restart("MainMenu");
		MainCanvas main = Canvas(0).GetComponent<MainCanvas>();
		Assert.False(GlobalValue.isHandelModel);
		Assert.False(main.HandelModel.GetComponent<Collider>().enabled);
		Assert.False(main.ModelButton.enabled);
		// The button's collider is off, so the shot does not reach it and the mode stays off.
		Play.Shoot("HandelModel");
		Assert.False(GlobalValue.isHandelModel);

		ToMap("StageMode", "StageEgypt");
		Weapon gun = Player.m_Instance.currentWeapon;
		Assert.False(gun.laser.enabled);
		Assert.Same(gun.HeadModelFp, gun.fp);
		// Without the remote, the laser is off, the gun fires from HeadModelFp and the weapon root
		// sits at the head.
		Near(Player.m_Instance.transform.Find("Head").position, Player.m_Instance.weaponRoot.position);
	}

	[Theory]
	[InlineData(KeyCode.LeftArrow, 1, 6, 5, 1)]
	[InlineData(KeyCode.RightArrow, 6, 1, 6, 2)]
	public void CarouselKeepsTheSelectedItemBetweenItsNeighboursRoundTheRing(KeyCode key, int presses, int selected, int before, int after)
	{
		Play.Start("MainMenu");
		OpenWeapons();
		// Left once from item 1 wraps to 6, between 5 and 1. Right six times goes round the six
		// items back to 1, between 6 and 2.
		for (int i = 0; i < presses; i++)
		{
			Play.Key(key);
			Play.Wait(0.6f);
		}
		Play.Wait(2);
		Slots(selected, before, after);
		for (int id = 1; id <= 6; id++)
		{
			ShopItem item = Item(id);
			bool shown = item.gameObject.activeSelf && item.transform.localScale.x == 1;
			Assert.True(shown == (id == selected || id == before || id == after), "item" + id + " shown: " + shown);
		}
		// Only the middle item keeps its collider enabled, so only it can be shot.
		Assert.Equal(new[] { true, false, false }, new[] { Item(selected).collider.enabled, Item(before).collider.enabled, Item(after).collider.enabled });
	}

	[Fact]
	public void WithoutEnoughCoinsOrForAnOwnedItemNothingIsTaken()
	{
		Play.Start("MainMenu");
		PlayerPrefs.SetInt("AlienAttackCoin", 5);
		OpenWeapons();
		Play.Wait(2.1f);
		// Shooting an item already owned opens no purchase dialog.
		Play.Shoot("item1");
		Assert.False(MainMenuManager.m_Instance.purchaseCanvas.activeSelf);

		Play.Key(KeyCode.RightArrow);
		Play.Wait(2.1f);
		Play.Shoot("item2");
		// Item 2 costs 10 against 5 coins, so nothing is logged, the no-coins message shows, and
		// neither the coins nor the item key change.
		Assert.Empty(TestScene.Logged(() => Play.Shoot("Purchase_yes")));
		Assert.Equal("", Label("Bought"));
		Assert.Equal("金币不足", Label("NoCoins"));
		Assert.Equal(5, ShopManager.m_Instance.coin);
		Assert.Equal(5, PlayerPrefs.GetInt("AlienAttackCoin"));
		Assert.False(PlayerPrefs.HasKey("AlienAttack_2"));
		Play.Shoot("PurchaseOk");
		Assert.False(Owned(2));
	}

	[Theory]
	[InlineData("Purchase_no")]
	[InlineData("Escape")]
	public void NoOrBackClosesTheDialogAndOnlyThenBackLeavesTheShop(string close)
	{
		Play.Start("MainMenu");
		OpenWeapons();
		Play.Shoot("NextItem");
		Play.Wait(2.1f);
		Play.Shoot("item2");
		Assert.True(MainMenuManager.m_Instance.purchaseCanvas.activeSelf);
		if (close == "Escape")
		{
			Play.Key(KeyCode.Escape);
		}
		else
		{
			Play.Shoot(close);
		}
		// Closing restores the weapon canvas, and the shop stays on canvas 2 until the next Escape
		// takes it up to 1.
		Assert.False(MainMenuManager.m_Instance.purchaseCanvas.activeSelf);
		Assert.Equal(Vector3.one, Canvas(2).transform.localScale);
		Assert.Equal(2, Shown());
		Play.Key(KeyCode.Escape);
		Assert.Equal(1, Shown());
	}

	// ---- helpers ----

	/// <summary>
	/// The game's next start: a fresh engine and statics, the saved progress and the remote kept.
	/// </summary>
	static void Restart(string scene)
	{
		EngineHost.Reset();
		// The static hand-mode flag is cleared by hand, so after the restart its value comes only
		// from what the menu reads back.
		GlobalValue.isHandelModel = false;
		Scenes.RegisterAll();
		// The frame hook is attached again on the fresh engine so OVRInput keeps starting new
		// frames.
		EngineHost.frameEnded += OVRInput.NewFrame;
		EngineHost.LoadScene(scene);
	}

	static List<string> Loads()
	{
		List<string> loaded = new List<string>();
		EngineHost.sceneLoaded += loaded.Add;
		return loaded;
	}

	static GameObject Canvas(int i)
	{
		return MainMenuManager.m_Instance.canvas[i];
	}

	/// <summary>
	/// The index of the one menu canvas shown.
	/// </summary>
	static int Shown()
	{
		// Stays -1 when no canvas is active. The inner assert fails as soon as a second active
		// canvas is found.
		int shown = -1;
		for (int i = 0; i < MainMenuManager.m_Instance.canvas.Length; i++)
		{
			if (Canvas(i).activeSelf)
			{
				Assert.Equal(-1, shown);
				shown = i;
			}
		}
		return shown;
	}

	static string Label(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	static void LanguageShown(bool english)
	{
		MainCanvas main = Canvas(0).GetComponent<MainCanvas>();
		LanguageManager marks = LanguageManager.m_Instance;
		float e = english ? 1 : 0;
		// The chosen language's mark and logo must be fully visible and the other pair fully
		// transparent.
		Assert.Equal(new[] { e, 1 - e, e, 1 - e }, new[] { marks.english_Selected.m_Alpha, marks.chinese_Selected.m_Alpha, main.logo_English.m_Alpha, main.logo_Chinese.m_Alpha });
	}

	static void ToMap(string mode, string map)
	{
		Play.Shoot(mode);
		Play.Shoot(map);
		// 3.5 s covers the fade, the loading bar and the map loads. A game mode other than none
		// confirms a level has begun.
		Play.Wait(3.5f);
		Assert.NotEqual(GameManager.GameMode.none, GameManager.m_Instance.gameMode);
	}

	static void OpenWeapons()
	{
		Play.Shoot("Shop");
		Play.Shoot("Weapon");
	}

	static ShopItem Item(int id)
	{
		return ShopManager.m_Instance.items[id - 1];
	}

	static bool Owned(int id)
	{
		ShopItem item = Item(id);
		// The purchased badge has scale 1 only when owned, and the bottom part shows only when not
		// owned. Each item's visuals must agree with its flag.
		Assert.Equal(item.isPuchased ? 1 : 0, item.purchased.localScale.x);
		Assert.Equal(!item.isPuchased, item.bottom.localScale.x > 0);
		return item.isPuchased;
	}

	static void Slots(int selected, int before, int after)
	{
		Near(middle, Item(selected).transform.localPosition);
		Near(left, Item(before).transform.localPosition);
		Near(right, Item(after).transform.localPosition);
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", was " + actual);
	}
}
