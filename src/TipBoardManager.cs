/*
 * Runs the in-game tip board for enemies left, wave and elapsed seconds. In stage mode the enemy
 * count is filled 0.1 seconds after Awake from the current field's waves. EnemyDie calls GameWin
 * when the count reaches zero on the last field. In survival mode Update starts the next wave
 * whenever the count is at or below zero, and snowmen count as three enemies in both modes.
 */
using UnityEngine;
using UnityEngine.UI;
public class TipBoardManager : MonoBehaviour {
	public static TipBoardManager m_Instance;

	public Text score_text;
	public Text enemies_text;
    public Text wave_text;
    public Text time_text;

    public int enemiesLeft;
    
	public int wave;
    public int spawnWave;
    
    private float time;
	void Awake(){
		if (m_Instance == null) {
			m_Instance = this;
		}

		// When this runs, SpawnSystem.m_Instance may still be null, and then nothing is counted.
		Invoke ("ShowEnemyAmount", 0.1f);
	}

	public void ShowEnemyAmount(){
        if(GameManager.m_Instance.gameMode == GameManager.GameMode.stage && SpawnSystem.m_Instance != null){
            foreach(SpawnWave w in SpawnSystem.m_Instance.battleFields[SpawnSystem.m_Instance.currentField].SpawnWaves){
                foreach (EnemyInfo enemy in w.enemiesInfo) {
                    if(enemy.enemyType == EnemyType.snowMan){
                        enemiesLeft += 3;
                    }else{
                    enemiesLeft += 1;
                    }
                }
            }
            
            
            enemies_text.text = enemiesLeft.ToString ();
            if(csLocalizationManager.instance.m_CurrentLanguage == SystemLanguage.English){
            // Fields are shown 1-based, so currentField 0 of 3 reads Zone 1/3.
            wave_text.text = "Zone "+(SpawnSystem.m_Instance.currentField+1)+"/"+SpawnSystem.m_Instance.battleFields.Length;
            }else{
            wave_text.text = "据点 "+(SpawnSystem.m_Instance.currentField+1)+"/"+SpawnSystem.m_Instance.battleFields.Length;
            }
            wave_text.transform.parent.GetComponent<Animator>().PlayInFixedTime("waveText");
        }
	}

	public void EnemyClear(){
		enemiesLeft = 0;
		enemies_text.text = enemiesLeft.ToString ();
	}

	public void EnemyDie(){
		enemiesLeft -= 1;
		enemies_text.text = enemiesLeft.ToString ();
        if(GameManager.m_Instance.gameMode == GameManager.GameMode.stage){
        // Reaching zero only wins on the last field, where currentField+1 equals the field count.
        if(enemiesLeft == 0 && SpawnSystem.m_Instance.currentField +1 == SpawnSystem.m_Instance.battleFields.Length){
            GameManager.m_Instance.GameWin();
        }
        }
	}
	
	// 敌人类型加权计数
	int WaveEnemy(int type , int num){
		switch (type) {
		case 3: return num * 3;
		default:
			return num;
		}
	}
	
	public void NextWave(){
		wave += 1;
		spawnWave += 1;
		
		// Past the last defined wave, spawnWave returns to 5. For example, with 8 waves, wave 9
		// reuses entry index 4 while the displayed wave keeps counting.
		if(spawnWave > SurvivalSpwan.m_Instance.survivalWavs.Count){
			spawnWave = 5;
		}
		if(csLocalizationManager.instance.m_CurrentLanguage == SystemLanguage.English){
            wave_text.text = "Wave "+wave.ToString();
        }else{
            wave_text.text = "第 "+wave.ToString()+" 波";
        }
        wave_text.transform.parent.GetComponent<Animator>().PlayInFixedTime("waveText");
		foreach (SurvivalSubWave subwave in SurvivalSpwan.m_Instance.survivalWavs[spawnWave - 1].subWaves) {
            if (subwave.enemyType == EnemyType.snowMan)
            {
                enemiesLeft += subwave.count * 3;
            }
            else
            {
                enemiesLeft += subwave.count;
            }
		}
		enemies_text.text = enemiesLeft.ToString ();
	}

	void Update(){
		time += Time.deltaTime;
		time_text.text = time.ToString ("0");
		
		// enemiesLeft starts at 0, so the first survival wave begins once time passes one second.
		if(enemiesLeft <= 0 && GameManager.m_Instance.gameMode == GameManager.GameMode.survival && time > 1f){
					EnemyClear ();
					NextWave ();
		}
	}

}
