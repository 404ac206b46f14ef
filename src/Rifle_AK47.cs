/*
 * Sets up an automatic rifle on Weapon: OnEnable assigns stats, calls base.OnEnable, then sets
 * range to 70. Shoot adds one of three akShoot clips after the base shot, and Reload adds a reload
 * sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Rifle_AK47 : Weapon {

	Ray ray;
	RaycastHit hit;
	
	
	public override void OnEnable()
	{
		canAutoAttack = true;
		damage = 40;
		headDamage = 100;
		ammo = 30;
		reloadTime = 2;
		base.OnEnable();
		
		range = 70;
	}
	
	
	public override void Shoot ()
	{
		if(isReloading || !canShoot)
		{
			return;
		}
		base.Shoot();;

		m_audioCtrl.PlaySoundWithVol("akShoot_"+UnityEngine.Random.Range(1,4), 0.5f * volume);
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
