/*
 * Sets up an automatic rifle on Weapon with a 0.2 gap; its stats are set before base.OnEnable and
 * range after it. Shoot and Reload do nothing during a reload and otherwise add sounds to the base
 * behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Rifle_M4 : Weapon {

	Ray ray;
	RaycastHit hit;
	
	
	public override void OnEnable()
	{
		canAutoAttack = true;
		damage = 35;
		gap = 0.2f;
		
		headDamage = 100;
		ammo = 30;
		reloadTime = 2.5f;
		base.OnEnable();
		
		range = 80;
	}
	
	
	public override void Shoot ()
	{
		if(isReloading || !canShoot)
		{
			return;
		}
		base.Shoot();;

		m_audioCtrl.PlaySoundWithVol("m4Shoot_"+UnityEngine.Random.Range(1,4), 0.5f * volume);
	}
	
	public override void Reload ()
	{
		
		if(isReloading)
		{
			return;
		}
		
		m_audioCtrl.PlaySoundWithVol("m4Reload", 2 * volume);
		
		base.Reload ();
	}

	public override void RefillClip ()
	{
		base.RefillClip ();
	}
}
