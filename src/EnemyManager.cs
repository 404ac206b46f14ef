/*
 * Singleton that spawns survival-mode enemies in sub-waves on a three-second timer. Each sub-wave
 * is a dot-separated record from SurvivalModeManager giving a spawn-point group, cloud or UFO
 * arrival, the enemy type, a count and a buff passed to the enemies. enemyNum is raised by each
 * spawned enemy's numOfMonster and gates spawning against maxEnemyNum. After every sixth sub-wave
 * the timer stops until NextWave is called again. A separate timer plays a random yell sound every
 * 10 to 19 seconds.
 */
using UnityEngine;
using System.Collections;

public class EnemyManager : MonoBehaviour {
	public static EnemyManager m_Instance;

	public int enemyNum = 0;
	public GameMode gameMode = GameMode.none;

	public Transform[] spawnPonts_1;
	public Transform[] spawnPonts_2;
	public Transform[] spawnPonts_3;
	public Transform[] spawnPonts_4;
	public Transform[] spawnPonts_5;
	public Transform[] spawnPonts_6;
	public Transform[] spawnPonts_7;
	public Transform[] spawnPonts_8;
	public Transform[] spawnPonts_9;
	public Transform[] spawnPonts_10;
	private Transform spawnPont;

	public int subWave = 0;
	public int maxEnemyNum = 0;

	private string enemies;
	private int num = 0;
	private int way = 0;
	private int buff = 0;
	private int type = 0;

	public Transform ufoRoot;
	public Transform enemyRoot;

	public GameObject snowmanPrefab;

	void Awake()
	{
		// The first instance wins; a later one keeps running but does not replace m_Instance.
		if(m_Instance == null)
		{
			m_Instance = this;
		}
		enemyNum = 0;
	}

	public enum GameMode
	{
		none,
		stage,
		survival,
	}

	// Use this for initialization
	void Start () 
	{
		if(gameMode == GameMode.survival)
		{
			subWave = 0;
		}

		// Yell reschedules itself, so this starts a loop that runs independently of the waves.
		Invoke("Yell", Random.Range(10, 20));

		NextWave ();
	}

	private void Yell()
	{
		// The integer overload excludes the maximum, so t is 1, 2 or 3.
		int t = Random.Range (1, 4);
		
		xmAudioCtrl.m_Instance.PlaySoundWithVol("yell_" + t.ToString(), 1.0f);
		Invoke("Yell", Random.Range(10, 20));
	}

	public void NextWave()
	{
		// After this, SpawnEnemy keeps rescheduling itself until subWave reaches the next multiple
		// of six.
		Invoke ("SpawnEnemy", 3);
	}

