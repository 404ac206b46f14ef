using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;

public struct LocalData
{
	
	public LocalData (string mname, string mdes)
	{
		name = mname;
		des = mdes;
	}
	public string name;
	public string des;
	
}

/// <summary>
/// A single language manager lives across scenes; the saved preference defaults to Simplified
/// Chinese on first run.
/// </summary>
public class csLocalizationManager : MonoBehaviour
{
	
	static public GameObject		thisG;			// Static reference to the gameobject we are assigned to, so we can detect duplicates
	public bool m_AllowUserSetLanguage = false;
	
	//	The initial language to use
	public SystemLanguage			m_CurrentLanguage;	
	public  Dictionary<string,LocalData>	m_CurrentTextDataBase=new Dictionary<string, LocalData>();
	public static csLocalizationManager instance = null;
	
	protected TextAsset m_asset;	
	void Awake ()
	{
        if (instance == null)
        {
            instance = this;
        }
        //		 Save the language setting so it becomes available for other adjustments
        if (PlayerPrefs.HasKey ("AlienAttackLanguage")) {
			string lang = PlayerPrefs.GetString ("AlienAttackLanguage");
			// Values other than "chinese" or "english" leave the Inspector language unchanged.
			if (lang == "chinese") {
				m_CurrentLanguage = SystemLanguage.ChineseSimplified;
			} 
			if (lang == "english") {
				m_CurrentLanguage = SystemLanguage.English;
			}
		} else {
			m_CurrentLanguage = SystemLanguage.ChineseSimplified;			
			PlayerPrefs.SetString ("AlienAttackLanguage", "chinese");
		}
		
		// If we are not the first, destroy us. Only the first one wins! 


		if (thisG == null) {
			thisG = gameObject;
			DontDestroyOnLoad (gameObject);
		} else {
			
			Destroy (gameObject);
		}
		
		// The language's enum name is the resource file name, for example Texts/English.
		m_CurrentTextDataBase = GetAllLocalDataByName (m_CurrentLanguage.ToString ());
		
	}
	
	// Get all local data from asset
	public Dictionary<string, LocalData> GetAllLocalDataByName (string assetName)
	{
		Dictionary<string, LocalData>	returnData = new Dictionary<string, LocalData> ();
		
		// Create data structure and start parsing the file
		string n = "Texts/" + assetName;
		string Ln = string.Empty;
				
		// A cached asset is reused while its name matches the one requested.
		if (m_asset == null || !m_asset.name.Equals (assetName)) {
			m_asset = Resources.Load (n) as TextAsset;
		}

		if (m_asset == null) {
			Debug.Log ("Can't find asset" + assetName);
			return returnData;
		}

				
		StringReader reader = new StringReader (m_asset.text);
				
		while ((Ln = reader.ReadLine ()) != null) {
			// Only lines containing the character '0' are parsed as "key;text"; a duplicate key
			// throws, and a line without ';' throws at results[1].
			if(Ln.Contains ("0")){
			string[] results = Ln.Split (';');
			string key = results [0];
		
			LocalData data = new LocalData (results [1], string.Empty);
			
			returnData.Add (key, data);
			}
		}
		
	
		
		reader.Dispose ();
			
			
		
		return returnData;
	}
	
	/// <summary>
	/// Missing ids give an empty string, so the label goes blank instead of failing.
	/// </summary>
	public string GetTextNameById (string id)
	{
        if (m_CurrentTextDataBase.ContainsKey(id))
        {
			return m_CurrentTextDataBase [id].name;
		} else {
			Debug.Log ("no key"+id);
			return string.Empty;
		}
		
			
	}
	
}
