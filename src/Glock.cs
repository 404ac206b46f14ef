/*
 * Sets up a semi-automatic pistol on Weapon, with stats assigned before base.OnEnable runs. Shoot
 * plays one of three shot clips after the base shot, since Random.Range(1,4) gives 1 to 3. Reload
 * adds a reload sound.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Glock : Weapon {

	Ray ray;
	RaycastHit hit;
	
	
	public override void OnEnable()
	{
		range = 40;
		canAutoAttack = false;
		damage = 20;
		gap = 0.5f;
		headDamage = 50;
		ammo = 20;
		reloadTime = 1.8f;
		base.OnEnable();
		
	}
	
	
	public override void Shoot ()
	{
		if(isReloading || !canShoot)
		{
			return;
		}
		base.Shoot();

		m_audioCtrl.PlaySoundWithVol("glockShoot_"+UnityEngine.Random.Range(1,4), 0.5f * volume);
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
