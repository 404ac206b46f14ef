/*
 * Fires grenade projectiles taken from xmCacheManager, so damage and headDamage are set to zero
 * here. Update aims fireP each frame at the point a 100-unit ray from fp hits, and keeps the last
 * aim on a miss. Shoot then places the projectile at fireP, copies its rotation and calls Launch,
 * while Reload starts a sound coroutine alongside the base reload.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class GrenadeLauncher : Weapon {

	public Transform fireP;
	
	public Vector3 hitPoint;
	
	Ray ray;
	RaycastHit hit;
	
	Ray aray;
	RaycastHit ahit;
	
	
	public override void OnEnable()
	{
		canAutoAttack = false;
		damage = 0;
		gap = 2.5f;
		headDamage = 0;
		ammo = 6;
		reloadTime = 3;
		base.OnEnable();
	}
	
	
	public override void Shoot ()
	{
		if(isReloading || !canShoot)
		{
			return;
		}
		base.Shoot();;

		m_audioCtrl.PlaySoundWithVol("shotgunShoot_"+UnityEngine.Random.Range(1,4), 0.5f * volume);

		// If the cache returns null, no grenade appears, but base.Shoot and the shot sound have
		// already run.
		GameObject bullet = xmCacheManager.m_Instance.Get(CacheType.grenadeLauncher_bullet);
		if (null != bullet)
		{
			bullet.transform.position = fireP.position;
			bullet.transform.rotation = fireP.rotation;
            bullet._SetActiveRecursively(true);
			bullet.GetComponent<Bullet>().Launch();
		}
	}

	/// <summary>
	/// Plays reload sounds at 0, 1.7 and 2.4 seconds, within the 3-second reloadTime.
	/// </summary>
	private IEnumerator ReloadProcess()
	{
		m_audioCtrl.PlaySoundWithVol("shotgunReload", 2 * volume);
		
		yield return new WaitForSeconds(1.7f); 
		m_audioCtrl.PlaySoundWithVol("shotgunReload_"+UnityEngine.Random.Range(1,4), 1 * volume);
		yield return new WaitForSeconds(0.7f); 

		m_audioCtrl.PlaySoundWithVol("shotgunHyped_"+UnityEngine.Random.Range(1,4), 0.5f * volume);
	}
	
	public override void Reload ()
	{
		
		if(isReloading)
		{
			return;
		}
		
		StartCoroutine(ReloadProcess());
		
		base.Reload ();
	}
	
	protected override void Update()
	{
		base.Update ();
		
		aray = new Ray(fp.position, fp.forward*100);
		
		if(Physics.Raycast(aray, out ahit, 100))
		{
			if(ahit.collider != null)
			{
				hitPoint = ahit.point;
				fireP.LookAt(ahit.point);
			}
			else{
				fireP.transform.localRotation = new Quaternion(0,0,0,0);
			}
		}
		
	}

	public override void RefillClip ()
	{
		base.RefillClip ();
	}

}
