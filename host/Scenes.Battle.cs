// The maps' main scenes: managers, ground, the player on its rig and the in-game UI (tip board,
// HUD root, enemy alert, pause panel, results). Their spawn scenes load additively right after.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// The two public entry points differ only in the mode handed to BattleScene; everything else
	/// in the scene is identical for both.
	/// </summary>
	public static void StageScene(MapType map)
	{
		BattleScene(map, GameManager.GameMode.stage);
	}

	public static void SurvivalScene(MapType map)
	{
		BattleScene(map, GameManager.GameMode.survival);
	}

	static void BattleScene(MapType map, GameManager.GameMode mode)
	{
		// The first of these managers lives on from an earlier scene; these copies step aside.
		Obj("LocalizationManager", null, Vector3.zero).AddComponent<csLocalizationManager>();
		Obj("OculusPlatformSDK", null, Vector3.zero).AddComponent<OculusPlatformSDK>();
		Common();

		GameObject ground = Obj("ground", null, new Vector3(0, -0.5f, 0));
		// The box collider is 1 unit tall and centred at y -0.5, so its top face lies at y 0,
		// where the player rig and the enemies stand; it spans 1000 by 1000 units.
		ground.tag = "plane";
		ground.AddComponent<BoxCollider>().size = new Vector3(1000, 1, 1000);

		TipBoard();
		GameObject gameRoot = Obj("GameRoot", null, Vector3.zero);
		gameRoot.AddComponent<GameRoot>();

		Player player = Rig(map, mode, Player.SceneType.battle);
		// Rig leaves the combo marker at the scene root, at (0, -100, 0); it is moved under
		// GameRoot once that exists. With GameRoot at the origin, the marker's world position
		// stays the same.
		player.comboRoot.SetParent(gameRoot.transform);

		// The alert sits at head height, 1 unit ahead, with its two arrow images 0.4 units to
		// either side of it.
		GameObject alertObject = Obj("EnemyAlert", null, new Vector3(0, 1.6f, 1));
		EnemyAlert alert = alertObject.AddComponent<EnemyAlert>();
		alert.leftArrow = NewImage("AlertLeft", alertObject.transform, new Vector3(-0.4f, 0, 0));
		alert.rightArrow = NewImage("AlertRight", alertObject.transform, new Vector3(0.4f, 0, 0));

		// The pause panel sits at the same spot as the results panel, 4 units ahead at head
		// height.
		GameObject pause = Obj("PausePanel", null, new Vector3(0, 1.6f, 4));
		pause.AddComponent<PauseManager>();
		NewText("PauseTitle", pause.transform, new Vector3(0, 0.8f, 0), "Paused");
		NewGameButton<GameUI_Resume>("ResumeButton", pause.transform, new Vector3(0, 0.1f, 0), "Resume");
		NewGameButton<GameUI_Back>("PauseBackButton", pause.transform, new Vector3(0, -0.5f, 0), "Main Menu");

		Results();
	}

	/// <summary>
	/// Score, enemies left, wave or zone, and time; the wave text's parent plays "waveText".
	/// </summary>
	static TipBoardManager TipBoard()
	{
		// The board is placed up and to the left of straight ahead. Its four texts are 0.4 units
		// apart, from y 0.6 down to y -0.6.
		GameObject go = Obj("TipBoard", null, new Vector3(-3, 2.6f, 6));
		// This Animator sits on the wave text's parent.
		go.AddComponent<Animator>();
		TipBoardManager tip = go.AddComponent<TipBoardManager>();
		tip.score_text = NewText("TipScore", go.transform, new Vector3(0, 0.6f, 0), "0");
		tip.enemies_text = NewText("TipEnemies", go.transform, new Vector3(0, 0.2f, 0), "0");
		// Unlike the other three texts, the wave text starts without a value.
		tip.wave_text = NewText("TipWave", go.transform, new Vector3(0, -0.2f, 0), null);
		tip.time_text = NewText("TipTime", go.transform, new Vector3(0, -0.6f, 0), "0");
		return tip;
	}

	/// <summary>
	/// The results panel: stats (results), the local top five and the online page (leadboard),
	/// and the buttons; GlobalRankManager sits on the same object.
	/// </summary>
	static GameReults Results()
	{
		GameObject go = Obj("Results", null, new Vector3(0, 1.6f, 4));
		GameReults r = go.AddComponent<GameReults>();
		GlobalRankManager online = go.AddComponent<GlobalRankManager>();

		// The "results" and "leadboard" groups share the panel's origin; GameReults receives both
		// further down.
		GameObject results = Obj("results", go.transform, Vector3.zero);
		r.score_txt = NewText("ResultScore", results.transform, new Vector3(0, 1.2f, 0), null);
		r.kills_txt = NewText("ResultKills", results.transform, new Vector3(0, 0.9f, 0), null);
		r.time_txt = NewText("ResultTime", results.transform, new Vector3(0, 0.6f, 0), null);
		r.best_txt = NewText("ResultBest", results.transform, new Vector3(0, 0.3f, 0), null);
		r.reward_txt = NewText("ResultReward", results.transform, new Vector3(0, 0, 0), null);
		r.record_ribbon = NewImage("RecordRibbon", results.transform, new Vector3(1.5f, 0.3f, 0));
		r.win = NewImage("Win", results.transform, new Vector3(0, 1.6f, 0)).gameObject;
		r.lose = NewImage("Lose", results.transform, new Vector3(0, 1.6f, 0)).gameObject;

		GameObject leadboard = Obj("leadboard", go.transform, Vector3.zero);
		r.localLabel = NewImage("LocalLabel", leadboard.transform, new Vector3(0, 1.6f, 0)).gameObject;
		r.globalLabel = NewImage("GlobalLabel", leadboard.transform, new Vector3(0, 1.6f, 0)).gameObject;
		Transform localRank = Obj("localRank", leadboard.transform, Vector3.zero).transform;
		// Each of the four arrays holds one entry per local row. Row i sits at y 1.2 - 0.3i, so
		// the fifth row (i = 4) lands at y 0.
		r.names_txt = new Text[5];
		r.scores_txt = new Text[5];
		r.rankings_txt = new Text[5];
		r.ribbons = new Image[5];
		for (int i = 0; i < 5; i++)
		{
			Transform row = Obj("LocalRow" + (i + 1), localRank, new Vector3(0, 1.2f - 0.3f * i, 0)).transform;
			r.rankings_txt[i] = NewText("Ranking" + (i + 1), row, new Vector3(-1.5f, 0, 0), (i + 1).ToString());
			r.names_txt[i] = NewText("RankName" + (i + 1), row, new Vector3(-0.5f, 0, 0), null);
			r.scores_txt[i] = NewText("RankScore" + (i + 1), row, new Vector3(1, 0, 0), null);
			r.ribbons[i] = NewImage("Ribbon" + (i + 1), row, new Vector3(1.8f, 0, 0));
		}
		// The global group starts far below the scene at y -9999. Its rows use the same offsets as
		// the local rows.
		Transform globalRank = Obj("globalRank", leadboard.transform, new Vector3(0, -9999, 0)).transform;
		r.globalRanks = new GlobalRank[5];
		for (int i = 0; i < 5; i++)
		{
			GlobalRank row = Obj("GlobalRow" + (i + 1), globalRank, new Vector3(0, 1.2f - 0.3f * i, 0)).AddComponent<GlobalRank>();
			// The ids run from 1 to 5 in row order.
			row.id = i + 1;
			row.rank = NewText("GlobalRankNo" + (i + 1), row.transform, new Vector3(-1.5f, 0, 0), null);
			row.name = NewText("GlobalName" + (i + 1), row.transform, new Vector3(-0.5f, 0, 0), null);
			row.score = NewText("GlobalScore" + (i + 1), row.transform, new Vector3(1, 0, 0), null);
			r.globalRanks[i] = row;
		}
		// The loading text and the your-rank panel are children of the global group, so they move
		// with it.
		online.loading = NewText("GlobalLoading", globalRank, new Vector3(0, 1.5f, 0), null);
		online.yourRankPanel = Obj("YourRankPanel", globalRank, new Vector3(0, -0.3f, 0));
		online.yourRank = NewText("YourRank", online.yourRankPanel.transform, new Vector3(-1, 0, 0), null);
		online.yourScore = NewText("YourScore", online.yourRankPanel.transform, new Vector3(1, 0, 0), null);

		r.results = results;
		r.leadboard = leadboard;
		r.localRank = localRank;
		r.globalRank = globalRank;
		// The buttons form two rows, Local and Global at y -0.55, then Back and Restart at y
		// -1.15. In each row the left button sits at x -1.5 and the right one at x 1.5.
		r.local = NewGameButton<GameUI_LocalRank>("LocalButton", go.transform, new Vector3(-1.5f, -0.55f, 0), "Local").gameObject;
		r.global = NewGameButton<GameUI_GlobalRank>("GlobalButton", go.transform, new Vector3(1.5f, -0.55f, 0), "Global").gameObject;
		r.back_btn = NewGameButton<GameUI_Back>("BackButton", go.transform, new Vector3(-1.5f, -1.15f, 0), "Main Menu").gameObject;
		r.restart_btn = NewGameButton<GameUI_Restart>("RestartButton", go.transform, new Vector3(1.5f, -1.15f, 0), "Restart").gameObject;
		return r;
	}
}
