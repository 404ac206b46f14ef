/*
 * Drives a pistol that also serves as the pointer for menus, the shop and in-game UI. Shoot
 * handles ammo and cooldown itself without calling base.Shoot. It then casts one ray of length
 * range from fp and acts on the tag it hits: damage an enemy, press a menu button, start a
 * purchase or resume the game. Update casts the same ray each frame to move the hover highlights
 * held by GameReults, MainMenuManager and ShopManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Revolver : Weapon {
	
	Ray ray;
	RaycastHit hit;
	
	
	public override void OnEnable()
	{
		canAutoAttack = false;
		damage = 50;
		headDamage = 100;
		ammo = -1;
		reloadTime = 4;
		base.OnEnable();
		
		range = 50;
	}
	
	
	public override void Shoot ()
	{
		if(isReloading || !canShoot)
		{
			return;
		}
		
		// Shooting is also blocked while GameManager forbids it, and this check comes before any
		// ammo is spent.
		if(!GameManager.m_Instance.canShoot)
		{
			return;
		}	

		canShoot = false;
		
		cdTimer = gap;
		
		ammoInClip--;
		ammoText.text = ammoInClip.ToString();
		
		// An empty clip starts a reload here, yet the ray below is still cast, so the last round
		// can still hit.
		if(ammoInClip == 0)
		{
			Reload ();
		}		

		if(damage == 0)
		{
			return;
		}
		
		ray = new Ray(fp.position, fp.forward*range);
		if(Physics.Raycast(ray, out hit, range))
		{
			// Head fragments take headDamage: with the values from OnEnable that is 100 instead of
			// 50.
			if(hit.collider.tag == "enemy")
			{
				if(hit.collider.GetComponent<EnemyFragment>().fragmentType == FragmentType.Head)
				{
					hit.collider.GetComponent<EnemyFragment>().ApplyDamage(headDamage);
				}
				else{
					hit.collider.GetComponent<EnemyFragment>().ApplyDamage(damage);
				}
			}
			if(hit.collider.tag == "button")
			{
				m_audioCtrl.PlaySoundWithVol("button", 1 * volume);
				MainMenuManager.m_Instance.ActivateButton(hit.collider.GetComponent<MenuButton>().buttonType);
			}
			if(hit.collider.tag == "shopItem")
			{
				// Only unpurchased items start a purchase. The current canvas is hidden by scaling
				// it to zero, the purchase canvas is shown and refreshed, then BuyItem gets the
				// item's price and id.
				if(!hit.collider.GetComponent<ShopItem>().isPuchased)
				{
					MainMenuManager.m_Instance.currentCanvas.transform.localScale = Vector3.zero;
					MainMenuManager.m_Instance.purchaseCanvas._SetActiveRecursively(true);
					MainMenuManager.m_Instance.purchaseCanvas.GetComponent<CanvasBase>().Refresh();
					PurchaseManager.m_Instance.BuyItem(hit.collider.GetComponent<ShopItem>().price, hit.collider.GetComponent<ShopItem>().id);
				}
			}
			// Any hit while paused resumes the game, whatever its tag; a miss does the same in the
			// else branch.
			if(GameManager.m_Instance != null && GameManager.m_Instance.isPaused)
			{
				m_audioCtrl.PlaySoundWithVol("button", 1 * volume);
				GameManager.m_Instance.Resume ();
			}

			if(hit.collider.tag == "gameUI")
			{
				m_audioCtrl.PlaySoundWithVol("button", 1 * volume);
				GameManager.m_Instance.Resume ();
				hit.collider.GetComponent<GameUIButton>().Activate();
			}
			
		}
		else{
			if(GameManager.m_Instance != null && GameManager.m_Instance.isPaused)
			{
				GameManager.m_Instance.Resume ();
			}
		}
	}
	
	protected override void Update ()
	{
		base.Update ();
		// Hover tracking runs only for the player's current weapon; when the ray hits nothing,
		// every highlight stays as it is.
		if(Player.m_Instance.currentWeapon == this)
		{
			ray = new Ray(fp.position, fp.forward*range);
			if(Physics.Raycast(ray, out hit, range))
			{
				if(Player.m_Instance.currentWeapon == this && hit.collider != null)
				{
					if(gameObject.name == "Grenade Launcher")
					{
						return;
					}
					if(hit.collider.tag == "gameUI")
					{
						// A newly aimed gameUI button unselects the stored one, then is stored and
						// selected. Aiming at the same button again changes nothing, so Select
						// runs once per change.
						if(GameReults.m_Instance.aimedItem == null|| (GameReults.m_Instance.aimedItem != null && GameReults.m_Instance.aimedItem != hit.collider.GetComponent<GameUIButton>()))
						{
							if(GameReults.m_Instance.aimedItem != null)
							{
								GameReults.m_Instance.aimedItem.Unselect ();
							}
							GameReults.m_Instance.aimedItem = hit.collider.GetComponent<GameUIButton>();
							hit.collider.GetComponent<GameUIButton>().Select ();
						}
					}
					else{
						if(GameReults.m_Instance != null && GameReults.m_Instance.aimedItem != null)
						{
							GameReults.m_Instance.aimedItem.Unselect ();
							GameReults.m_Instance.aimedItem = null;
						}
					}


					if(hit.collider.tag == "button")
					{
						if(MainMenuManager.m_Instance.selectedButton == null || (MainMenuManager.m_Instance.selectedButton != null && MainMenuManager.m_Instance.selectedButton != hit.collider.GetComponent<MenuButton>()))
						{
							// Only buttons with canZoom get Select or Unselect, yet any button is
							// stored; the else branch clears the stored button only when it has
							// canZoom.
							if(MainMenuManager.m_Instance.selectedButton != null && MainMenuManager.m_Instance.selectedButton.canZoom)
							{
								MainMenuManager.m_Instance.selectedButton.Unselect ();
							}
							MainMenuManager.m_Instance.selectedButton = hit.collider.GetComponent<MenuButton>();
							if(hit.collider.GetComponent<MenuButton>().canZoom)
							{
								hit.collider.GetComponent<MenuButton>().Select ();
							}
						}
					}
					else{
						if(MainMenuManager.m_Instance != null && MainMenuManager.m_Instance.selectedButton != null && MainMenuManager.m_Instance.selectedButton.canZoom)
						{
							MainMenuManager.m_Instance.selectedButton.Unselect ();
							MainMenuManager.m_Instance.selectedButton = null;
						}
					}

					if(hit.collider.tag == "shopItem")
					{
						if(ShopManager.m_Instance.aimedItem == null|| (ShopManager.m_Instance.aimedItem != null && ShopManager.m_Instance.aimedItem != hit.collider.GetComponent<ShopItem>()))
						{
							// Purchased shop items are stored but get no AimedAt or NoAimedAt, and
							// aiming away clears only an unpurchased item.
							if(ShopManager.m_Instance.aimedItem != null && !ShopManager.m_Instance.aimedItem.isPuchased)
							{
								ShopManager.m_Instance.aimedItem.NoAimedAt ();
							}
							ShopManager.m_Instance.aimedItem = hit.collider.GetComponent<ShopItem>();
							if(!hit.collider.GetComponent<ShopItem>().isPuchased)
							{
								hit.collider.GetComponent<ShopItem>().AimedAt ();
							}
						}
					}
					else{
						if(ShopManager.m_Instance != null && ShopManager.m_Instance.aimedItem != null && !ShopManager.m_Instance.aimedItem.isPuchased)
						{
							ShopManager.m_Instance.aimedItem.NoAimedAt ();
							ShopManager.m_Instance.aimedItem = null;
						}
					}
				}
			}
		}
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
	
	/// <summary>
	/// Plays the reload clip, then the refill clip 3.3 seconds in (reloadTime is 4).
	/// </summary>
	private IEnumerator ReloadProcess()
	{
		m_audioCtrl.PlaySoundWithVol("revolverReload", 2 * volume);
		
		yield return new WaitForSeconds(3.3f);
		
		m_audioCtrl.PlaySoundWithVol("revolverRefill", 2 * volume);
	}
	
	public override void RefillClip ()
	{
		base.RefillClip ();
	}
}
