/*
 * When enabled, shows the integer saved in PlayerPrefs under key, and leaves the text as it was if
 * the key is absent.
 */
using UnityEngine;

public class RecordKey : MonoBehaviour {

    public string key; 
	void OnEnable () {
        
        if(PlayerPrefs.HasKey(key))
        {
            gameObject.GetComponent<UnityEngine.UI.Text>().text = PlayerPrefs.GetInt(key).ToString();
        }
	}
}
