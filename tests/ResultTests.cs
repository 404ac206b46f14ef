using System;
using System.Collections.Generic;
using System.IO;
using Oculus.Platform;
using UnityEngine;
using Xunit;

/// <summary>
/// Pause, results and online ranks, played on the host's scenes, and the rules
/// and error paths they rest on.
/// </summary>
public class ResultTests
{
	const string SurvivalKey = "AlienAttackbestLocalScore_Survival_Egypt";
	const string StageKey = "AlienAttackbestLocalScore_Stage_Egypt";

	static GameReults R { get { return GameReults.m_Instance; } }

	/// <summary>
	/// The map as Loading leaves it, and its first frame run (the spawners register in Start).
	/// </summary>
	static void Round(string mode)
	{
		Play.Map("Egypt", mode);
		EngineHost.Step();
	}

	/// <summary>
	/// Ends the round as an enemy reaching the player does, with that score and kill count.
	/// </summary>
	static void Lose(int score, int kills)
	{
		GameManager.m_Instance.score = score;
		GameManager.m_Instance.enemyKilled = kills;
		GameManager.m_Instance.GameLose();
	}

	static void StepUntil(System.Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds / EngineHost.step && !done(); i++)
		{
			EngineHost.Step();
		}
		Assert.True(done(), "not reached within " + seconds + " s");
	}

	/// <summary>
	/// Entries of other players, written as they would be from their own headsets.
	/// </summary>
	static void OthersOnBoard(string board, int count, int topScore)
	{
		for (int i = 1; i <= count; i++)
		{
			Core.viewerId = "P" + i;
			Leaderboards.WriteEntry(board, topScore - 2 * i, null, false);
		}
		Core.viewerId = Core.DefaultViewerId;
		Request.RunCallbacks();
	}

	/// <summary>
	/// The board as the service holds it: "user:score" from the top.
	/// </summary>
	static List<string> Board(string board)
	{
		List<string> rows = new List<string>();
		Leaderboards.GetEntries(board, 100, LeaderboardFilterType.None, LeaderboardStartAt.Top).OnComplete(m =>
		{
			for (int i = 0; i < m.Data.Count; i++)
			{
				rows.Add(m.Data[i].User.OculusID + ":" + m.Data[i].Score);
			}
		});
		Request.RunCallbacks();
		return rows;
	}

	static string[] GlobalRows()
	{
		string[] rows = new string[5];
		for (int i = 0; i < 5; i++)
		{
			GlobalRank r = R.globalRanks[i];
			rows[i] = r.rank.text + " " + r.name.text + " " + r.score.text;
		}
		return rows;
	}

	static int[] LocalRanks(string key)
	{
		int[] scores = new int[5];
		for (int i = 0; i < 5; i++)
		{
			scores[i] = PlayerPrefs.GetInt(key + i);
		}
		return scores;
	}

	// ---- pause ----

	[Fact]
	public void PauseFreezesTheRoundAndTheResumeButtonOrAnyShotResumesIt()
	{
		Round("Survival");
		Transform enemies = SurvivalSpwan.m_Instance.enemyRoot;
		StepUntil(() => enemies.childCount > 0, 8);
		Transform panel = PauseManager.m_Instance.transform;
		Assert.Equal(Vector3.zero, panel.localScale);

		Play.Key(KeyCode.B);
		Assert.True(GameManager.m_Instance.isPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.False(TipBoardManager.m_Instance.gameObject.activeSelf);
		Assert.False(GameRoot.m_Instance.gameObject.activeSelf);
		Assert.Equal(-999f, enemies.localPosition.y);
		Assert.Same(Player.m_Instance.UIWeapon, Player.m_Instance.currentWeapon);
		Assert.Equal(Vector3.one, panel.localScale);
		Vector3 toPlayer = (Player.m_Instance.transform.position - panel.position).normalized;
		Assert.True(Vector3.Dot(panel.forward, toPlayer) > 0.99f, "the panel does not face the player");
		float time = GameManager.m_Instance.time;
		Vector3 enemy = enemies.GetChild(0).position;
		Play.Wait(1);
		Assert.Equal(time, GameManager.m_Instance.time);
		Assert.Equal(enemy, enemies.GetChild(0).position);

		Play.Shoot("ResumeButton");
		Assert.False(GameManager.m_Instance.isPaused);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(TipBoardManager.m_Instance.gameObject.activeSelf);
		Assert.Equal(0f, enemies.localPosition.y);
		Assert.Equal(Vector3.zero, panel.localScale);
		Assert.Same(Player.m_Instance.availableWeapons[0], Player.m_Instance.currentWeapon);
		Play.Wait(0.2f);
		Assert.True(GameManager.m_Instance.time > time);

		// The controller's back button pauses too; a shot that hits nothing resumes.
		Play.Ovr(OVRInput.Button.Back);
		Assert.True(GameManager.m_Instance.isPaused);
		Play.Shoot("PauseTitle");
		Assert.False(GameManager.m_Instance.isPaused);
		Assert.Equal(1f, Time.timeScale);
	}

	// ---- results ----

	[Fact]
	public void LostSurvivalRoundShowsAndSavesItsResultAndBackGoesToTheMenu()
	{
		Round("Survival");
		StepUntil(() => SurvivalSpwan.m_Instance.enemyRoot.childCount > 0, 8);
		for (int i = 0; i < 20 && GameManager.m_Instance.enemyKilled < 2; i++)
		{
			Play.Shoot("enemy");
			Play.Wait(0.3f);
		}
		int kills = GameManager.m_Instance.enemyKilled;
		Assert.True(kills >= 2);
		List<string> log = TestScene.Logged(() => StepUntil(() => GameManager.m_Instance.isGameEnd, 30));
		int score = GameManager.m_Instance.score;
		Assert.True(score > 0);

		Assert.Equal(score.ToString(), R.score_txt.text);
		Assert.Equal(kills.ToString(), R.kills_txt.text);
		Assert.Equal(GameManager.m_Instance.time.ToString("0.00"), R.time_txt.text);
		Assert.Equal(score.ToString(), R.best_txt.text);
		Assert.Equal(1f, R.record_ribbon.m_Alpha);
		Assert.Equal(score, PlayerPrefs.GetInt(SurvivalKey));
		Assert.Equal(kills, PlayerPrefs.GetInt("AlienAttackSurvivalKills"));
		Assert.Equal(new[] { score, 0, 0, 0, 0 }, LocalRanks(SurvivalKey));
		Assert.Equal(score.ToString(), R.scores_txt[0].text);
		Assert.True(R.ribbons[0].gameObject.activeSelf);
		Assert.False(R.ribbons[1].gameObject.activeSelf);
		Assert.Contains("GA SurvivalResult: Egypt wave 1 score " + score, log);

		Assert.False(R.back_btn.activeSelf);
		Assert.False(R.restart_btn.activeSelf);
		Play.Wait(0.5f);
		Assert.True(R.back_btn.activeSelf);
		Assert.True(R.restart_btn.activeSelf);
		Play.Shoot("BackButton");
		Play.Wait(1);
		Assert.NotNull(GameObject.Find("MainMenuManager"));
	}

	// ---- online ranks ----

	[Fact]
	public void GlobalButtonShowsTheTopRanksAndOwnRankAndDownShowsTheNextFive()
	{
		Round("Survival");
		OthersOnBoard("Survival_Egypt", 12, 1000);
		Lose(995, 3);
		Play.Wait(0.5f);

		Play.Shoot("GlobalButton");
		Assert.Equal(string.Empty, GlobalRankManager.m_Instance.loading.text);
		Assert.Equal(new[] { "1 P1 998", "2 P2 996", "3 Player 995", "4 P3 994", "5 P4 992" }, GlobalRows());
		Assert.True(GlobalRankManager.m_Instance.yourRankPanel.activeSelf);
		Assert.Equal("3", GlobalRankManager.m_Instance.yourRank.text);
		Assert.Equal("995", GlobalRankManager.m_Instance.yourScore.text);
		Assert.Equal(Vector3.zero, R.globalRank.localPosition);

		Play.Key(KeyCode.DownArrow);
		Assert.Equal(new[] { "6 P5 990", "7 P6 988", "8 P7 986", "9 P8 984", "10 P9 982" }, GlobalRows());
		Play.Key(KeyCode.UpArrow);
		Assert.Equal("1 P1 998", GlobalRows()[0]);

		Play.Shoot("LocalButton");
		Assert.Equal(Vector3.zero, R.localRank.localPosition);
		Assert.Equal(-9999f, R.globalRank.localPosition.y);
	}

	/// <summary>
	/// On a board with no row at all, the own-rank panel stays hidden.
	/// </summary>
	[Fact]
	public void GlobalOnAnEmptyBoardKeepsTheOwnRankHidden()
	{
		Round("Survival");
		Lose(0, 0);
		Play.Wait(0.5f);
		Assert.Empty(TestScene.Logged(() => Play.Shoot("GlobalButton")));
		Assert.Equal(string.Empty, GlobalRankManager.m_Instance.loading.text);
		Assert.False(GlobalRankManager.m_Instance.yourRankPanel.activeSelf);
	}

	/// <summary>
	/// The host keeps the boards between starts: a best uploaded in one start is on the board in
	/// the next.
	/// </summary>
	[Fact]
	public void BoardKeepsTheEntriesOfAnEarlierStart()
	{
		string dir = Directory.CreateTempSubdirectory().FullName;
		Environment.SetEnvironmentVariable("PREFS_FILE", Path.Combine(dir, "prefs.txt"));
		Environment.SetEnvironmentVariable("BOARDS_FILE", Path.Combine(dir, "boards.txt"));
		try
		{
			HostStart("wait 6", "aim SurvivalMode", "key Space", "wait 0.5", "aim SurvivalEgypt", "key Space", "wait 11", "aim enemy", "key Space", "wait 15");
			HostStart();
			Core.Initialize(null);
			Assert.Equal(new[] { "Player:10" }, Board("Survival_Egypt"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("PREFS_FILE", null);
			Environment.SetEnvironmentVariable("BOARDS_FILE", null);
			Directory.Delete(dir, true);
		}
	}

	/// <summary>
	/// A new start of the host: a fresh engine and service, then the commands.
	/// </summary>
	static void HostStart(params string[] commands)
	{
		TestScene.Begin();
		Core.Reset();
		Console.SetIn(new StringReader(string.Join("\n", commands)));
		Program.Main(new string[0]);
	}

	// ---- rules of the results ----

	/// <summary>
	/// The new score goes into the first slot it beats, below equal ones; a tie with the fifth
	/// enters nothing and highlights no row.
	/// </summary>
	[Theory]
	[InlineData(60, new[] { 100, 80, 60, 60, 40 }, 3)]
	[InlineData(20, new[] { 100, 80, 60, 40, 20 }, -1)]
	public void LocalTopFiveTakesTheScoreBelowEqualOnes(int score, int[] expected, int row)
	{
		Round("Survival");
		int[] saved = { 100, 80, 60, 40, 20 };
		for (int i = 0; i < 5; i++)
		{
			PlayerPrefs.SetInt(SurvivalKey + i, saved[i]);
		}
		Lose(score, 0);
		Assert.Equal(expected, LocalRanks(SurvivalKey));
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(expected[i].ToString(), R.scores_txt[i].text);
			Assert.Equal("User", R.names_txt[i].text);
			Assert.Equal(i == row, R.ribbons[i].gameObject.activeSelf);
		}
	}

	/// <summary>
	/// Best shows the saved best; only a higher score is saved, ribboned and uploaded. Coins grow
	/// by a tenth of the kills and the kill total by the kills, either way.
	/// </summary>
	[Theory]
	[InlineData(150, true)]
	[InlineData(100, false)]
	public void BestScoreRibbonAndCoins(int score, bool newBest)
	{
		Round("Survival");
		PlayerPrefs.SetInt(SurvivalKey, 100);
		PlayerPrefs.SetInt("AlienAttackCoin", 5);
		PlayerPrefs.SetInt("AlienAttackSurvivalKills", 3);
		Lose(score, 25);
		Play.Wait(0.1f);

		Assert.Equal(newBest ? "150" : "100", R.best_txt.text);
		Assert.Equal(newBest ? 150 : 100, PlayerPrefs.GetInt(SurvivalKey));
		Assert.Equal(newBest ? 1f : 0f, R.record_ribbon.m_Alpha);
		Assert.Equal(newBest ? new[] { "Player:150" } : new string[0], Board("Survival_Egypt"));
		Assert.Equal("2", R.reward_txt.text);
		Assert.Equal(7, PlayerPrefs.GetInt("AlienAttackCoin"));
		Assert.Equal(28, PlayerPrefs.GetInt("AlienAttackSurvivalKills"));
	}

	/// <summary>
	/// A won stage pays its coins once and keeps its result on screen for 2 s, then shows the local
	/// ranks with the new row (no global button in stage mode); restart then reloads through Loading.
	/// </summary>
	[Fact]
	public void WonStageShowsLocalRanksAfterTwoSecondsAndRestartLoads()
	{
		Round("Stage");
		PlayerPrefs.SetInt(StageKey + "0", 80);
		GameManager.m_Instance.score = 90;
		GameManager.m_Instance.enemyKilled = 17;
		GameManager.m_Instance.GameWin();
		Assert.Equal("1", R.reward_txt.text);
		Assert.Equal(1, PlayerPrefs.GetInt("AlienAttackCoin"));
		Assert.True(R.results.activeSelf);
		Assert.False(R.leadboard.activeSelf);
		Assert.False(R.lose.activeSelf);
		Play.Wait(2.1f);
		Assert.False(R.results.activeSelf);
		Assert.True(R.leadboard.activeSelf);
		Assert.Equal(new[] { 90, 80, 0, 0, 0 }, LocalRanks(StageKey));
		Assert.True(R.ribbons[0].gameObject.activeSelf);
		Assert.False(R.global.activeSelf);

		Play.Shoot("RestartButton");
		Play.Wait(1);
		Assert.NotNull(GameObject.Find("Loading"));
	}

	[Fact]
	public void LostStageShowsNoRanksButKeepsTheBest()
	{
		Round("Stage");
		Lose(70, 12);
		Play.Wait(2.1f);
		Assert.True(R.results.activeSelf);
		Assert.False(R.leadboard.activeSelf);
		Assert.False(R.win.activeSelf);
		Assert.False(PlayerPrefs.HasKey(StageKey + "0"));
		Assert.Equal(70, PlayerPrefs.GetInt(StageKey));
		Assert.Equal("70", R.best_txt.text);
		Assert.Equal(1, PlayerPrefs.GetInt("AlienAttackCoin"));
	}

	// ---- online error paths and paging ----

	/// <summary>
	/// With the service down, the upload is sent again 3 s after each failure and the ranks say
	/// "Network Error"; once it is back, the retried upload lands.
	/// </summary>
	[Fact]
	public void UnreachableServiceRetriesTheUploadAndSaysNetworkError()
	{
		Round("Survival");
		Core.reachable = false;
		Lose(150, 0);
		Play.Wait(0.5f);
		Assert.Equal(0, Request.pendingCount);
		Play.Shoot("GlobalButton");
		Assert.Equal("Network Error", GlobalRankManager.m_Instance.loading.text);
		Assert.False(GlobalRankManager.m_Instance.yourRankPanel.activeSelf);

		Core.reachable = true;
		Play.Wait(3f);
		Assert.Equal(0, Request.pendingCount);
		Assert.Equal(new[] { "Player:150" }, Board("Survival_Egypt"));
	}

	/// <summary>
	/// Up does nothing on the first page; Down stops at ranks 96 to 100, the rest of the top 100;
	/// rows past the board's end read N/A.
	/// </summary>
	[Fact]
	public void PagingStaysWithinTheTopHundred()
	{
		Round("Survival");
		OthersOnBoard("Survival_Egypt", 96, 1000);
		Lose(10, 0);
		Play.Wait(0.5f);
		Play.Shoot("GlobalButton");
		Play.Key(KeyCode.UpArrow);
		Assert.Equal(1, R.page);
		Assert.Equal("1 P1 998", GlobalRows()[0]);
		for (int i = 0; i < 25; i++)
		{
			Play.Key(KeyCode.DownArrow);
		}
		Assert.Equal(new[] { "96 P96 808", "97 Player 10", "98 N/A N/A", "99 N/A N/A", "100 N/A N/A" }, GlobalRows());
		Assert.Equal("97", GlobalRankManager.m_Instance.yourRank.text);
	}
}
