/*
 * An enemy that resets its health on enable with its NavMeshAgent turned off; SnowMan turns the
 * agent back on when it releases it.
 */
using UnityEngine;

public class Nunu : Enemy {

	public override void OnEnable()
	{
		fullHp = 100;
		score = 10;
		
		agent = transform.GetComponent<NavMeshAgent>();
		agent.enabled = false;
		
		m_IsDead = false;
		hp = fullHp;
		
		if(transform.FindChildByName("score") != null)
		{
			scoreAnimator = transform.FindChildByName("score").GetComponent<Animator>();
		}
	}
}
