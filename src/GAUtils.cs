using UnityEngine;

/// <summary>
/// Analytics hook. No analytics service exists here, so each event is written to the log with its
/// values.
/// </summary>
public class GAUtils : MonoBehaviour {

	public static GAUtils m_Instance;

	void Awake () {
		if (m_Instance == null) {
			m_Instance = this;
		}
	}

	public void StartLevelTimes (string level) {
		Debug.Log("GA StartLevel: " + level);
	}

	public void UnLockWeapon (int id) {
		Debug.Log("GA UnlockWeapon: " + id);
	}

	public void SurvivalResult (string map, int wave, int score) {
		Debug.Log("GA SurvivalResult: " + map + " wave " + wave + " score " + score);
	}

	public void StageResult (string map, bool win, int score) {
		Debug.Log("GA StageResult: " + map + " " + (win ? "win" : "lose") + " score " + score);
	}
}
