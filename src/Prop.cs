/*
 * The base for hand-held props. OnEnable stores the current local position as the in-hand spot.
 * PropIn moves the prop back there and makes it current. PropOut hides it at world height -99 and
 * mutes it.
 */
using UnityEngine;

public class Prop : MonoBehaviour {

	protected int volume;
	//Transform
	private Vector3 inPosition;
	private Vector3 outPosition = new Vector3(0,-99,0);
	
	//Audio & Effect player
	public xmAudioCtrl m_audioCtrl;



	protected float timer = 0f;

	protected bool inHand;

	public virtual void OnEnable () {
		inPosition = transform.localPosition;
	}
	
	public virtual void PropIn () {
		Player.m_Instance.currentProp = this;
		inHand = true;
		volume = 1;
		transform.localPosition = inPosition;
	}
	public virtual void PropOut () {
		inHand = false;
		volume = 0;
		transform.position = outPosition;
	}

}
