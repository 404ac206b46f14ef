/*
 * Base weapon, driven by Update every frame and by calls to Shoot. Shoot spends a round, starts a
 * cooldown, and casts a ray from fp that damages enemy fragments, presses menu, shop and game UI
 * colliders, or resumes a paused game. Reload fills the reload image, runs the GunScript
 * coroutine, and schedules RefillClip after reloadTime, while Update drains the bar, counts down
 * the cooldown and draws the laser. Subclasses set their stats before calling OnEnable, which
 * copies ammo into the clip. WeaponIn and WeaponOut switch which weapon Player treats as current.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {

	public int ammo;					// number of ammo in a clip 
	public int ammoInClip;				// Ammo left in the current clip
	public int damage;					// gun damage
	public int headDamage;
	public int range;					// range of raycast
	public float reloadTime;			// time reloading
	public float timer;					// timer used for reloading purpose
	public bool isReloading;			// if is currently reloading
	

	/// <summary>
	/// Seconds between shots; Update counts this down only when canAutoAttack is true.
	/// </summary>
	public float gap;				// gap for continuious firing
	public float cdTimer;			// cd timer
	public bool canShoot;			// time to fire again ?
	
	/// <summary>
	/// When false, Update sets canShoot back to true on the next frame and gap is ignored.
	/// </summary>
	public bool canAutoAttack;
	
	public UnityEngine.UI.Image reload;				// reload ui
	public UnityEngine.UI.Text ammoText; 				// number of ammo in a clip displayed in the slider

	public Transform HeadModelFp;

	public Transform fp;							// the point from which bullets are fired
	
	public xmAudioCtrl m_audioCtrl;
	
	
	Vector3 inPosition;

	Vector3 outPosition = Vector3.down;

	
	public GunScript gunScript;
	
	public virtual void OnEnable()
	{
		gunScript = gameObject.GetComponent<GunScript>();
		canShoot = true;
		
		inPosition = transform.position;
		
		//restore timer while enable and clear reload UI
		timer = 0;
		reload.fillAmount = 0;
		
		// init clip
		ammoInClip = ammo;
		ammoText.text = ammoInClip.ToString();
		
		// When handheld mode is off, the laser is hidden and shots come from HeadModelFp instead
		// of fp.
		if(GlobalValue.isHandelModel == false && laser!=null)
		{
			laser.enabled = false;
			fp = HeadModelFp;
		}
			
	}
	
	/// <summary>
	/// Multiplier for every weapon sound: 1 when equipped and 0 when put away, so a stowed weapon
	/// plays silently.
	/// </summary>
	protected int volume;
	
	public void WeaponIn()
	{
		Player.m_Instance.currentWeapon = this;
		volume = 1;
		//open object
		transform.localScale = Vector3.one;	
		
		// Returns the parent to its local origin; WeaponOut parks it far away at (500,-900,500).
		transform.parent.localPosition = Vector3.zero;
		
		
				
  	}
	public void WeaponOut()
	{
		volume = 0;
		//close object
		transform.localScale = Vector3.zero;		

		transform.parent.localPosition = new Vector3(500,-900,500);		
	}

	public virtual void Shoot()
	{
		// When the game disallows shooting nothing changes: no round is spent and no cooldown
		// starts.
		if(!GameManager.m_Instance.canShoot)	return;
					
		// set can't shoot
		canShoot = false;
		// start cooldown
		cdTimer = gap;
		
		ammoInClip--;
		ammoText.text = ammoInClip.ToString();

		
		// reload if clip is empty
		if(ammoInClip == 0)
		{
			// Reload starts on the shot that empties the clip; with ammo 25, the 25th shot
			// triggers it and its ray is still cast below.
			Reload();
		}
		// Zero-damage weapons spend ammo but cast no ray.
		if(damage == 0)
		{
			return;
		}
		
		aimRay = new Ray(fp.position, fp.forward *range);
		
		if(Physics.Raycast(aimRay, out aimHit, range))
		{
			//show bullet hole
			if(aimHit.collider != null &&  GameManager.m_Instance.gameMode != GameManager.GameMode.Tutorial) 
			{
				//kill effect
				GameObject effect = xmCacheManager.m_Instance.Get(CacheType.bulletEffect);
				if(effect != null) 
				{
					effect.transform.position = aimHit.point;
					effect.transform.rotation = Quaternion.identity;

					effect._SetActiveRecursively(true);
				}
			}

			//enemy check
			if(aimHit.collider.CompareTag("enemy"))
			{
				if (aimHit.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					aimHit.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else
				{
					aimHit.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
			}	
			//button check
			if(aimHit.collider.CompareTag("button"))
			{
				m_audioCtrl.PlaySoundWithVol("button" , 1 * volume);				
				MainMenuManager.m_Instance.ActivateButton(aimHit.collider.GetComponent<MenuButton>().buttonType);
			}
			//shopItem check
			if(aimHit.collider.CompareTag("shopItem") && !aimHit.collider.GetComponent<ShopItem>().isPuchased)
			{
				MainMenuManager.m_Instance.currentCanvas.transform.localScale = Vector3.zero;
				MainMenuManager.m_Instance.purchaseCanvas._SetActiveRecursively(true);
				MainMenuManager.m_Instance.purchaseCanvas.GetComponent<CanvasBase>().Refresh();
				PurchaseManager.m_Instance.BuyItem(aimHit.collider.GetComponent<ShopItem>().price,aimHit.collider.GetComponent<ShopItem>().id);
			}

			
			
			
			//tutorial one 
			{
				// Any hit resumes a paused game, before the gameUI branch below also calls Resume.
				if(GameManager.m_Instance!=null&&GameManager.m_Instance.isPaused)
				{
					m_audioCtrl.PlaySoundWithVol("button" , 1 * volume);
					GameManager.m_Instance.Resume();
				}
			}

			if(aimHit.collider.CompareTag("gameUI"))
			{
				m_audioCtrl.PlaySoundWithVol("button" , 1 * volume);
				GameManager.m_Instance.Resume();
				aimHit.collider.GetComponent<GameUIButton>().Activate();
				
			}

		}
		else
		{
			//click anywhere to quit tutorial
			{
				// A shot into empty space also resumes a paused game.
				if(GameManager.m_Instance!=null&&GameManager.m_Instance.isPaused)
				{
					GameManager.m_Instance.Resume();
				}
			}
			
			
		}
	}
	
	public virtual void Reload()
	{		
		// timer and isReloading let Update drain the fill from 1 to 0 over reloadTime; with
		// reloadTime 1.5, about two-thirds drains each second.
		timer = reloadTime;
		reload.fillAmount = 1;
		isReloading = true;
		ammoText.text = string.Empty;
		
		StartCoroutine(gunScript.Reload());
		// RefillClip is invoked by name after reloadTime seconds, so the method name must stay as
		// it is.
		Invoke("RefillClip",reloadTime);
			
	}	
	
	public virtual void RefillClip()
	{
		reload.fillAmount = 0;
		ammoInClip = ammo;
		ammoText.text = ammoInClip.ToString();
		// Clearing isReloading last lets Shoot fire again.
		isReloading = false;
	}
	
	protected UnityEngine.Ray aimRay;
	protected UnityEngine.RaycastHit aimHit;
	
	
	public LineRenderer laser;
	
	protected virtual void Update()
	{
		// Weapons that are not current collapse their laser to zero length and skip the cooldown,
		// laser and reload-bar updates.
		if(Player.m_Instance.currentWeapon!=this)
		{
			if(laser!=null)
			{
				laser.SetPosition(0,Vector3.zero);
				laser.SetPosition(1,Vector3.zero);	
			}

			return;
		}
			
			

		
		if(!canAutoAttack)
		{
			canShoot = true;
		}
		else if(!canShoot)
		{
			// The cooldown counts down only for auto weapons; with gap 0.2 at 60 fps, shooting is
			// re-enabled after about 12 to 13 frames.
			cdTimer -= Time.deltaTime;
			
			if(cdTimer<0)
			{
				canShoot = true;
			}
		}
		
		if(laser!=null)
		{
			
			aimRay=new Ray(fp.position,fp.forward*range);
			// The laser ends at the first hit, otherwise at full range along fp.forward.
			if(Physics.Raycast(aimRay,out aimHit,range))
			{
				laser.SetPosition(0,fp.position);
				laser.SetPosition(1,aimHit.point);
			}
			else
			{
				laser.SetPosition(0,fp.position);
				laser.SetPosition(1,fp.position+fp.forward*range);
			}							
		}

		
		if(isReloading)
		{	
			// Only the bar is driven by the timer; the refill itself comes from the Invoke
			// scheduled in Reload, not from the timer reaching zero.
			if(timer>0)
			{
				timer -= Time.deltaTime;
				reload.fillAmount = timer/reloadTime;
			}
		}
	}
	
}
