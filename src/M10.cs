/*
 * Sets up an automatic weapon on Weapon (canAutoAttack is true) and leaves gap unset. Shoot and
 * Reload add clips around the base behaviour, and both return early while a reload is running.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class M10 : Weapon {

	Ray ray;
	RaycastHit hit;
	
	
	public override void OnEnable()
	{
		canAutoAttack = true;
		damage = 35;
		headDamage = 80;
		ammo = 30;
		reloadTime = 2;
		base.OnEnable();
		
		range = 50;
	}
	
	
	public override void Shoot ()
	{
		if(isReloading || !canShoot)
		{
			return;
		}
		base.Shoot();;

		m_audioCtrl.PlaySoundWithVol("minigunShoot_"+UnityEngine.Random.Range(1,4), 0.5f * volume);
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
