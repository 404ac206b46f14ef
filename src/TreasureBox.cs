/*
 * A 50-point enemy that does not walk. After half a second it takes the player as its target, then
 * circles the player at its own height at 10 degrees per second while alive.
 */
using UnityEngine;
using System.Collections;

public class TreasureBox : Enemy {

	public TreasureBox()
	{;}
	// Use this for initialization
	public override void OnEnable () {
		fullHp = 100;
		score = 50;
		m_IsDead = false;
		hp = fullHp;
		StartCoroutine (StartMove(player));
	}

	public override IEnumerator StartMove(Transform player)
	{
		yield return new WaitForSeconds (0.5f);
		this.player = Player.m_Instance.transform;
	}
	
	// Update is called once per frame
	public override void Update () {
		if(!m_IsDead && player != null)
		{
			transform.RotateAround(new Vector3(player.position.x, transform.position.y, player.position.z), Vector3.up, 10 * Time.deltaTime);
		}
	}
}
