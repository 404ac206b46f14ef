/*
 * A grenade held in the hand. Holding the mouse button charges timer up to 2 s, then back down to
 * 0, again and again, and the power image shows it. Releasing throws a pooled grenade with that
 * charge and goes back to the previous weapon.
 */
using UnityEngine;
using UnityEngine.UI;

public class Grenade : Prop {

	public Image power;
	public Transform grenadeT;
	/// <summary>
	/// 1 means the charge is rising and 2 means it is falling.
	/// </summary>
	private int index = 1;

	// Use this for initialization
	public override void OnEnable () {
		index = 1;
		power.fillAmount = 0f;
		timer = 0f;
		base.OnEnable ();
	}
	
	public override void PropOut () {
		index = 1;
		power.fillAmount = 0f;
		timer = 0f;
		base.PropOut ();
	}

	void Throw(){
		GameObject grenade = xmCacheManager.m_Instance.Get(CacheType.grenade);
		if (grenade != null) {
			grenade.transform.position = grenadeT.position;
			grenade.transform.rotation = grenadeT.rotation;
			grenade._SetActiveRecursively(true);
			grenade.GetComponent<Bullet>().Launch();
			grenade.GetComponent<GrenadeBullet>().Throw(timer);
		}
	}

	void Update () {
		if(inHand){
			if(Input.GetMouseButtonDown(0)){
				m_audioCtrl.PlaySoundWithVol("pullGrenade_"+Random.Range(1,4),2*volume);
			}
			if(Input.GetMouseButtonUp(0)){
				Throw();
				PropOut();
				Player.m_Instance.SwitchWeapon(Player.m_Instance.preWeapon);
			}
			if(Input.GetMouseButton(0)){
				if(index == 1){
					timer += Time.deltaTime;
					// Fill is the charge divided by 2. For example, 1 s of hold gives 0.5, and a
					// full 2 s gives 1.
					power.fillAmount = timer/2f;
					if(timer > 2){
						index = 2;
					}
				}else{
					timer -= Time.deltaTime;
					power.fillAmount = timer/2f;
					if(timer < 0){
						index = 1;
					}
				}
			}
		}
	}
}
