/*
 * Runs survival mode: a coroutine checks every six seconds whether to spawn the next sub-wave of
 * the current wave. Each sub-wave places its enemies on distinct random spawn points of one squad.
 * SpawnEnemy takes enemies from the enemy cache, or builds snowmen fresh, then resets them and
 * starts them moving toward the player. It parents them under enemyRoot, which GameManager moves
 * on pause, and adds their monster count to GameManager.enemyNum. The D key clears every spawned
 * enemy at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SurvivalSpwan : MonoBehaviour
{
    public SurvivalSquad[] Squads;
    public  int maxEnemyNum;
    public static SurvivalSpwan m_Instance;
    public Transform enemyRoot;
    int[] postionIndex;
    public GameObject snowmanPrefab;
    public List<SurvivalWave> survivalWavs;
    public List<GameObject> enemies;
    SurvivalWave currentWave;
    int nextWave = 0;
    int nextSubWave = 0;
    void Start()
    {
        m_Instance = this;
        currentWave = survivalWavs[0];
        // Overrides any inspector value, so a sub-wave may spawn only while fewer than 15 enemies
        // are counted.
        maxEnemyNum = 15;
        StartCoroutine(NextSubWave());
    }
    IEnumerator NextSubWave()
    {
        while (nextWave <= survivalWavs.Count)
        {

            yield return new WaitForSeconds(6f);

            if (GameManager.m_Instance.enemyNum < maxEnemyNum && nextWave <= survivalWavs.Count)
            {
                // The first sub-wave of a wave waits until no enemies remain; later sub-waves only
                // need the count to be under maxEnemyNum.
                if (nextSubWave == 0)
                {

                    if (GameManager.m_Instance.enemyNum == 0)
                    {
                        GenerateSubWave(currentWave.subWaves[nextSubWave]);
                        currentWave.subWaves[nextSubWave].subWaveFinished = true;
                        nextSubWave += 1;
                    }
                }
                else
                {
                    GenerateSubWave(currentWave.subWaves[nextSubWave]);
                    currentWave.subWaves[nextSubWave].subWaveFinished = true;
                    nextSubWave += 1;
                }

                if (nextSubWave == currentWave.subWaves.Count)
                {

                    nextWave += 1;
                    if (nextWave >= survivalWavs.Count)
                    {
                        // After the last wave, nextWave jumps to index 4, so play cycles from
                        // there. With six waves, waves 4 and 5 then alternate; with exactly four,
                        // the last wave repeats; with fewer than four, the loop ends.
                        nextWave = 4;

                    }
                    currentWave.waveFinished = true;

                    if (nextWave < survivalWavs.Count)
                    {                            
                        currentWave = survivalWavs[nextWave];
                    }
                    nextSubWave = 0;
                }
            }
        }
    }
    public void GenerateSubWave(SurvivalSubWave subWave)
    {

        // A fresh all-zero marker array for each sub-wave; GetGeneratePoint marks a point with 1
        // once it is used, so a sub-wave's count must not exceed the squad's spawn points.
        postionIndex = new int[Squads[subWave.squad].spawnPoints.Length];
        for (int i = 0; i < subWave.count; i++)
        {
            SpawnEnemy(subWave.enemyType, Squads[subWave.squad].spawnPoints[GetGeneratePoint()].position, subWave.buff);
        }


    }
    int GetGeneratePoint()
    {
        // Draws a point at random and retries recursively if it is already used, so each call
        // returns a point not yet taken in this sub-wave.
        int rad = UnityEngine.Random.Range(0, postionIndex.Length);
        if (postionIndex[rad] == 0)
        {
            postionIndex[rad] = 1;
            return rad;
        }
        else
        {
            return GetGeneratePoint();
        }

    }
    public void SpawnEnemy(EnemyType type, Vector3 position, int buff)
    {

        GameObject go;
        if (type == EnemyType.random)
        {
            // Four outcomes: 0 keeps the giant fetched first, 1 gives octopus, 2 gives worm and 3
            // gives big eye.
            int ran = UnityEngine.Random.Range(0, 4);
            go = EnemyCacheManager.m_Instance.Get(EnemyType.giant);
            if (ran == 1)
            {
                go = EnemyCacheManager.m_Instance.Get(EnemyType.octopus);
            }
            else if (ran == 2)
            {
                go = EnemyCacheManager.m_Instance.Get(EnemyType.worm);

            }

            else if (ran == 3)
            {
                go = EnemyCacheManager.m_Instance.Get(EnemyType.bigEye);

            }


        }
        else
        {
            if (type == EnemyType.snowMan)
            {
                // Snowmen are instantiated fresh instead of coming from the cache, and start
                // inactive like cached objects.
                go = Instantiate(snowmanPrefab);
                go._SetActiveRecursively(false);
            }
            else
            {
                go = EnemyCacheManager.m_Instance.Get(type);
            }


        }
        go.transform.position = position;
        // Faces the spawner horizontally; the target keeps the enemy's own height, so the enemy
        // does not tilt.
        go.transform.LookAt(new Vector3(transform.position.x, go.transform.position.y, transform.position.z));
        go._SetActiveRecursively(true);
        go.GetComponent<Enemy>().Revert(buff);
        // Coroutines left on a reused enemy are stopped before the new move starts. The move
        // coroutine runs on the enemy, so the next reuse stops it too.
        go.GetComponent<Enemy>().StopAllCoroutines();
        go.GetComponent<Enemy>().StartCoroutine(go.GetComponent<Enemy>().StartMove(Player.m_Instance.transform));
        go.transform.SetParent(enemyRoot);

        // numOfMonster lets one spawned object count as several enemies toward the limit.
        GameManager.m_Instance.enemyNum += go.GetComponent<Enemy>().numOfMonster;
        enemies.Add(go);

        var effect = xmCacheManager.m_Instance.Get(CacheType.cloud);
        if (effect != null)
        {
            xmAudioCtrl.m_Instance.PlaySoundWithVol("smoky", 0.3f);
            effect.transform.position = position;
            effect.transform.rotation = new Quaternion(0, 0, 0, 0);
            effect.transform.LookAt(Player.m_Instance.transform);
            effect._SetActiveRecursively(true);
        }

    }
    void Update()
    {
        // D despawns all tracked enemies by unparenting and deactivating them, then empties the
        // list, zeroes the count and tells the tip board.
        if (Input.GetKeyDown(KeyCode.D))
        {
            foreach (var t in enemies)
            {
                t.transform.SetParent(null);
                t._SetActiveRecursively(false);
            }
            enemies.Clear();
            GameManager.m_Instance.enemyNum = 0;
            TipBoardManager.m_Instance.EnemyClear();
        }        
    }

}
/// <summary>
/// Serialized wave data edited in the inspector; NextSubWave sets the finished flags as each part
/// spawns.
/// </summary>
[System.Serializable]
public class SurvivalWave
{
    public bool waveFinished;
    public List<SurvivalSubWave> subWaves;
}
[System.Serializable]
public class SurvivalSubWave
{
    public bool subWaveFinished;
    public int count;
    public int squad;
    public EnemyType enemyType;
    public int buff;
}
