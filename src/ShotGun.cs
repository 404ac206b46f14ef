/*
 * Fires a spread shot: each Shoot casts seven fixed 50-unit rays, one from each of fp_1 to fp_7,
 * after base.Shoot and the shot sound. Every ray that hits an enemy-tagged collider spawns a
 * bullet effect from xmCacheManager at the hit point. It also applies head or body damage to that
 * fragment. Reload pairs the base reload with a coroutine of shell-loading sounds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class ShotGun : Weapon {

	/// <summary>
	/// Fire points for the seven pellets. No spread is computed in this class: each ray simply
	/// follows its fire point's position and forward direction.
	/// </summary>
	public Transform fp_1;
	public Transform fp_2;
	public Transform fp_3;
	public Transform fp_4;
	public Transform fp_5;
	public Transform fp_6;
	public Transform fp_7;
	
	/// <summary>
	/// Per-pellet rays, overwritten on every shot and used only inside Shoot.
	/// </summary>
	private Ray ray_1;
	private Ray ray_2;
	private Ray ray_3;
	private Ray ray_4;
	private Ray ray_5;
	private Ray ray_6;
	private Ray ray_7;
	
	/// <summary>
	/// Hit results filled by Physics.Raycast for the matching ray.
	/// </summary>
	private RaycastHit hit_1;
	private RaycastHit hit_2;
	private RaycastHit hit_3;
	private RaycastHit hit_4;
	private RaycastHit hit_5;
	private RaycastHit hit_6;
	private RaycastHit hit_7;
	
	public override void OnEnable()
	{
		canAutoAttack = false;
		
		damage = 40;
		headDamage = 100;
		gap = 0.8f;
		ammo = 8;
		reloadTime = 5;
		base.OnEnable();
		
		// range is set to 50, but Shoot uses a literal 50 for every ray, so changing range alone
		// does not change reach.
		range = 50;
	}
	
	public override void Shoot ()
	{
		// Returning here means neither base.Shoot, the sound nor any ray runs.
		if(isReloading || !canShoot)
		{
			return;
		}

		base.Shoot ();

		m_audioCtrl.PlaySoundWithVol("shotgunShoot_"+UnityEngine.Random.Range(1,4), 0.5f * volume);
		// Ray normalizes its direction, so the *50 has no effect; reach comes only from the
		// maxDistance of 50 passed to Raycast.
		ray_1 = new Ray(fp_1.position, fp_1.forward*50);
		if(Physics.Raycast(ray_1, out hit_1, 50))
		{
			// Raycast reports only the nearest collider, so a non-enemy in front absorbs this
			// pellet with no effect or damage.
			if(hit_1.collider.tag == "enemy")
			{
				if(hit_1.collider != null)
				{
					// The effect comes from xmCacheManager; when it returns null, the damage below
					// is still applied.
					GameObject bulletEffect = xmCacheManager.m_Instance.Get(CacheType.bulletEffect);
					if(null != bulletEffect)
					{
						bulletEffect.transform.position = hit_1.point;
						// The effect is placed unrotated.
						bulletEffect.transform.rotation = Quaternion.identity;
						// The effect is activated after it is placed, so it starts at the hit
						// point.
						bulletEffect._SetActiveRecursively(true);
					}
				}
				
				
				// Every enemy-tagged collider must carry an EnemyFragment. With damage 40 and
				// headDamage 100, seven pellets deal 280 to bodies or 700 to heads, and a fragment
				// hit by several pellets is damaged once per pellet.
				if(hit_1.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					hit_1.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else{
					hit_1.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
			}
		}
		
		
		// Pellet two repeats the first pellet's steps with fp_2, ray_2 and hit_2, so any edit to
		// one block must be copied to all seven.
		ray_2 = new Ray(fp_2.position, fp_2.forward*50);
		if(Physics.Raycast(ray_2, out hit_2, 50))
		{
			if(hit_2.collider.tag == "enemy")
			{
				if(hit_2.collider != null)
				{
					GameObject bulletEffect = xmCacheManager.m_Instance.Get(CacheType.bulletEffect);
					if(null != bulletEffect)
					{
						bulletEffect.transform.position = hit_2.point;
						bulletEffect.transform.rotation = Quaternion.identity;
						bulletEffect._SetActiveRecursively(true);
					}
				}
				
				
				if(hit_2.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					hit_2.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else{
					hit_2.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
			}
		}
		
		
		ray_3 = new Ray(fp_3.position, fp_3.forward*50);
		if(Physics.Raycast(ray_3, out hit_3, 50))
		{
			if(hit_3.collider.tag == "enemy")
			{
				if(hit_3.collider != null)
				{
					GameObject bulletEffect = xmCacheManager.m_Instance.Get(CacheType.bulletEffect);
					if(null != bulletEffect)
					{
						bulletEffect.transform.position = hit_3.point;
						bulletEffect.transform.rotation = Quaternion.identity;
						bulletEffect._SetActiveRecursively(true);
					}
				}
				
				
				if(hit_3.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					hit_3.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else{
					hit_3.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
			}
		}
		
		
		ray_4 = new Ray(fp_4.position, fp_4.forward*50);
		if(Physics.Raycast(ray_4, out hit_4, 50))
		{
			if(hit_4.collider.tag == "enemy")
			{
				
				if(hit_4.collider != null)
				{
					GameObject bulletEffect = xmCacheManager.m_Instance.Get(CacheType.bulletEffect);
					if(null != bulletEffect)
					{
						bulletEffect.transform.position = hit_4.point;
						bulletEffect.transform.rotation = Quaternion.identity;
						bulletEffect._SetActiveRecursively(true);
					}
				}
				
				if(hit_4.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					hit_4.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else{
					hit_4.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
			}
		}
		
		
		
		
		// Same handling for the fifth fire point.
		ray_5 = new Ray(fp_5.position, fp_5.forward*50);
		if(Physics.Raycast(ray_5, out hit_5, 50))
		{
			if(hit_5.collider.tag == "enemy")
			{
				if(hit_5.collider != null)
				{
					GameObject bulletEffect = xmCacheManager.m_Instance.Get(CacheType.bulletEffect);
					if(null != bulletEffect)
					{
						bulletEffect.transform.position = hit_5.point;
						bulletEffect.transform.rotation = Quaternion.identity;
						bulletEffect._SetActiveRecursively(true);
					}
				}
				
				if(hit_5.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					hit_5.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else{
					hit_5.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
			}
		}
		
		// Same handling for the sixth fire point.
		ray_6 = new Ray(fp_6.position, fp_6.forward*50);
		if(Physics.Raycast(ray_6, out hit_6, 50))
		{
			if(hit_6.collider.tag == "enemy")
			{
				if(hit_6.collider != null)
				{
					GameObject bulletEffect = xmCacheManager.m_Instance.Get(CacheType.bulletEffect);
					if(null != bulletEffect)
					{
						bulletEffect.transform.position = hit_6.point;
						bulletEffect.transform.rotation = Quaternion.identity;
						bulletEffect._SetActiveRecursively(true);
					}
				}
				
				if(hit_6.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					hit_6.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else{
					hit_6.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
			}
		}
		
		
		// The seventh and last pellet; Shoot ends after it without tallying hits.
		ray_7 = new Ray(fp_7.position, fp_7.forward*50);
		if(Physics.Raycast(ray_7, out hit_7, 50))
		{
			if(hit_7.collider.tag == "enemy")
			{
				if(hit_7.collider != null)
				{
					GameObject bulletEffect = xmCacheManager.m_Instance.Get(CacheType.bulletEffect);
					if(null != bulletEffect)
					{
						bulletEffect.transform.position = hit_7.point;
						bulletEffect.transform.rotation = Quaternion.identity;
						bulletEffect._SetActiveRecursively(true);
					}
				}
				
				if(hit_7.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					hit_7.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else{
					hit_7.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
			}
		}
		
	}

	/// <summary>
	/// Plays the opening reload clip, then eight loading clips 0.5 s apart, the last at 4.0 s,
	/// within the 5-second reloadTime. Each loading clip picks variant 1 to 3 from
	/// Random.Range(1,4).
	/// </summary>
	private IEnumerator ReloadProcess()
	{
		m_audioCtrl.PlaySoundWithVol("shotgunReload", 2 * volume);
		
		yield return new WaitForSeconds(0.5f); 
		m_audioCtrl.PlaySoundWithVol("shotgunReload_"+UnityEngine.Random.Range(1,4), 1 * volume);
		yield return new WaitForSeconds(0.5f); 
		m_audioCtrl.PlaySoundWithVol("shotgunReload_"+UnityEngine.Random.Range(1,4), 1 * volume);
		yield return new WaitForSeconds(0.5f); 
		m_audioCtrl.PlaySoundWithVol("shotgunReload_"+UnityEngine.Random.Range(1,4), 1 * volume);
		yield return new WaitForSeconds(0.5f); 
		m_audioCtrl.PlaySoundWithVol("shotgunReload_"+UnityEngine.Random.Range(1,4), 1 * volume);
		yield return new WaitForSeconds(0.5f); 
		m_audioCtrl.PlaySoundWithVol("shotgunReload_"+UnityEngine.Random.Range(1,4), 1 * volume);
		yield return new WaitForSeconds(0.5f); 
		m_audioCtrl.PlaySoundWithVol("shotgunReload_"+UnityEngine.Random.Range(1,4), 1 * volume);
		yield return new WaitForSeconds(0.5f); 
		m_audioCtrl.PlaySoundWithVol("shotgunReload_"+UnityEngine.Random.Range(1,4), 1 * volume);
		yield return new WaitForSeconds(0.5f); 
		m_audioCtrl.PlaySoundWithVol("shotgunReload_"+UnityEngine.Random.Range(1,4), 1 * volume);
	}
	
	/// <summary>
	/// The early return stops a second sound coroutine from starting while a reload is running.
	/// </summary>
	public override void Reload ()
	{
		
		if(isReloading)
		{
			return;
		}
		
		StartCoroutine(ReloadProcess());
		
		base.Reload ();
	}
	public override void RefillClip ()
	{
		base.RefillClip ();
	}
}
