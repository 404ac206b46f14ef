/*
 * Holds the state of one match: score, kills, elapsed time, kill combos, and the pause and
 * end-of-game flags, plus a static volume level that other code reads. BonusScore turns kill
 * timing into bonus points and drives the combo label on the player. AddScore pushes the running
 * total to the tip board. Pause, Resume, GameLose and GameWin change the game root, the current
 * mode's enemy root, the time scale and the result panels together.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameManager : MonoBehaviour
{

    public static GameManager m_Instance;

    public MapType mapType;

    public GameMode gameMode;

    public bool isGameEnd = false;

    public int score;

    public int enemyKilled;
    public int bestScore;

    public float time;

    GameObject endPanel;

    public bool canShoot = true;

    public int enemyNum;

    /// <summary>
    /// Both arrays are indexed by the current combo, so each needs at least six entries; entry 0 is
    /// so large that the first kill always starts a combo.
    /// </summary>
    public float[] comboGap = new float[] { 9999, 3.5f, 2.5f, 2f, 1.5f, 1f };
    public int[] bonus = new int[] { 0, 2, 4, 7, 10, 15 };
    public int combo;
    public float lastKillTime;

    public bool isPaused;

    Transform player, comboRoot;

    public static float AudioVolume = 1f;

    public int BonusScore(float killTime, Vector3 killPosition)
    {
        // Worked case from combo 0: kills at 10, 12 and 16 s first give combo 1 with bonus 0. Next
        // comes combo 2 with bonus 2, since the gap of 2 is under 3.5. The third kill resets the
        // combo, because its gap of 4 is not under comboGap[2] of 2.5.
        if (killTime - lastKillTime < (combo < 5 ? comboGap[combo] : comboGap[5]))
        {
            lastKillTime = killTime;
            combo++;
            if (combo > 1)
            {
                if (player == null)
                {
                    player = Player.m_Instance.transform;
                }
                if (comboRoot == null)
                {
                    comboRoot = Player.m_Instance.comboRoot;
                }
                comboRoot.position = killPosition + new Vector3(0, 2, 0);
                var distance = Vector3.Distance(player.position, comboRoot.position);
                // Scaled by half the distance so the label keeps a steady apparent size; at 10
                // units away the scale is 5.
                comboRoot.localScale = new Vector3(distance / 2, distance / 2, distance / 2);
                comboRoot.LookAt(player);
                Player.m_Instance.comboText.text = combo.ToString();
                Player.m_Instance.comboAnimator.PlayInFixedTime("combo");
            }
            // From a combo of six on, the bonus stays at bonus[5].
            return (combo < 6 ? bonus[combo - 1] : bonus[5]);
        }
        else
        {
            lastKillTime = killTime;
            combo = 1;
            return 0;
        }

    }

    void Awake()
    {
        // Only the first instance becomes the shared one; later copies do not replace it.
        if (m_Instance == null)
        {
            m_Instance = this;
        }
    }

    void Start()
    {
		isGameEnd = false;
		time = 0;
		score = 0;
		enemyKilled = 0;
		if (gameMode != GameMode.none && GameReults.m_Instance != null)
		{
			// endPanel is only set here, and only outside GameMode.none when a results object
			// exists; GameLose and GameWin use it.
			endPanel = GameReults.m_Instance.gameObject;
            endPanel._SetActiveRecursively(false);
        }
    }

    public void AddScore(int score)
    {
        this.score += score;
        TipBoardManager.m_Instance.score_text.text = this.score.ToString();
    }

    void Update()
    {
        if (!isPaused)
        {
            time += Time.deltaTime;
        }
    }

    public void Pause()
    {
        // Ignored when already paused, outside a match, or after the match has ended.
        if (isPaused || gameMode == GameMode.none || isGameEnd) return;
        GameRoot.m_Instance.gameObject._SetActiveRecursively(false);
        isPaused = true;
        Player.m_Instance.SwitchUIWeapon();
        Time.timeScale = 0;
        if (gameMode == GameMode.stage)
        {
            // The enemy root is moved far down rather than deactivated; Resume puts it back at its
            // local origin.
            SpawnSystem.m_Instance.enemyRoot.transform.localPosition = new Vector3(0, -999, 0);
        }
        if (gameMode == GameMode.survival)
        {
            SurvivalSpwan.m_Instance.enemyRoot.transform.localPosition = new Vector3(0, -999, 0);
        }
        PauseManager.m_Instance.ShowPanel();
       
    }

    public void Resume()
    {
        if (isPaused == false)
            return;
        GameRoot.m_Instance.gameObject._SetActiveRecursively(true);

        isPaused = false;

        Time.timeScale = 1;
        if (gameMode == GameMode.stage)
        {
            SpawnSystem.m_Instance.enemyRoot.transform.localPosition = Vector3.zero;
        }
        else
        {
            // Any mode other than stage resets the survival enemy root here.
            SurvivalSpwan.m_Instance.enemyRoot.transform.localPosition = Vector3.zero;
        }
        PauseManager.m_Instance.HidePanel();
        Player.m_Instance.UIWeaponOut();

    }

    public enum GameMode
    {
        none,
        stage,
        survival,
        Tutorial
    }
    public void GameLose()
    {
        GameRoot.m_Instance.gameObject._SetActiveRecursively(false);
        TipBoardManager.m_Instance.gameObject._SetActiveRecursively(false);
        if (gameMode == GameMode.stage)
        {
            SpawnSystem.m_Instance.enemyRoot.gameObject._SetActiveRecursively(false);
        }
        if (gameMode == GameMode.survival)
        {
            SurvivalSpwan.m_Instance.enemyRoot.gameObject._SetActiveRecursively(false);
        }
        isGameEnd = true;
        endPanel._SetActiveRecursively(true);        
        GameReults.m_Instance.ShowGameRults(false);
        xmAudioCtrl.m_Instance.PlaySoundWithVol("failure",0.5f);
        Player.m_Instance.SwitchUIWeapon();
        GameReults.m_Instance.win._SetActiveRecursively(false);
    }
    public void GameWin()
    {
        GameRoot.m_Instance.gameObject._SetActiveRecursively(false);
        TipBoardManager.m_Instance.gameObject._SetActiveRecursively(false);
        isGameEnd = true;
        endPanel._SetActiveRecursively(true);
        GameReults.m_Instance.GameWin();
        xmAudioCtrl.m_Instance.PlaySoundWithVol("success", 0.5f);
        Player.m_Instance.SwitchUIWeapon();
    }
}
