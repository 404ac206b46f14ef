using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows kill progress toward unlocking a level and hides itself once the requirement is passed.
/// </summary>
public class UnlockLevel : MonoBehaviour {

    public string key;
    public int value;
    public Text kills;

	void OnEnable () {
	    int killCount;
        if (PlayerPrefs.HasKey(key))
        {
            killCount = PlayerPrefs.GetInt(key);
            // For example, with value 49 the lock hides at 50 kills and shows "killCount/50" until then.
            if (killCount > value)
            {
                this.gameObject._SetActiveRecursively(false);
            }

            kills.text = killCount.ToString()+"/"+(value+1).ToString();
        }
        else
        {
            killCount = 0;
            kills.text = "0/" + (value + 1).ToString();
        }
	}
}
