/*
 * A UI slot that finds its optional active, exit and text children when it is enabled, and starts
 * unselected. Select shows the active image and turns the text black, or the exit image if there
 * is no text. Unselect turns it back to white.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSlot : MonoBehaviour {

	private Image active;
	private Image exit;
	private Text text;
	public int weapon;

	void OnEnable(){
		if(transform.FindChild("active") != null){
			active = transform.FindChild("active").GetComponent<Image>();
		}
		if(transform.FindChild("exit") != null){
			exit = transform.FindChild("exit").GetComponent<Image>();
		}
		if(transform.FindChild("text") != null){
			text = transform.FindChild("text").GetComponent<Text>();
		}
		Unselect();
	}

	public void Select(){
		active.gameObject._SetActiveRecursively(true);
		if(text != null){
			text.color = Color.black;
		}else{
			exit.color = Color.black;
		}
	}

	public void Unselect(){
		active.gameObject._SetActiveRecursively(false);
		if(text != null){
			text.color = Color.white;
		}else{
			exit.color = Color.white;
		}
	}

}
