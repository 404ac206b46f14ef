/*
 * A 15-point enemy that starts immune and restores its shield pieces on Revert; ShieldController
 * clears the immunity when the shields break.
 */
using UnityEngine;

public class Turtle : Enemy {

	public ShieldController shieldController;

	public Turtle()
	{;}
	// Use this for initialization
	public override void OnEnable () {
		fullHp = 100;
		score = 15;

		isImmune = true;
		base.OnEnable ();
	}

	public override void Revert (int b)
	{
		base.Revert (b);
		shieldController.Revrt();
	}
}
