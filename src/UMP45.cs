/*
 * Automatic weapon whose stats, set before base.OnEnable, give a 25-round clip and a 0.2-second
 * cooldown between shots. Its Shoot and Reload add sounds around the base ray and reload logic.
 */
using UnityEngine;

public class UMP45 : Weapon {
	private Ray ray;
	private RaycastHit hit;
	          
	public override void OnEnable()// called when enabled
	{
		
		canAutoAttack = true;
		damage = 25;
		gap = 0.2f;
		headDamage = 80;
		ammo = 25;
		reloadTime = 1.5f;
	
		base.OnEnable();
		
		range = 65;
	}
	
	public override void Shoot()// called when we want to shoot
	{
		if(isReloading || !canShoot) return;
		
		base.Shoot();
		
		m_audioCtrl.PlaySoundWithVol("minigunShoot_" + Random.Range(1,4).ToString() , 0.5f * volume);
		
	}
	
	public override void Reload()// called when want to reload
	{
		if(isReloading) return;

		m_audioCtrl.PlaySoundWithVol("m4Reload" , 2 * volume);

		base.Reload();
	}
	
	public override void RefillClip()
	{
		base.RefillClip();
	}

	
	
}