	private void SpawnEnemy()
	{
		if(GameManager.m_Instance.isGameEnd)
			return;

		// In any other mode nothing spawns, and with subWave at 0 the final check does not
		// reschedule.
		if(gameMode == GameMode.survival)
		{
			// The first sub-wave of each block of six brings up the next-wave board, once it is
			// under the cap.
			if(subWave % 6 == 0 && enemyNum < maxEnemyNum)
			{
				TipBoardManager.m_Instance.NextWave();
			}

			// Fields by index are: 0 spawn-point group 1 to 10, 1 arrival way, 2 type, 3 count, 4
			// buff. For example "3.1.2.4.0" spawns four turtles by cloud at a random point of
			// group 3 with buff 0.
			enemies = SurvivalModeManager.m_Instance.subWaves[subWave];
			string[] split = enemies.Split(new char[]{'.'});
			num = int.Parse(split[3]);
			type = int.Parse(split[2]);
			way = int.Parse(split[1]);
			buff = int.Parse(split[4]);
			
			int spawnPoint = int.Parse(split[0]);
			// A group number outside 1 to 10 leaves spawnPont unchanged from the previous
			// sub-wave.
			if(spawnPoint == 1)
				spawnPont = spawnPonts_1[UnityEngine.Random.Range(0, spawnPonts_1.Length)];
			if(spawnPoint == 2)
				spawnPont = spawnPonts_2[UnityEngine.Random.Range(0, spawnPonts_2.Length)];
			if(spawnPoint == 3)
				spawnPont = spawnPonts_3[UnityEngine.Random.Range(0, spawnPonts_3.Length)];
			if(spawnPoint == 4)
				spawnPont = spawnPonts_4[UnityEngine.Random.Range(0, spawnPonts_4.Length)];
			if(spawnPoint == 5)
				spawnPont = spawnPonts_5[UnityEngine.Random.Range(0, spawnPonts_5.Length)];
			if(spawnPoint == 6)
				spawnPont = spawnPonts_6[UnityEngine.Random.Range(0, spawnPonts_6.Length)];
			if(spawnPoint == 7)
				spawnPont = spawnPonts_7[UnityEngine.Random.Range(0, spawnPonts_7.Length)];
			if(spawnPoint == 8)
				spawnPont = spawnPonts_8[UnityEngine.Random.Range(0, spawnPonts_8.Length)];
			if(spawnPoint == 9)
				spawnPont = spawnPonts_9[UnityEngine.Random.Range(0, spawnPonts_9.Length)];
			if(spawnPoint == 10)
				spawnPont = spawnPonts_10[UnityEngine.Random.Range(0, spawnPonts_10.Length)];

			// subWave only advances when under the cap. Otherwise the same record is retried in
			// three seconds, and the return skips the reschedule at the end.
			if(enemyNum < maxEnemyNum)
			{
				subWave++;
				// Way 1 spawns at once behind a cloud effect. Any other value moves the UFO to the
				// spawn point and lets the UFO coroutine place the enemies a second later.
				if(way == 1)
				{
					xmAudioCtrl.m_Instance.PlaySoundWithVol("smoky", 0.3f);
					switch(type)
					{
						case 1:
							for(int i = 0; i < num; i++)
							{
								// For type 1, each enemy's kind is picked independently, with t
								// from 0 to 3. A type outside 1 to 4 spawns nothing, though
								// subWave has already advanced.
								int t = UnityEngine.Random.Range(0, 4);
								switch(t)
								{
									case 0:GenerateEnemy(CacheType.enemy_octopus, spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
										break;
									case 1:GenerateEnemy(CacheType.enemy_bigeye, spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
										break;
									case 2:GenerateEnemy(CacheType.enemy_worm, spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
										break;
									case 3:GenerateEnemy(CacheType.enemy_giant, spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
										break;
								}
							}
							break;
						case 2:
							for(int i = 0; i < num; i++)
							{
								GenerateEnemy(CacheType.enemy_turtle, spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
							}
							break;
						case 3:
							for(int i = 0; i < num; i++)
							{
								GenerateSnowMan(spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
							}
							break;
						case 4:
							for(int i = 0; i < num; i++)
							{
								GenerateEnemy(CacheType.enemy_lizard, spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
							}
							break;
					}
				}	
				else
				{
					ufoRoot.position = spawnPont.position;
					ufoRoot.LookAt(ufoRoot.parent);
					ufoRoot.FindChild("UFO").GetComponent<Animator>().PlayInFixedTime("UFO_idle");
					StartCoroutine("UFO", type);
				}
			}
			else
			{
				Invoke ("SpawnEnemy", 3);
				return;
			}
		}

		// Reached after a spawn. Once subWave hits 6, 12 and so on, the loop pauses, so six
		// sub-waves run three seconds apart and the next block waits for NextWave.
		if(subWave % 6 != 0)
			Invoke ("SpawnEnemy", 3);
	}

	/// <summary>
	/// The coroutine reads num, spawnPont and buff from the fields after its wait. The next
	/// sub-wave only overwrites them three seconds after the launch.
	/// </summary>
	private IEnumerator UFO(int type)
	{
		yield return new WaitForSeconds(1.0f);
		
		xmAudioCtrl.m_Instance.PlaySoundWithVol("spaceShip", 0.5f);
		// The cap is checked again because enemyNum may have grown during the one-second wait.
		if(enemyNum < maxEnemyNum)
		{
			switch(type)
			{
				case 1:
					for(int i = 0; i < num; i++)
					{
						int t = UnityEngine.Random.Range(0, 4);
						switch(t)
						{
							case 0:TeleportEnemy(CacheType.enemy_octopus, spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
								break;
							case 1:TeleportEnemy(CacheType.enemy_bigeye, spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
								break;
							case 2:TeleportEnemy(CacheType.enemy_worm, spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
								break;
							case 3:TeleportEnemy(CacheType.enemy_giant, spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
								break;
						}
					}
					break;
				case 2:
					for(int i = 0; i < num; i++)
					{
						TeleportEnemy(CacheType.enemy_turtle, spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
					}
					break;
				case 3:
					for(int i = 0; i < num; i++)
					{
						TeleportSnowMan(spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
					}
					break;
				case 4:
					for(int i = 0; i < num; i++)
					{
						TeleportEnemy(CacheType.enemy_lizard, spawnPont.position + new Vector3(Random.Range(-5f, 5f), 0, Random.Range(-5f, 5f)), buff);
					}
					break;
			}
		}
		
		yield return new WaitForSeconds(2.0f);
		// This parks the UFO far outside the play area two seconds after the drop.
		ufoRoot.position = new Vector3(-99999, -99999, -99999);	
	}

	/// <summary>
	/// The pooled enemy is counted by its numOfMonster, then placed facing the player, activated
	/// and given its buff through Revert. Its coroutines are stopped before it is moved under
	/// enemyRoot.
	/// </summary>
	private void TeleportEnemy(CacheType enemy, Vector3 position, int b)
	{
		GameObject newenemy = xmCacheManager.m_Instance.Get(enemy);
		enemyNum += newenemy.GetComponent<Enemy>().numOfMonster;

		if (newenemy != null)
		{
			newenemy.transform.position = position;
			newenemy.transform.rotation = new Quaternion (0, 0, 0, 0);
			newenemy.transform.LookAt (Player.m_Instance.transform);
			newenemy._SetActiveRecursively (true);
			newenemy.GetComponent<Enemy>().Revert(b);
			newenemy.GetComponent<Enemy>().StopAllCoroutines();
			// Reparenting under enemyRoot is what puts the enemy in the set of children that
			// EnemyAlert scans.
			newenemy.transform.SetParent(enemyRoot);
		}
	}

	/// <summary>
	/// Same as TeleportEnemy, but with a pooled cloud shown at the same position as the arrival
	/// effect.
	/// </summary>
	public void GenerateEnemy(CacheType enemy, Vector3 position, int b)
	{
		GameObject newenemy = xmCacheManager.m_Instance.Get(enemy);
		enemyNum += newenemy.GetComponent<Enemy>().numOfMonster;
		
		GameObject newcloud = xmCacheManager.m_Instance.Get(CacheType.cloud);
		if (newcloud != null)
		{
			newcloud.transform.position = position;
			newcloud.transform.rotation = new Quaternion (0, 0, 0, 0);
			newcloud.transform.LookAt (Player.m_Instance.transform);
			newcloud._SetActiveRecursively (true);
		}
		if (newenemy != null)
		{
			newenemy.transform.position = position;
			newenemy.transform.rotation = new Quaternion (0, 0, 0, 0);
			newenemy.transform.LookAt (Player.m_Instance.transform);
			newenemy._SetActiveRecursively (true);
			newenemy.GetComponent<Enemy>().Revert(b);
			newenemy.GetComponent<Enemy>().StopAllCoroutines();			
			newenemy.transform.SetParent(enemyRoot);
		}
	}

	/// <summary>
	/// Snowmen are instantiated from snowmanPrefab instead of taken from the cache pool, and are
	/// placed without a call to Revert.
	/// </summary>
	private void TeleportSnowMan(Vector3 position, int b)
	{
		GameObject newenemy = Instantiate(snowmanPrefab);
		enemyNum += newenemy.GetComponent<Enemy>().numOfMonster;

		if (newenemy != null)
		{
			newenemy.transform.position = position;
			newenemy.transform.rotation = new Quaternion (0, 0, 0, 0);
			newenemy.transform.LookAt (Player.m_Instance.transform);
			newenemy._SetActiveRecursively (true);
			newenemy.transform.SetParent(enemyRoot);
		}
	}

	public void GenerateSnowMan(Vector3 position, int b)
	{
		GameObject newenemy = Instantiate(snowmanPrefab);
		enemyNum += newenemy.GetComponent<Enemy>().numOfMonster;
		
		GameObject newcloud = xmCacheManager.m_Instance.Get(CacheType.cloud);
		if (newcloud != null)
		{
			newcloud.transform.position = position;
			newcloud.transform.rotation = new Quaternion (0, 0, 0, 0);
			newcloud.transform.LookAt (Player.m_Instance.transform);
			newcloud._SetActiveRecursively (true);
		}
		if (newenemy != null)
		{
			newenemy.transform.position = position;
			newenemy.transform.rotation = new Quaternion (0, 0, 0, 0);
			newenemy.transform.LookAt (Player.m_Instance.transform);
			newenemy._SetActiveRecursively (true);				
			newenemy.transform.SetParent(enemyRoot);
		}
	}
}
