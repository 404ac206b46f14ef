using UnityEngine;
using System.Collections;

/// <summary>
/// The weapon's animation script: plays the shoot and reload states on the weapon's Animator.
/// </summary>
public class GunScript : MonoBehaviour {

	private Animator animator;
	private Weapon weapon;

	void Awake () {
		animator = GetComponent<Animator>();
		weapon = GetComponent<Weapon>();
	}

	public void WeaponShoot () {
		animator.Play("shoot");
	}

	/// <summary>
	/// Holds the reload state for the weapon's reloadTime, then goes back to idle.
	/// </summary>
	public IEnumerator Reload () {
		animator.Play("reload");
		yield return new WaitForSeconds(weapon.reloadTime);
		animator.Play("idle");
	}
}
