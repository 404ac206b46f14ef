/*
 * An enemy that carries two other enemies and starts chasing the player on enable. On death it
 * moves both under the current mode's enemy root and enables their agents. Half a second later it
 * hands them its player target and calls their DropAndMove.
 */
using UnityEngine;

public class SnowMan : Enemy {

	public Enemy nunu_1;
	public Enemy nunu_2;

	public override void OnEnable()
	{
		fullHp = 100;
		score = 10;
		
		agent = transform.GetComponent<NavMeshAgent>();
		StartCoroutine(StartMove(Player.m_Instance.transform));
		
		m_IsDead = false;
		hp = fullHp;
		
		if(transform.FindChildByName("score") != null)
		{
			scoreAnimator = transform.FindChildByName("score").GetComponent<Animator>();
		}
	}

	public override void Die ()
	{
		
		base.Die ();
		
		if(GameManager.m_Instance.gameMode == GameManager.GameMode.stage)
		{
			nunu_1.transform.SetParent(SpawnSystem.m_Instance.enemyRoot);
			nunu_2.transform.SetParent(SpawnSystem.m_Instance.enemyRoot);	
		}
		else
		{
			nunu_1.transform.SetParent(SurvivalSpwan.m_Instance.enemyRoot);
			nunu_2.transform.SetParent(SurvivalSpwan.m_Instance.enemyRoot);	
		}
		
		nunu_1.agent.enabled = true;
		nunu_2.agent.enabled = true;
		
		Invoke("NunuMove", 0.5f);
	}
	
	private void NunuMove()
	{
		nunu_1.player = this.player;
		nunu_2.player = this.player;
		nunu_1.DropAndMove();
		nunu_2.DropAndMove();
		
		
	}
}
