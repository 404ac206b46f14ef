/*
 * Every half second until the game ends, this finds the child of the enemy root nearest the
 * player. It shows both arrow images while that enemy is within 25 units and hides them otherwise.
 * Start parents this object to the player, hides the arrows and starts the polling coroutine.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class EnemyAlert : MonoBehaviour {

	public Image leftArrow;
	public Image rightArrow;

	private Transform enemyRoot;
	private Transform player;
	private Transform nearestEnemy;
	private Transform tmpEnemy;
	private int enemyNum;

	// Use this for initialization
	void Start () {

		player = Player.m_Instance.transform;
		transform.SetParent(player);

		leftArrow.canvasRenderer.SetAlpha(0);
		rightArrow.canvasRenderer.SetAlpha(0);

		StartCoroutine (FindNearestEnemy());



	}

	private IEnumerator FindNearestEnemy()
	{
		while(!GameManager.m_Instance.isGameEnd)
		{
			yield return new WaitForSeconds(0.5f);
			
			// The root is read from EnemyManager on the first pass, after the first wait rather
			// than in Start. It is only fetched while still null.
			if(enemyRoot == null)
			{
				enemyRoot = EnemyManager.m_Instance.enemyRoot;
			}
			
			enemyNum = enemyRoot.childCount;
			
			if(enemyNum > 0)
			{
				Transform[] enemies = new Transform[enemyNum];
				for(int i = 0; i < enemyNum; i++)
				{
					enemies[i] = enemyRoot.GetChild(i);
				}
				// This is a linear scan seeded with the first child. With children at distances
				// 30, 12 and 18, nearestEnemy ends as the one at 12.
				nearestEnemy = enemies[0];
				if(enemyNum > 1)
				{
					for(int i = 1; i < enemyNum; i++)
					{
						tmpEnemy = enemies[i];
						if(Vector3.Distance(tmpEnemy.position, player.position) < Vector3.Distance(nearestEnemy.position, player.position))
						{
							nearestEnemy = tmpEnemy;
						}
					}
				}

				// Arrows show while the nearest enemy is within 25 units.
				if(Vector3.Distance(nearestEnemy.position, player.position) < 25)
				{
					leftArrow.canvasRenderer.SetAlpha(1);
					rightArrow.canvasRenderer.SetAlpha(1);
				}
				else
				{
					leftArrow.canvasRenderer.SetAlpha(0);
					rightArrow.canvasRenderer.SetAlpha(0);
				}
			}
			else
			{
				Debug.Log(enemyNum);
				leftArrow.canvasRenderer.SetAlpha(0);
				rightArrow.canvasRenderer.SetAlpha(0);
			}
		}
	}
}
