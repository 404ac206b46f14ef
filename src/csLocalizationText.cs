/*
 * Fills its Text with the current language's string for m_LocalID on Awake and on each Refresh; an
 * unknown id gives an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

public class csLocalizationText : MonoBehaviour
{

	Text m_Text;
	public string m_LocalID = string.Empty;
	
	void Awake ()
	{
 
			
			if (m_Text == null) {
				m_Text = GetComponent<Text> ();
			}
            
        Refresh ();
			
		
	}
	
    public void Refresh ()
	{
        if (csLocalizationManager.instance !=null)
        {
			m_Text.text = csLocalizationManager.instance.GetTextNameById (m_LocalID);
		}
	}
	
}
