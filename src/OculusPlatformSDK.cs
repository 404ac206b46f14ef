/*
 * Wraps the Oculus Platform leaderboard calls. It initialises the platform, keeps one object alive
 * across scene loads, and polls request callbacks every frame so that the OnComplete handlers run.
 * Uploads remember the last leaderboard name and score so that a failed write can be sent again.
 * Loading a leaderboard makes two independent requests: one for the top 100 entries, which fills
 * the names and scores arrays and shows a results page, and one centred on the viewer, which fills
 * the player's own rank panel.
 */
using UnityEngine;
using Oculus;
using Oculus.Platform;
using Oculus.Platform.Models;

public class OculusPlatformSDK : MonoBehaviour {

    /// <summary>
    /// Object kept across scene loads; the first instance's Start sets it, and any later instance
    /// destroys its own object.
    /// </summary>
    public static GameObject thisG;

	//存储单例
    public static OculusPlatformSDK m_Instance;

    //存储当前请求的获取排行榜文件
    private LeaderboardEntryList m_TempLeaderboardEntryList;

    private string templeadboardname = string.Empty;
    private string tempscore = string.Empty;

    /// <summary>
    /// The 100 slots match the top-100 request; slots with no entry are filled with "N/A".
    /// </summary>
    public string[] names = new string[100];
    public string[] scores = new string[100];

    void Awake()
    {
        //单例初始化
        if (m_Instance == null)
        {
            // Only the first instance claims the singleton, which matches Start keeping the first
            // object and destroying later ones.
            m_Instance = this;
        }
        //初始化OculusSDK平台
        Core.Initialize("YOUR_OCULUS_APP_ID");
    }

    void Start()
    {
        //SDK对象永不销毁
        if (thisG == null)
        {
            thisG = this.gameObject;
            GameObject.DontDestroyOnLoad(thisG);
        }
        else
        {
            GameObject.Destroy(this.gameObject);
        }
    }

    //轮询获取SDK回调函数
    void Update()
    {
        // Platform responses are delivered only through this poll; without it none of the
        // OnComplete callbacks below would run.
        Request.RunCallbacks();
    }

    public void UploadLeaderboardEntry(string leaderboardName, string value)
    {
        // The name and score are stored before the request so that the retry path can send the
        // same entry again.
        templeadboardname = leaderboardName;
        tempscore = value;

        byte[] metaData = { (byte)'N', (byte)'o', (byte)'v', (byte)'a', (byte)'p', (byte)'l', (byte)'a', (byte)'y' };
        
        // The score string is parsed with Convert.ToInt32 before any request is made, so a null
        // string becomes 0, non-numeric text throws FormatException, and a value outside the int
        // range throws OverflowException.
        Leaderboards.WriteEntry(leaderboardName, System.Convert.ToInt32(value), metaData, false).OnComplete((Message<bool> message) =>
        {
            UploadLeaderboardEntryCallback(message);
        });
    }

    public void LoadGlobalDataFromServer(string leaderboardName)
    {
        // The own-rank panel is hidden and a loading label is shown until the callbacks below
        // replace them; the two requests can complete in either order.
        GlobalRankManager.m_Instance.yourRankPanel._SetActiveRecursively(false);
        GlobalRankManager.m_Instance.loading.text = "Loading...";
        Leaderboards.GetEntries(leaderboardName, 100, LeaderboardFilterType.None, LeaderboardStartAt.Top).OnComplete((Message<LeaderboardEntryList> messgae) =>
        {
            GlobalLeaderboardGetCallback(messgae);
        });

        Leaderboards.GetEntries(leaderboardName, 1, LeaderboardFilterType.None, LeaderboardStartAt.CenteredOnViewerOrTop).OnComplete((Message<LeaderboardEntryList> messgae) =>
        {
            MineLeaderboardGetCallback(messgae);
        });
    }

    private void GlobalLeaderboardGetCallback(Message<LeaderboardEntryList> message)
    {
        if (!message.IsError)
        {
            GlobalRankManager.m_Instance.loading.text = string.Empty;
            // A successful but empty result clears the loading text and leaves the arrays and the
            // page as they were.
            if (message.Data.Count > 0)
            {
                m_TempLeaderboardEntryList = message.Data;
                // For example, 37 entries fill slots 0 to 36 with user IDs and scores and set
                // slots 37 to 99 to "N/A".
                for (int i = 0; i < 100; i++)
                {
                    if (i < message.Data.Count)
                    {
                        names[i] = message.Data[i].User.OculusID;
                        scores[i] = message.Data[i].Score.ToString();
                    }
                    else
                    {
                        names[i] = "N/A";
                        scores[i] = "N/A";
                    }
                }
                GameReults.m_Instance.ShowPage();
            }
        }
        else
        {
            GlobalRankManager.m_Instance.loading.text = "Network Error";
        }
    }
    private void MineLeaderboardGetCallback(Message<LeaderboardEntryList> message)
    {
        // The && only reads Data after IsError is false; an error or an empty result hides the
        // panel.
        if (!message.IsError && message.Data.Count > 0)
        {
            GlobalRankManager.m_Instance.yourRankPanel._SetActiveRecursively(true);
            GlobalRankManager.m_Instance.yourRank.text = message.Data[0].Rank.ToString();
            GlobalRankManager.m_Instance.yourScore.text = message.Data[0].Score.ToString();
        }
        else
        {
            GlobalRankManager.m_Instance.yourRankPanel._SetActiveRecursively(false);
        }
    }

    private void UploadLeaderboardEntryCallback(Message message)
    {
        if(message.IsError)
        {
            // On error the same entry is written again 3 seconds later, until a write succeeds.
            Invoke("ResendLeaderboardEntry", 3f);
        }
        else
        {
            // The stored entry is cleared only after a successful write, so after a failure it
            // stays available for ResendLeaderboardEntry.
            templeadboardname = string.Empty;
            tempscore = string.Empty;
        }
    }

    private void ResendLeaderboardEntry()
    {
        // Sends the stored values, so an upload made before the retry fires replaces what is
        // resent.
        UploadLeaderboardEntry(templeadboardname, tempscore);
    }
}
