/*
 * Drives the end-of-game results board. ShowGameRults, called directly or through GameWin, places
 * the board in front of the player and fills in score, kills and time. It also updates the stored
 * kill totals, best score and coin balance in PlayerPrefs, then hands over to the local top-five
 * table. That table is stored under the same per-mode, per-map key as the best score, with
 * suffixes 0 to 4, and appears at once in survival or after two seconds in stage mode.
 * ShowGlobalRank requests the global table, which ShowPage, NextPage, PrePage and the arrow keys
 * page five rows at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameReults : MonoBehaviour
{
	/// <summary>
	/// Only the first instance to wake is stored here. The GameUI button classes reach the board
	/// through this field.
	/// </summary>
	public static GameReults m_Instance;

	public Text score_txt;
	public Text kills_txt;
	public Text time_txt;
	public Text best_txt;
	
	public Text reward_txt;
	
	public Text[] names_txt;
	public Text[] scores_txt;
	public Text[] rankings_txt;
	
	public string userName;
	
	public GameObject local;
	public GameObject global;
	public GameObject localLabel;
	public GameObject globalLabel;

	public Image[] ribbons;
	
	public Image record_ribbon;
	
	public GameUIButton aimedItem;

	

    public GameObject leadboard;

    public GameObject results;
    public GameObject win;
    public GameObject lose;

	private int tempScore;

	private string modeString;
	private string mapString;
	/// <summary>
	/// Key built in ShowGameRults, such as AlienAttackbestLocalScore_Survival_Egypt. The bare key
	/// holds the best score, and key+0 to key+4 hold the local table.
	/// </summary>
	private string key;
	private int score;

	/// <summary>
	/// Local top five, highest first, where index 0 is rank one.
	/// </summary>
	private int[] bestLocalScore = new int[5];

    public GameObject back_btn;
    public GameObject restart_btn;
	/// <summary>
	/// Row where the latest score was inserted. The value 5 means it placed nowhere, so no ribbon
	/// is highlighted.
	/// </summary>
	private int tempRank = 5;
	
	public Transform localRank;
	public Transform globalRank;
	
	/// <summary>
	/// 1 while the local table is shown and 2 while the global one is; paging and the arrow keys
	/// only work in mode 2.
	/// </summary>
	public int rankMode = 1;
	public int page = 1;
	
	public GlobalRank[] globalRanks;
	
	void Awake(){
		if (m_Instance == null) {
			m_Instance = this;
		}
	}

	void ShowLoaclLeaderboard ()
	{
		
		local._SetActiveRecursively (false);
		global._SetActiveRecursively (true);
        if(GameManager.m_Instance.gameMode == GameManager.GameMode.stage){
        global._SetActiveRecursively (false);
        }
		localLabel._SetActiveRecursively (true);
		globalLabel._SetActiveRecursively (false);
		userName = "User";
		// Every row is labelled User because the stored table holds only scores.
		for (int i = 0; i < 5; i++) {
			names_txt [i].text = userName;
			scores_txt [i].text = bestLocalScore [i].ToString ();
		}
		if(tempRank < 5){ 
			foreach(Image ribbon in ribbons){
				ribbon._SetActiveRecursively(false);
			}
			ribbons [tempRank]._SetActiveRecursively (true);
			names_txt [tempRank].color = Color.white;
			rankings_txt [tempRank].color = Color.white;
        }

		
		
	}
	
	/// <summary>
	/// Inserts score at rank by shifting lower entries down one slot from the bottom up, which
	/// drops the old fifth score, then saves all five as map+0 to map+4. For example,
	/// [500,300,200,0,0] with a score of 300 at rank 2 becomes [500,300,300,200,0].
	/// </summary>
	void UpdateLoaclLeaderboard(int rank,string map){
		for (int i = 4; i > rank; i--) {
			bestLocalScore [i] = bestLocalScore [i - 1];
		}
		bestLocalScore [rank] = score;
		for (int i = 0; i < 5; i++) {
			PlayerPrefs.SetInt (map + i,bestLocalScore[i]);
		}
	}
	

	public void GetLoaclLeaderboard(){
		// Panels are switched by position: the unused one is moved to y -9999.
		localRank.localPosition = Vector3.zero;
		globalRank.localPosition = new Vector3(0,-9999,0);
		foreach(Image ribbon in ribbons){
			ribbon._SetActiveRecursively(false);
		}
		switch (GameManager.m_Instance.gameMode) {
		case GameManager.GameMode.survival:
            results._SetActiveRecursively(false);
				for (int i = 0; i < 5; i++) {
					// A missing slot reads as 0, so any positive score fills an empty table.
					if(PlayerPrefs.HasKey(key+i)){
						bestLocalScore[i] = PlayerPrefs.GetInt(key+i);
					}else{
						bestLocalScore[i] = 0;
					}
				}
				// The rank is the first slot the score strictly beats. A tie with a stored score
				// ranks below it, and a score that beats none leaves tempRank unchanged.
				if(score > bestLocalScore[0]){
					tempRank = 0;
					UpdateLoaclLeaderboard(0,key);
				}
				else
					if(score > bestLocalScore[1]){
					tempRank = 1;
					UpdateLoaclLeaderboard(1,key);
				}else
					if(score > bestLocalScore[2]){
					tempRank = 2;
					UpdateLoaclLeaderboard(2,key);
				}else
					if(score > bestLocalScore[3]){
					tempRank = 3;
					UpdateLoaclLeaderboard(3,key);
				}else
					if(score > bestLocalScore[4]){
					tempRank = 4;
					UpdateLoaclLeaderboard(4,key);
				}
				ShowLoaclLeaderboard ();
            break;
            case GameManager.GameMode.stage:
            // Invoke looks the method up by name, so renaming ShowStageLocalRank means updating
            // this string.
            Invoke("ShowStageLocalRank",2F);
            break;
        }
    }
	/// <summary>
	/// Runs the same load, insert and show steps as the survival branch, after activating the
	/// leaderboard and hiding the results.
	/// </summary>
	void ShowStageLocalRank(){
    leadboard._SetActiveRecursively(true);
    results._SetActiveRecursively(false);
             localLabel._SetActiveRecursively (false);
                globalLabel._SetActiveRecursively (true);
					for (int i = 0; i < 5; i++) {
					if(PlayerPrefs.HasKey(key+i)){
						bestLocalScore[i] = PlayerPrefs.GetInt(key+i);
					}else{
						bestLocalScore[i] = 0;
					}
				}
				if(score > bestLocalScore[0]){
				tempRank = 0;
				UpdateLoaclLeaderboard(0,key);
				}
				else
				if(score > bestLocalScore[1]){
				tempRank = 1;
				UpdateLoaclLeaderboard(1,key);
				}else
				if(score > bestLocalScore[2]){
				tempRank = 2;
				UpdateLoaclLeaderboard(2,key);
				}else
				if(score > bestLocalScore[3]){
				tempRank = 3;
				UpdateLoaclLeaderboard(3,key);
				}else
				if(score > bestLocalScore[4]){
				tempRank = 4;
				UpdateLoaclLeaderboard(4,key);
				}
				ShowLoaclLeaderboard ();
    }
    /// <summary>
    /// Entry point for a win. ShowGameRults writes the score fields set here again.
    /// </summary>
    public void GameWin(){
    lose._SetActiveRecursively(false);
        score = GameManager.m_Instance.score;
        score_txt.text = score.ToString();
        kills_txt.text = GameManager.m_Instance.enemyKilled.ToString();
        time_txt.text = GameManager.m_Instance.time.ToString("0.00");
        switch (GameManager.m_Instance.gameMode)
        {
                case GameManager.GameMode.survival:
                break;
                case GameManager.GameMode.stage:
                lose._SetActiveRecursively(false);
                break;
                
        }
        ShowGameRults(true);
    }

    void ShowBtns(){
    	back_btn._SetActiveRecursively(true);
            restart_btn._SetActiveRecursively(true);
    }
    public void ShowGameRults(bool win)
    {
        Player.m_Instance.UICanvas._SetActiveRecursively(true);
        // Parenting to GameUIPosition with a reset local transform copies that anchor's world
        // position. Unparenting then leaves the board there rather than following the player.
        transform.SetParent(Player.m_Instance.GameUIPosition);
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;
        transform.localRotation = new Quaternion(0,0,0,0);
        transform.SetParent (null);
        transform.eulerAngles = new Vector3 (transform.eulerAngles.x, 0, transform.eulerAngles.z);
		transform.LookAt (Player.m_Instance.transform);
		
		if(GameManager.m_Instance.gameMode == GameManager.GameMode.stage){
		modeString = "Stage_";
		}
		if(GameManager.m_Instance.gameMode == GameManager.GameMode.survival){
		modeString = "Survival_";
		}
		
		if(GameManager.m_Instance.mapType == MapType.egypt){
		mapString = "Egypt";
		}
		if(GameManager.m_Instance.mapType == MapType.hawaii){
		mapString = "Hawaii";
		}
		if(GameManager.m_Instance.mapType == MapType.mexico){
		mapString = "Mexico";
		}
		key = "AlienAttackbestLocalScore_"+modeString+mapString;
		
		score = GameManager.m_Instance.score;
		
		back_btn._SetActiveRecursively(false);
        restart_btn._SetActiveRecursively(false);
		// The buttons stay hidden for 0.5 seconds of scaled time before ShowBtns brings them back.
		Invoke("ShowBtns",0.5f);
        record_ribbon.canvasRenderer.SetAlpha(0);
        switch (GameManager.m_Instance.gameMode)
        {
            case GameManager.GameMode.survival:
                score_txt.text = score.ToString();
                kills_txt.text = GameManager.m_Instance.enemyKilled.ToString();
				int survivalKills;
				// Survival kills accumulate across games under one PlayerPrefs key.
				if(PlayerPrefs.HasKey("AlienAttackSurvivalKills")){
				survivalKills = PlayerPrefs.GetInt("AlienAttackSurvivalKills");
				}else{
				survivalKills =0;
				}
				survivalKills += GameManager.m_Instance.enemyKilled;
				PlayerPrefs.SetInt("AlienAttackSurvivalKills",survivalKills);
                time_txt.text = GameManager.m_Instance.time.ToString("0.00");
				if(PlayerPrefs.HasKey(key)){
				GameManager.m_Instance.bestScore = PlayerPrefs.GetInt(key);
				}
				// Only a strictly higher score is a record. It shows the ribbon, is saved locally
				// and is uploaded under mode+map, such as Survival_Egypt.
				if(score>GameManager.m_Instance.bestScore){
				record_ribbon.canvasRenderer.SetAlpha(1);
				GameManager.m_Instance.bestScore = score;
				PlayerPrefs.SetInt(key,GameManager.m_Instance.bestScore);
				OculusPlatformSDK.m_Instance.UploadLeaderboardEntry(modeString+mapString, score.ToString());
				}
				best_txt.text = GameManager.m_Instance.bestScore.ToString();
				
				//// update AlienAttackCoin
				int all = PlayerPrefs.GetInt("AlienAttackCoin");
				// Integer division gives one coin per ten kills, so 27 kills pay 2.
				int reward = GameManager.m_Instance.enemyKilled/10;
				reward_txt.text = reward.ToString();
				PlayerPrefs.SetInt("AlienAttackCoin",all+reward);
				GAUtils.m_Instance.SurvivalResult(mapString,TipBoardManager.m_Instance.wave,score);
            break;
            case GameManager.GameMode.stage:
                score_txt.text = score.ToString();
                kills_txt.text = GameManager.m_Instance.enemyKilled.ToString();
				int stageKills;
				if(PlayerPrefs.HasKey("AlienAttackStageKills")){
				stageKills = PlayerPrefs.GetInt("AlienAttackStageKills");
				}else{
				stageKills =0;
				}
				stageKills += GameManager.m_Instance.enemyKilled;
				PlayerPrefs.SetInt("AlienAttackStageKills",stageKills);
                time_txt.text = GameManager.m_Instance.time.ToString("0.00");
				if(PlayerPrefs.HasKey(key)){
				GameManager.m_Instance.bestScore = PlayerPrefs.GetInt(key);
				}
				if(score>GameManager.m_Instance.bestScore){
				record_ribbon.canvasRenderer.SetAlpha(1);
				GameManager.m_Instance.bestScore = score;
				PlayerPrefs.SetInt(key,GameManager.m_Instance.bestScore);
				OculusPlatformSDK.m_Instance.UploadLeaderboardEntry(modeString+mapString, score.ToString());
				}
				best_txt.text = GameManager.m_Instance.bestScore.ToString();
				
				//// update AlienAttackCoin
				all = PlayerPrefs.GetInt("AlienAttackCoin");
				reward = GameManager.m_Instance.enemyKilled/10;
				reward_txt.text = reward.ToString();
				PlayerPrefs.SetInt("AlienAttackCoin",all+reward);
				
				leadboard._SetActiveRecursively(false);
				GAUtils.m_Instance.StageResult(mapString,win,score);
				break;
        }
        
        // A lost stage game stops here, so its score never enters the local table; wins and every
        // survival game continue.
        if(!win && GameManager.m_Instance.gameMode == GameManager.GameMode.stage){
		return;
		}
		GetLoaclLeaderboard();
    }
    
    

    public void MainMenu()
    {
        // Invoke counts scaled time, so with timeScale left at 0 the one-second load would never
        // fire.
        Time.timeScale = 1;
        Player.m_Instance.ScreenOut();
        Invoke("Load", 1f);
    }

    void Load()
    {
        Application.LoadLevel("MainMenu");
    }
    
    
    
    /// <summary>
    /// Switches to the global view and requests entries for the current mode+map through
    /// GlobalRankManager.
    /// </summary>
    public void ShowGlobalRank(){
    rankMode = 2;
    page = 1;
    local._SetActiveRecursively(true);
    	global._SetActiveRecursively (false);
		localLabel._SetActiveRecursively (false);
		globalLabel._SetActiveRecursively (true);
		localRank.localPosition = new Vector3(0,-9999,0);
	globalRank.localPosition = Vector3.zero;
    GlobalRankManager.m_Instance.GetLeadBoard(modeString+mapString);
    }
    
    public void ShowLocalRank(){
    rankMode = 1;
    local._SetActiveRecursively(false);
    	global._SetActiveRecursively (true);
		localLabel._SetActiveRecursively (true);
		globalLabel._SetActiveRecursively (false);
		localRank.localPosition = Vector3.zero;
	globalRank.localPosition = new Vector3(0,-9999,0);
    }
    
    public void ShowPage(){
    	foreach(GlobalRank rank in globalRanks){
    		// Shows five entries per page and only ranks up to 100. The names and scores arrays are
    		// read at rank minus 1.
    		if(rank.id + 5*(page-1)  < 101){
    	 		// For example, on page 3 the row with id 2 shows rank 12 and reads index 11.
    	 		rank.rank.text = (rank.id + 5*(page-1)).ToString();
		 		rank.name.text = OculusPlatformSDK.m_Instance.names[rank.id + 5*(page-1)-1];
		 		rank.score.text = OculusPlatformSDK.m_Instance.scores[rank.id + 5*(page-1)-1];
		 	}else{
		 		rank.Clear();
		 	}
		 	
    	}
    	
    }
    public void NextPage(){
    	// Twenty pages of five rows cover ranks 1 to 100.
    	if(rankMode == 2 && page < 20){
    	page +=1;
    	ShowPage();
    	}
    }
    
    public void PrePage(){
    	if(rankMode == 2 && page > 1){
    	page -=1;
    	ShowPage();
    	}
    }
    
    /// <summary>
    /// Down arrow pages forward and Up arrow pages back, only in global mode.
    /// </summary>
    void Update(){
    	if(rankMode == 2){
    		if(Input.GetKeyDown(KeyCode.DownArrow)){
			NextPage();
			}
			if(Input.GetKeyDown(KeyCode.UpArrow)){
			PrePage();
			}
    	}
    }
    
}
