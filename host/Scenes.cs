// The game's scenes, built in code as the engine's loader builds them from the scene files: the
// objects, components, tags and field wiring that the scripts read, blank placeholders for art
// and inactive prefabs for the pools. Components wake (Awake, then OnEnable) in the order they are
// created here, so every manager is created before the scripts that read it while waking.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// True while a builder runs: texts set then are the scene's content, not changes on screen.
	/// </summary>
	public static bool building;

	public static readonly MapType[] maps = { MapType.egypt, MapType.hawaii, MapType.mexico };

	/// <summary>
	/// The menu's canvases sit 10 units in front of the player's head, the purchase dialog 9.
	/// </summary>
	static readonly Vector3 menuPosition = new Vector3(0, 1.6f, 10);

	public static void RegisterAll()
	{
		Register("Calibration", Calibration);
		Register("MainMenu", MainMenu);
		Register("Loading", Loading);
		foreach (MapType map in maps)
		{
			MapType m = map;
			string name = MapName(m);
			Register(name + "StageScene", delegate { StageScene(m); });
			Register(name + "StageSpawn", delegate { StageSpawn(m); });
			Register(name + "SurvivalScene", delegate { SurvivalScene(m); });
			Register(name + "SurvivalSpawn", delegate { SurvivalSpawn(m); });
		}
	}

	static void Register(string name, System.Action build)
	{
		EngineHost.RegisterScene(name, delegate
		{
			building = true;
			try
			{
				build();
			}
			finally
			{
				building = false;
			}
		});
	}

	public static string MapName(MapType map)
	{
		switch (map)
		{
			case MapType.egypt:
				return "Egypt";
			case MapType.hawaii:
				return "Hawaii";
			case MapType.mexico:
				return "Mexico";
		}
		return string.Empty;
	}

	/// <summary>
	/// The SurvivalModeManager level of a map: "1" Egypt, "2" Hawaii, "3" Mexico, the lines of
	/// Resources/Texts/SurvivalModeData.txt.
	/// </summary>
	public static string SurvivalLevel(MapType map)
	{
		return ((int)map).ToString();
	}

	// ---- Calibration: the logo fades in and out, then the menu loads ----

	public static void Calibration()
	{
		GameObject go = Obj("Calibration", null, new Vector3(0, 1.6f, 5));
		Calibration calibration = go.AddComponent<Calibration>();
		calibration.logo = NewImage("Logo", go.transform, new Vector3(0, 0.5f, 0));
		calibration.tutorial = NewImage("TutorialImage", go.transform, new Vector3(0, -0.5f, 0));
		calibration.fade = NewImage("Fade", go.transform, new Vector3(0, 0, -0.5f));
		calibration.text = NewText("CalibrationText", go.transform, new Vector3(0, -1.2f, 0), "Calibrating").gameObject;
	}

	// ---- MainMenu ----

	/// <summary>
	/// Canvases: 0 main, 1 shop, 2 weapons (ShopManager), 3 props (plain), 4 survival maps, 5 stage
	/// maps, 6 tutorial; then the purchase dialog, the managers and the player with its pointer.
	/// </summary>
	public static void MainMenu()
	{
		Obj("LocalizationManager", null, Vector3.zero).AddComponent<csLocalizationManager>();
		Obj("GlobalValue", null, Vector3.zero).AddComponent<GlobalValue>();
		Common();

		Sprite normal = new Sprite("handModel_normal");
		Sprite active = new Sprite("handModel_active");

		// 0: main
		List<csLocalizationText> labels = new List<csLocalizationText>();
		MainCanvas main = NewCanvas<MainCanvas>("MainCanvas", menuPosition, -1);
		Transform t = main.transform;
		main.logo_Chinese = NewImage("LogoChinese", t, new Vector3(0, 2.2f, 0));
		main.logo_English = NewImage("LogoEnglish", t, new Vector3(0, 2.2f, 0));
		NewButton("StageMode", t, new Vector3(-3, 0.6f, 0), ButtonType.button_StageMode, "txt0_stage", labels);
		NewButton("SurvivalMode", t, new Vector3(0, 0.6f, 0), ButtonType.button_SurvivalMode, "txt0_survival", labels);
		NewButton("Shop", t, new Vector3(3, 0.6f, 0), ButtonType.button_Shop, "txt0_shop", labels);
		NewButton("Tutorial", t, new Vector3(-3, -0.6f, 0), ButtonType.button_Tutorial, "txt0_tutorial", labels);
		MenuButton hand = NewButton("HandelModel", t, new Vector3(0, -0.6f, 0), ButtonType.button_HandelModel, "txt0_hand", labels);
		NewButton("Chinese", t, new Vector3(2.4f, -0.6f, 0), ButtonType.button_Chinese, "txt0_chinese", labels).GetComponent<BoxCollider>().size = new Vector3(1.2f, 0.8f, 0.2f);
		NewButton("English", t, new Vector3(3.8f, -0.6f, 0), ButtonType.button_English, "txt0_english", labels).GetComponent<BoxCollider>().size = new Vector3(1.2f, 0.8f, 0.2f);
		Image chineseSelected = NewImage("ChineseSelected", t, new Vector3(2.4f, -1.2f, 0));
		Image englishSelected = NewImage("EnglishSelected", t, new Vector3(3.8f, -1.2f, 0));
		main.HandelModel = hand.gameObject;
		main.ModelButton = hand.GetComponent<Image>();
		main.normal = normal;
		main.active = active;
		main.localizationText = labels.ToArray();
		main.localizationImage = new csLocalizationImage[0];

		// 1: shop
		labels = new List<csLocalizationText>();
		CanvasBase shop = NewCanvas<CanvasBase>("ShopCanvas", menuPosition, 0);
		NewLabel("ShopTitle", shop.transform, new Vector3(0, 2, 0), "txt0_shop", labels);
		NewButton("Weapon", shop.transform, new Vector3(0, 0, 0), ButtonType.button_Weapon, "txt0_weapon", labels);
		shop.localizationText = labels.ToArray();
		shop.localizationImage = new csLocalizationImage[0];

		// 2: weapons, the shop's carousel
		labels = new List<csLocalizationText>();
		ShopManager weapons = NewCanvas<ShopManager>("WeaponCanvas", menuPosition, 1);
		t = weapons.transform;
		NewLabel("WeaponTitle", t, new Vector3(0, 3, 0), "txt0_weapon", labels);
		NewLabel("CoinsLabel", t, new Vector3(-1, 2.3f, 0), "txt0_coins", labels);
		weapons.gold_text = NewText("Gold", t, new Vector3(1, 2.3f, 0), null);
		weapons.items = ShopItems(t);
		NewButton("PreItem", t, new Vector3(-5, -2.5f, 0), ButtonType.button_PreItem, null, labels);
		NewButton("NextItem", t, new Vector3(5, -2.5f, 0), ButtonType.button_NextItem, null, labels);
		weapons.localizationText = labels.ToArray();
		weapons.localizationImage = new csLocalizationImage[0];

		// 3: props, a plain canvas
		labels = new List<csLocalizationText>();
		CanvasBase props = NewCanvas<CanvasBase>("PropCanvas", menuPosition, 1);
		NewLabel("PropTitle", props.transform, new Vector3(0, 2, 0), "txt0_prop", labels);
		props.localizationText = labels.ToArray();
		props.localizationImage = new csLocalizationImage[0];

		// 4 and 5: the maps of each mode
		CanvasBase survival = MapCanvas("Survival", ButtonType.button_SurvivalEgypt, ButtonType.button_SurvivalHawaii, ButtonType.button_SurvivalMexico);
		CanvasBase stage = MapCanvas("Stage", ButtonType.button_StageEgypt, ButtonType.button_StageHawaii, ButtonType.button_StageMexico);

		// 6: tutorial
		labels = new List<csLocalizationText>();
		TutorialManager tutorial = NewCanvas<TutorialManager>("TutorialCanvas", menuPosition, 0);
		t = tutorial.transform;
		NewLabel("TutorialTitle", t, new Vector3(0, 2.5f, 0), "txt0_tutorial", labels);
		NewLabel("TutorialText", t, new Vector3(0, 1.8f, 0), "txt0_howto", labels);
		csLocalizationImage pictureEnglish = NewImage("TutorialEnglish", t, new Vector3(0, 0.3f, 0)).gameObject.AddComponent<csLocalizationImage>();
		pictureEnglish.language = SystemLanguage.English;
		csLocalizationImage pictureChinese = NewImage("TutorialChinese", t, new Vector3(0, 0.3f, 0)).gameObject.AddComponent<csLocalizationImage>();
		pictureChinese.language = SystemLanguage.ChineseSimplified;
		NewButton("Back", t, new Vector3(0, -1.5f, 0), ButtonType.none, "txt0_back", labels);
		tutorial.localizationText = labels.ToArray();
		tutorial.localizationImage = new csLocalizationImage[] { pictureEnglish, pictureChinese };

		PurchaseManager purchase = PurchaseCanvas();

		LanguageManager language = Obj("LanguageManager", null, Vector3.zero).AddComponent<LanguageManager>();
		language.chinese_Selected = chineseSelected;
		language.english_Selected = englishSelected;

		MainMenuManager menu = Obj("MainMenuManager", null, Vector3.zero).AddComponent<MainMenuManager>();
		menu.canvas = new GameObject[] { main.gameObject, shop.gameObject, weapons.gameObject, props.gameObject, survival.gameObject, stage.gameObject, tutorial.gameObject };
		menu.purchaseCanvas = purchase.gameObject;
		menu.ModelButton = main.ModelButton;
		menu.normal = normal;
		menu.active = active;

		Rig(MapType.none, GameManager.GameMode.none, Player.SceneType.menu);
	}

	/// <summary>
	/// Six items, ids 1 to 6 for the hands' weapons (1 always owned), linked in a ring; the first
	/// sits in the middle slot with its neighbours beside it, the rest are hidden at scale 0.
	/// </summary>
	static ShopItem[] ShopItems(Transform canvas)
	{
		int[] prices = { 0, 10, 30, 50, 80, 120 };
		Vector3[] positions = { new Vector3(0, 0, -3), new Vector3(6.5f, 0, 0), new Vector3(13, 0, 0), new Vector3(13, 0, 0), new Vector3(-13, 0, 0), new Vector3(-6.5f, 0, 0) };
		float[] scales = { 1, 1, 0, 0, 0, 1 };
		ShopItem[] items = new ShopItem[6];
		for (int i = 0; i < 6; i++)
		{
			GameObject go = Obj("item" + (i + 1), canvas, positions[i]);
			go.transform.localScale = Vector3.one * scales[i];
			go.tag = "shopItem";
			go.AddComponent<Image>().sprite = new Sprite("weapon" + (i + 1));
			go.AddComponent<Animator>();
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.size = new Vector3(3, 3, 0.5f);
			// Only the selected item's collider turns on, two seconds after it is selected.
			box.enabled = false;
			NewImage("purchased", go.transform, new Vector3(0, -1.2f, -0.1f));
			Image bottom = NewImage("bottom", go.transform, new Vector3(0, -1.2f, -0.1f));
			NewImage("deactive", bottom.transform, Vector3.zero);
			NewImage("shadow", go.transform, new Vector3(0, 0, 0.1f));
			ShopItem item = go.AddComponent<ShopItem>();
			item.id = i + 1;
			item.price = prices[i];
			items[i] = item;
		}
		for (int i = 0; i < 6; i++)
		{
			items[i].preItem = items[(i + 5) % 6];
			items[i].nextItem = items[(i + 1) % 6];
		}
		return items;
	}

	/// <summary>
	/// A map canvas of one mode: a button per map with the map's best score (RecordKey).
	/// </summary>
	static CanvasBase MapCanvas(string mode, ButtonType egypt, ButtonType hawaii, ButtonType mexico)
	{
		List<csLocalizationText> labels = new List<csLocalizationText>();
		CanvasBase canvas = NewCanvas<CanvasBase>(mode + "Canvas", menuPosition, 0);
		Transform t = canvas.transform;
		NewLabel(mode + "Title", t, new Vector3(0, 2, 0), "txt0_" + mode.ToLower(), labels);
		ButtonType[] types = { egypt, hawaii, mexico };
		for (int i = 0; i < 3; i++)
		{
			string map = MapName(maps[i]);
			NewButton(mode + map, t, new Vector3(-3 + 3 * i, 0, 0), types[i], "txt0_" + map.ToLower(), labels);
			Text best = NewText(mode + map + "Best", t, new Vector3(-3 + 3 * i, -0.8f, 0), null);
			best.gameObject.AddComponent<RecordKey>().key = "AlienAttackbestLocalScore_" + mode + "_" + map;
		}
		canvas.localizationText = labels.ToArray();
		canvas.localizationImage = new csLocalizationImage[0];
		return canvas;
	}

	/// <summary>
	/// The purchase dialog: price with yes and no, then a confirmation holding both messages (the
	/// manager clears the one that does not apply) and an OK button that closes it as "no" does.
	/// </summary>
	static PurchaseManager PurchaseCanvas()
	{
		List<csLocalizationText> labels = new List<csLocalizationText>();
		PurchaseManager purchase = NewCanvas<PurchaseManager>("PurchaseCanvas", menuPosition + new Vector3(0, 0, -1), 2);
		Transform t = purchase.transform;
		GameObject ask = Obj("purchase", t, Vector3.zero);
		NewLabel("PurchaseTitle", ask.transform, new Vector3(0, 1, 0), "txt0_purchase", labels);
		purchase.price_txt = NewText("Price", ask.transform, new Vector3(0, 0.3f, 0), null);
		NewButton("Purchase_yes", ask.transform, new Vector3(-1.5f, -0.8f, 0), ButtonType.button_Purchase_yes, "txt0_yes", labels);
		NewButton("Purchase_no", ask.transform, new Vector3(1.5f, -0.8f, 0), ButtonType.button_Purchase_no, "txt0_no", labels);
		GameObject confirmation = Obj("comfirmation", t, Vector3.zero);
		purchase.tip_txt = NewLabel("NoCoins", confirmation.transform, new Vector3(0, 0.6f, 0), "txt0_nocoin", labels).GetComponent<Text>();
		purchase.tip_txt_s = NewLabel("Bought", confirmation.transform, new Vector3(0, 0.2f, 0), "txt0_bought", labels).GetComponent<Text>();
		NewButton("PurchaseOk", confirmation.transform, new Vector3(0, -0.8f, 0), ButtonType.button_Purchase_no, "txt0_ok", labels);
		purchase.purchase = ask;
		purchase.comfirmation = confirmation;
		purchase.localizationText = labels.ToArray();
		purchase.localizationImage = new csLocalizationImage[0];
		return purchase;
	}

	// ---- Loading: the bar and the crab advance, then the map's scene and spawn scene load ----

	public static void Loading()
	{
		GameObject go = Obj("Loading", null, new Vector3(0, 1.6f, 5));
		Loading loading = go.AddComponent<Loading>();
		loading.slider = NewImage("LoadingBar", go.transform, new Vector3(0, -0.5f, 0));
		loading.crab = Obj("Crab", go.transform, Vector3.zero).transform;
		loading.startPoint = Obj("CrabStart", go.transform, new Vector3(-3, 0, 0)).transform;
		loading.endPoint = Obj("CrabEnd", go.transform, new Vector3(3, 0, 0)).transform;
	}

	// ---- shared pieces ----

	/// <summary>
	/// Analytics, the controller flags, and the sound: ten sources and the named clips.
	/// </summary>
	static void Common()
	{
		Obj("GAUtils", null, Vector3.zero).AddComponent<GAUtils>();
		Obj("Y_Input", null, Vector3.zero).AddComponent<Y_Input>();
		GameObject audio = Obj("AudioManager", null, Vector3.zero);
		audio.AddComponent<AudioManager>();
		audio.AddComponent<xmAudioCtrl>().audioClips = Clips();
	}

	/// <summary>
	/// A placeholder clip for every name the scripts play; weapons and yells pick variants _1 to _3.
	/// </summary>
	static AudioObject[] Clips()
	{
		string[] single = { "button", "shot", "smoky", "switchWeapon", "failure", "success", "explosion", "spaceShip", "revolverReload", "revolverRefill", "m4Reload", "shotgunReload" };
		string[] varied = { "yell_", "akShoot_", "deShoot_", "glockShoot_", "m4Shoot_", "minigunShoot_", "shotgunShoot_", "shotgunReload_", "shotgunHyped_", "pullGrenade_" };
		List<AudioObject> clips = new List<AudioObject>();
		foreach (string name in single)
		{
			clips.Add(Clip(name));
		}
		foreach (string name in varied)
		{
			for (int i = 1; i <= 3; i++)
			{
				clips.Add(Clip(name + i));
			}
		}
		return clips.ToArray();
	}

	static AudioObject Clip(string name)
	{
		float length = 0.3f;
		if (name == "failure" || name == "success" || name == "spaceShip" || name.StartsWith("yell_"))
		{
			length = 2f;
		}
		else if (name.Contains("Reload") || name.Contains("Refill") || name == "explosion" || name == "smoky")
		{
			length = 1f;
		}
		AudioObject audio = new AudioObject();
		audio.m_Name = name;
		audio.m_Clip = new AudioClip(name, length);
		return audio;
	}

	static GameObject Obj(string name, Transform parent, Vector3 localPosition)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent, false);
		}
		go.transform.localPosition = localPosition;
		return go;
	}

	static Text NewText(string name, Transform parent, Vector3 localPosition, string text)
	{
		Text t = Obj(name, parent, localPosition).AddComponent<Text>();
		if (text != null)
		{
			t.text = text;
		}
		return t;
	}

	static Image NewImage(string name, Transform parent, Vector3 localPosition)
	{
		Image image = Obj(name, parent, localPosition).AddComponent<Image>();
		image.sprite = new Sprite(name);
		return image;
	}

	static csLocalizationText NewLabel(string name, Transform parent, Vector3 localPosition, string localId, List<csLocalizationText> labels)
	{
		GameObject go = Obj(name, parent, localPosition);
		go.AddComponent<Text>();
		csLocalizationText label = go.AddComponent<csLocalizationText>();
		label.m_LocalID = localId;
		labels.Add(label);
		return label;
	}

	static T NewCanvas<T>(string name, Vector3 position, int upperCanvas) where T : CanvasBase
	{
		T canvas = Obj(name, null, position).AddComponent<T>();
		canvas.upperCanvas = upperCanvas;
		return canvas;
	}

	/// <summary>
	/// A menu button: tag button, a 2.4 x 0.8 collider, its image, and a label child when labelId
	/// is given.
	/// </summary>
	static MenuButton NewButton(string name, Transform parent, Vector3 localPosition, ButtonType type, string labelId, List<csLocalizationText> labels)
	{
		GameObject go = Obj(name, parent, localPosition);
		go.tag = "button";
		go.AddComponent<Image>().sprite = new Sprite(name);
		go.AddComponent<BoxCollider>().size = new Vector3(2.4f, 0.8f, 0.2f);
		MenuButton button = go.AddComponent<MenuButton>();
		button.buttonType = type;
		button.canZoom = true;
		if (labelId != null)
		{
			NewLabel(name + "Label", go.transform, new Vector3(0, 0, -0.05f), labelId, labels);
		}
		return button;
	}

	/// <summary>
	/// A button of the in-game panels (pause, results): tag gameUI and a 1.6 x 0.45 collider.
	/// </summary>
	static T NewGameButton<T>(string name, Transform parent, Vector3 localPosition, string caption) where T : GameUIButton
	{
		GameObject go = Obj(name, parent, localPosition);
		go.tag = "gameUI";
		go.AddComponent<Image>().sprite = new Sprite(name);
		go.AddComponent<BoxCollider>().size = new Vector3(1.6f, 0.45f, 0.2f);
		NewText(name + "Text", go.transform, new Vector3(0, 0, -0.05f), caption);
		return go.AddComponent<T>();
	}
}
