/*
 * Shows its Image only when its language matches the current one, using alpha 1 or 0. With no
 * localization manager, the alpha is left as is.
 */
using UnityEngine;
using UnityEngine.UI;
public class csLocalizationImage : MonoBehaviour
{
	
	Image m_Image;
	public SystemLanguage language;
	void Awake ()
	{
		
			
		if (m_Image == null) {
			m_Image = GetComponent<Image> ();
		}
            
		Refresh ();
			
			
	}
	
    public void Refresh ()
	{
		if(csLocalizationManager.instance!=null){
			if(language != csLocalizationManager.instance.m_CurrentLanguage){
				m_Image.canvasRenderer.SetAlpha(0);
			}else{
				m_Image.canvasRenderer.SetAlpha(1);
			}
		}
	}
	
}
