/*
 * Base for in-game UI buttons: subclasses override Activate, while Select and Unselect scale
 * between 1.2 and 1 and flip a child named deactive.
 */
using UnityEngine;

public class GameUIButton : MonoBehaviour {
	
	public virtual void Activate(){
	}
	
	public void Select(){
		transform.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
		if(transform.FindChild("deactive") != null){
			transform.FindChild("deactive").gameObject._SetActiveRecursively(false);
		}
		
	}
	
	public void Unselect(){
		transform.localScale = new Vector3 (1f, 1f, 1f);
		if(transform.FindChild("deactive") != null){
			transform.FindChild("deactive").gameObject._SetActiveRecursively(true);
		}

	}
}
