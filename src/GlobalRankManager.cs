using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Global rank manager.
/// 用来进行联网得分统计，只对联网有效
/// </summary>
public class GlobalRankManager : MonoBehaviour {
	
	public static GlobalRankManager m_Instance;
    public Text loading;

	//your rank panel
	public GameObject yourRankPanel;
	public Text yourRank;
	public Text yourScore;
	
	void Awake(){
		if (m_Instance == null) {
			m_Instance = this;
		}
	}

    //update player's best score to network server
	public void UpdateBestScore(string key,int score){
		OculusPlatformSDK.m_Instance.UploadLeaderboardEntry (key,score.ToString ());
	}
	
    //call this method to get leading board 调用这个方法来获取排行榜
	public void GetLeadBoard(string key){
		OculusPlatformSDK.m_Instance.LoadGlobalDataFromServer (key);
	}
}
