/*
 * Sets up a semi-automatic pistol on top of Weapon. OnEnable sets its stats before base.OnEnable
 * and range after it. Shoot and Reload do nothing while a reload runs; otherwise they add sounds
 * to the base behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DesertEagle : Weapon {
	
	Ray ray;
	RaycastHit hit;
	
	
	public override void OnEnable()
	{
		
		canAutoAttack = false;
		damage = 40;
		gap = 0.5f;
		headDamage = 100;
		ammo = 7;
		reloadTime = 2;
		base.OnEnable();
		
		range = 60;
	}
	
	
	public override void Shoot ()
	{
		if(isReloading || !canShoot)
		{
			return;
		}
		base.Shoot();

		m_audioCtrl.PlaySoundWithVol("deShoot_"+UnityEngine.Random.Range(1,4), 0.5f * volume);
	}
	
	public override void Reload ()
	{
		
		if(isReloading)
		{
			return;
		}
		
		m_audioCtrl.PlaySoundWithVol("revolverReload", 2 * volume);
		
		base.Reload ();
	}
	public override void RefillClip ()
	{
		base.RefillClip ();
	}
}
