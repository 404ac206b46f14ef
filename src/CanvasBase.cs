/*
 * Shared behaviour for menu canvases: going back to a parent canvas and reapplying localization to
 * the listed texts and images.
 */
using UnityEngine;
using UnityEngine.UI;
public class CanvasBase : MonoBehaviour
{	
	public csLocalizationText[] localizationText;
	public csLocalizationImage[] localizationImage;
	
	public int upperCanvas;
	public virtual void BackToUpperMenu(){
		// An upperCanvas of -1 marks a top-level canvas, and backing out of it asks to quit.
		if(upperCanvas != -1){
			MainMenuManager.m_Instance.ShowCanvas (upperCanvas);
		}else{
			OVRManager.PlatformUIConfirmQuit();
		}
	}
	
	public virtual void Refresh(){
		
		foreach(csLocalizationText text in localizationText){
            if (text != null && text.gameObject.activeInHierarchy)
            {
				text.Refresh();
			}
		}
		foreach(csLocalizationImage image in localizationImage){
            if (image != null && image.gameObject.activeInHierarchy)
            {
				image.Refresh();
			}
		}
	}
}
