using UnityEngine;

/// <summary>
/// Sets its stats before base.OnEnable, which uses fullHp.
/// </summary>
public class Octopus : Enemy {

	public Octopus()
	{;}
	// Use this for initialization
	public override void OnEnable () {
		fullHp = 100;
		score = 10;
		base.OnEnable ();
	}
}
