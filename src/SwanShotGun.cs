/*
 * Shotgun weapon. On top of the base single ray from fp, it casts four extra 50-unit rays from
 * fp_1 through fp_4, and each enemy fragment hit gets a pooled bullet effect and either head or
 * body damage. OnEnable sets its stats before the base call and sets range after it. Reload runs a
 * timed sequence of sounds alongside the base reload.
 */
using UnityEngine;
using System.Collections;

public class SwanShotGun : Weapon {
	public Transform fp_1, fp_2, fp_3, fp_4, fp_5;
	private Ray ray_1, ray_2, ray_3, ray_4, ray_5;
	private RaycastHit hit_1, hit_2, hit_3, hit_4, hit_5;

	public override void OnEnable()// called when enabled
	{
		// Set before base.OnEnable, which copies ammo into ammoInClip, so the clip starts with 2
		// shells.
		canAutoAttack = false;
		damage = 40;
		headDamage = 70;
		ammo = 2;
		reloadTime = 2;
		
		base.OnEnable();
		
		// This is the range of the base ray from fp; the four extra rays always use a fixed 50.
		range = 50;
	}
	
	public override void Shoot()// called when we want to shoot
	{
		// Skips the sound and all rays while reloading or during cooldown; because canAutoAttack
		// is false, Update sets canShoot back to true on the next frame.
		if(isReloading || !canShoot) return;
		
		// The base shot spends one shell, starts Reload when the clip reaches zero, and fires the
		// single ray from fp.
		base.Shoot();
		
		//play sound 
		m_audioCtrl.PlaySoundWithVol("shotgunShoot_" + Random.Range(1,4).ToString() , 0.5f * volume);
		
		// Each pellet repeats the same steps: cast from its own point, and only colliders tagged
		// enemy get an effect and damage; any other hit is ignored.
		ray_1 = new Ray(fp_1.position, fp_1.forward * 50);
		if(Physics.Raycast(ray_1, out hit_1, 50))
		{
			if(hit_1.collider.CompareTag("enemy"))
			{
				if(hit_1.collider != null)
				{
					//kill effect
					GameObject effect = xmCacheManager.m_Instance.Get(CacheType.bulletEffect);
					if(effect != null) 
					{
						effect.transform.position = hit_1.point;
						effect.transform.rotation = Quaternion.identity;
	
						effect._SetActiveRecursively(true);
					}
				}
				
				// Head fragments take 70 instead of 40; if all four pellets hit heads they deal 4
				// × 70 = 280, plus whatever the base ray hits.
				if (hit_1.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					hit_1.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else
				{
					hit_1.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
			}
		}	
		ray_2 = new Ray(fp_2.position, fp_2.forward * 50);
		if(Physics.Raycast(ray_2, out hit_2, 50))
		{
			if(hit_2.collider.CompareTag("enemy"))
			{
				if(hit_2.collider != null)
				{
					//kill effect
					GameObject effect = xmCacheManager.m_Instance.Get(CacheType.bulletEffect);
					if(effect != null) 
					{
						effect.transform.position = hit_2.point;
						effect.transform.rotation = Quaternion.identity;
	
						effect._SetActiveRecursively(true);
					}
				}
				
				if (hit_2.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					hit_2.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else
				{
					hit_2.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
			}
		}	
		ray_3 = new Ray(fp_3.position, fp_3.forward * 50);
		if(Physics.Raycast(ray_3, out hit_3, 50))
		{
			if(hit_3.collider.CompareTag("enemy"))
			{
				if(hit_3.collider != null)
				{
					//kill effect
					GameObject effect = xmCacheManager.m_Instance.Get(CacheType.bulletEffect);
					if(effect != null) 
					{
						effect.transform.position = hit_3.point;
						effect.transform.rotation = Quaternion.identity;
	
						effect._SetActiveRecursively(true);
					}
				}
				if (hit_3.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					hit_3.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else
				{
					hit_3.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
			}
		}	
		ray_4 = new Ray(fp_4.position, fp_4.forward * 50);
		if(Physics.Raycast(ray_4, out hit_4, 50))
		{
			if(hit_4.collider.CompareTag("enemy"))
			{
				if(hit_4.collider != null)
				{
					//kill effect
					GameObject effect = xmCacheManager.m_Instance.Get(CacheType.bulletEffect);
					if(effect != null) 
					{
						effect.transform.position = hit_4.point;
						effect.transform.rotation = Quaternion.identity;
	
						effect._SetActiveRecursively(true);
					}
				}
				if (hit_4.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					hit_4.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else
				{
					hit_4.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
				
			}
		}	
	}
	
	/// <summary>
	/// Sound sequence lasting 1.6 seconds: a reload sound at the start, two clicks at 0.5 and 0.7
	/// seconds, and a closing sound at 1.6 seconds, all within the 2-second reloadTime.
	/// </summary>
	IEnumerator ReloadProcess()
	{
		m_audioCtrl.PlaySoundWithVol("shotgunReload" , 2 * volume);
		yield return new WaitForSeconds(0.5f);
		// Random.Range with int arguments excludes the upper bound, so the suffix is 1, 2 or 3.
		m_audioCtrl.PlaySoundWithVol("shotgunReload_" + Random.Range(1,4).ToString() , 1 * volume);
		yield return new WaitForSeconds(0.2f);
		m_audioCtrl.PlaySoundWithVol("shotgunReload_" + Random.Range(1,4).ToString() , 1 * volume);
		
		yield return new WaitForSeconds(0.9f);
		m_audioCtrl.PlaySoundWithVol("shotgunHyped_" + Random.Range(1,4).ToString() , 0.5f * volume);
	}

	public override void Reload()// called when want to reload
	{
		// Checked before the coroutine starts, so a second Reload during a reload does not stack
		// another sound sequence.
		if(isReloading) return;
		// Started before base.Reload, which sets isReloading, starts the GunScript coroutine, and
		// schedules RefillClip after reloadTime.
		StartCoroutine(ReloadProcess());
		base.Reload();
	}
	
	public override void RefillClip()
	{
		base.RefillClip();
	}
}
