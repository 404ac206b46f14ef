/*
 * Runs one combat area: its child transforms are the spawn points, and it holds a list of waves.
 * Once started, a coroutine spawns those waves for as long as SpawnSystem's current field equals
 * this field's index. When the waves run out and no enemies remain, it asks SpawnSystem to move
 * on. SpawnEnemy takes an enemy from the pools (a snowman is created new), turns it to face the
 * field, starts its move toward the player and adds its count to GameManager's enemy total.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleField : MonoBehaviour {

	private Transform[] spawnPoints;
	public int index;

	public List<SpawnWave> SpawnWaves;
	/// <summary>
	/// Index of the next wave to spawn. It is kept between coroutine runs, so a restarted
	/// StartWaves carries on from where it stopped.
	/// </summary>
	private int nextWave = 0;

	public GameObject snowmanPrefab;

	// Use this for initialization
	void Start () {
		// Child order sets the spawn point numbers that EnemyInfo.spawnPoint refers to. With no
		// children, spawnPoints stays null.
		int num = transform.childCount;
		if(num > 0){
			spawnPoints = new Transform[num];
			for(int i = 0;i < num;i++){
				spawnPoints[i] = transform.GetChild(i);
			}
		}
	}

	public void StartBattle(){
		StartCoroutine(StartWaves());
	}

	/// <summary>
	/// Checks again every 3 s while the player is still on the road, and starts waves only once the
	/// player has arrived.
	/// </summary>
	public void StartNextWave(){
		if(SpawnSystem.m_Instance.onRoad){
			Invoke("StartNextWave",3f);
		}else{
			StartCoroutine(StartWaves());
		}
	}
	
	IEnumerator StartWaves(){
		// Each 7 s tick spawns one wave, unless the enemy count has already reached the cap. After
		// the last wave, the next field (none after the last) is opened only once the count is zero.
		while(SpawnSystem.m_Instance.currentField == index){
			// The wait comes before each spawn, so the first wave appears 7 s after the start.
			yield return new WaitForSeconds(7f);
			if(SpawnSystem.m_Instance.maxEnemyNum <= GameManager.m_Instance.enemyNum){
				continue;
			}
			if(nextWave < SpawnWaves.Count){
				SpawnWaves[nextWave].waveFinished = true;
				foreach(EnemyInfo temp in SpawnWaves[nextWave].enemiesInfo){
					SpawnEnemy(temp.enemyType,spawnPoints[temp.spawnPoint].position,temp.buff);
				}
				nextWave += 1;
			}else{
				if(GameManager.m_Instance.enemyNum == 0 && index + 1 < SpawnSystem.m_Instance.battleFields.Length){
					//Next field
					SpawnSystem.m_Instance.NextBattle();
				}
			}
		}
	}

	public void SpawnEnemy(EnemyType type, Vector3 position,int buff){
		GameObject enemy;
        if(type == EnemyType.random) {
            // The int overload excludes the upper bound, so num is 0 to 3. Case 0 keeps the giant
            // fetched before the switch.
            int num = Random.Range(0, 4);
            enemy = EnemyCacheManager.m_Instance.Get(EnemyType.giant);
            switch (num) {
                case 0: {
                        break;
                    }
                case 1: {
                        enemy = EnemyCacheManager.m_Instance.Get(EnemyType.octopus);
                        break;
                    }
                case 2: {
                        enemy = EnemyCacheManager.m_Instance.Get(EnemyType.worm);
                        break;
                    }
                case 3: {
                        enemy = EnemyCacheManager.m_Instance.Get(EnemyType.bigEye);
                        break;
                    }
            }
        }
        else {
            if (type == EnemyType.snowMan) {
                // Snowmen are not pooled. Each new one is switched off so that it goes through the
                // same activation below as pooled enemies.
                enemy = Instantiate(snowmanPrefab);
                enemy._SetActiveRecursively(false);
            }
            else {
                 enemy = EnemyCacheManager.m_Instance.Get(type);
            }
        }
		enemy.transform.position = position;
		// The target uses the enemy's own height, so it turns only around the vertical axis toward
		// the field's centre.
		enemy.transform.LookAt(new Vector3(transform.position.x,enemy.transform.position.y, transform.position.z));
		enemy._SetActiveRecursively(true);
		enemy.GetComponent<Enemy>().Revert(buff);
		// Clears any move left running from an earlier use of a pooled object before the new move
		// starts.
		enemy.GetComponent<Enemy>().StopAllCoroutines();
		enemy.GetComponent<Enemy>().StartCoroutine(enemy.GetComponent<Enemy>().StartMove(Player.m_Instance.transform));
		enemy.transform.SetParent(SpawnSystem.m_Instance.enemyRoot);
		// Adds numOfMonster rather than 1, so one object may count as several. StartWaves compares
		// this total with maxEnemyNum and with zero.
		GameManager.m_Instance.enemyNum += enemy.GetComponent<Enemy>().numOfMonster;
		SpawnSystem.m_Instance.enemies.Add(enemy);

		// The smoke effect and its sound happen only when the cache returns a cloud.
		GameObject cloud = xmCacheManager.m_Instance.Get(CacheType.cloud);
		if(cloud != null){
			xmAudioCtrl.m_Instance.PlaySoundWithVol("smoky",0.3f);
			cloud.transform.position = position;
			cloud.transform.rotation = new Quaternion(0f,0f,0f,0f);
			cloud.transform.LookAt(Player.m_Instance.transform);
			cloud._SetActiveRecursively(true);
		}
	}

	void OnDrawGizmos() {
		Gizmos.color = Color.blue;
		Gizmos.DrawLine(transform.position,transform.position + Vector3.up * 3);
		Gizmos.DrawSphere(transform.position,1);
	}

}

/// <summary>
/// Serializable so that waves and their enemies can be edited in the Inspector.
/// </summary>
[System.Serializable]
public class SpawnWave{
	public bool waveFinished = false;
	public List<EnemyInfo> enemiesInfo;
}

[System.Serializable]
public class EnemyInfo{
	public EnemyType enemyType;
	/// <summary>
	/// Index into the field's child transforms, in child order.
	/// </summary>
	public int spawnPoint;
	public int buff;
}
