/*
 * Drives a pooled enemy that walks toward the player with a NavMeshAgent, carries an optional prop
 * chosen by buff, and pays out score when its hp runs out. OnEnable finds the prop children,
 * starts the move coroutine and resets hp. Revert re-arms an enemy for reuse with a new buff and
 * revives its fragments. ApplyDamage calls Die once; Die collapses surviving fragments, updates
 * the game and enemy manager counters, shows a score popup and hides the object two seconds later.
 * Update ends the game when a living enemy comes within four units of the player.
 */
using UnityEngine;
using System.Collections;

public class Enemy : MonoBehaviour {

    public EnemyFragment[] fragments;

    public int hp;
    public int score;
    public bool m_IsDead=false;

    public SpriteRenderer skeleton;
    public Transform body;
    protected int fullHp;

    public NavMeshAgent agent;
    public Transform player;

    /// <summary>
    /// Prop selector: 1 activates the mask, 2 the shield and 3 the skateboard; 0 or any other value
    /// leaves every prop off.
    /// </summary>
    public int buff=0;
    public EnemyProp mask;
    public EnemyProp skateBoard;
    public EnemyProp shield;
    
    public Animator scoreAnimator;

    public bool isShake;
    public float ShakeCD;
    public float ShakeTimer;
    public float Timer;
    public int numOfMonster;
    public bool isImmune = false;

    public virtual  void OnEnable()
    {
        // Picked anew on each enable, between 5 and 8 seconds.
        ShakeCD = Random.Range(5f, 8f);
        

        // Each prop is found by child name and switched off first, so only the one chosen by buff
        // ends up active.
        if (this.transform.FindChildByName("mask") != null)
        {
            mask = this.transform.FindChildByName("mask").GetComponent<EnemyProp>();
            mask.Deactivate();
        }
        if (this.transform.FindChildByName("shield") != null)
        {
            shield = this.transform.FindChildByName("shield").GetComponent<EnemyProp>();
            shield.Deactivate();
        }
        if (this.transform.FindChildByName("sb") != null)
        {
            skateBoard = this.transform.FindChildByName("sb").GetComponent<EnemyProp>();
            skateBoard.Deactivate();
        }
        if (this.transform.FindChildByName("score") != null)
        {
            scoreAnimator = this.transform.FindChildByName("score").GetComponent<Animator>();
        }

        // The coroutine runs up to its 0.1 second wait right away, so agent is assigned on the
        // next line before MoveToPoint needs it.
        StartCoroutine(StartMove(player));
        agent = this.transform.GetComponent<NavMeshAgent>();
        m_IsDead = false;
        hp = fullHp;

        if (buff != 0)
        { 
            if(buff==1){
                mask.Activate();
            }
             if(buff==2){
                shield.Activate();
            }
             if(buff==3){
                skateBoard.Activate();
                // The skateboard raises agent speed to 1.3 here but to 2 in Revert.
                agent.speed = 1.3f;
            }
         
        }

        

    }

    /// <summary>
    /// Resets the enemy for reuse with buff b: hp goes back to fullHp, every prop is switched off
    /// and then the buff's prop on, each fragment is reverted and the shake timers are zeroed. It
    /// does not restart movement.
    /// </summary>
    public virtual void Revert(int b)
    {
        buff = b;
        m_IsDead=false;
        hp = fullHp;
        if (mask != null)
        {
            mask.Deactivate();
        }
        if (shield != null)
        {
            shield.Deactivate();
        }
        if (skateBoard != null)
        {
            skateBoard.Deactivate();
        }
        if (buff != 0)
        {
            if (buff == 1)
            {
                mask.Activate();
            }
            if (buff == 2)
            {
                shield.Activate();
            }
            if (buff == 3)
            {
                skateBoard.Activate();
                agent.speed = 2f;
            }
        }

        for (int i = 0; i < fragments.Length; i++)
        {
            fragments[i].Revert();
        }
        isShake = false;
        ShakeTimer = 0;
        Timer = 0;
    }

    public virtual  void ApplyDamage(int dm)
    {  
        hp -= dm;

        // The m_IsDead check lets Die run only once, even if later damage keeps hp below zero.
        if (hp <= 0 && !m_IsDead)
        {
            m_IsDead = true;
            Die();
        }

    }
    public virtual void Die()
    {
        GameManager.m_Instance.enemyKilled++;

        // Detached from its parent before scoring, so it no longer moves with it.
        this.transform.SetParent(null);

        // Time bonus from the game manager for this position, added to every payout below.
        int timeScore = GameManager.m_Instance.BonusScore(GameManager.m_Instance.time, transform.position);
 
        for (int i = 0; i < fragments.Length; i++)
        {
            if(!fragments[i].m_IsDead)
                fragments[i].Collapse();
        }

        if (GameManager.m_Instance != null)
        {
            GameManager.m_Instance.enemyNum--;
        }

        if (EnemyManager.m_Instance != null)
        {
            EnemyManager.m_Instance.enemyNum--;
        }

        if (mask != null && mask.isActive)
        {
            mask.Deactivate();
        }

        if (shield != null && shield.isActive)
        {
            shield.Deactivate();
        }

        if (skateBoard != null && skateBoard.isActive)
        {
            skateBoard.Deactivate();
        }
        // Payout is score plus timeScore plus a buff bonus of 10 for the mask, 5 for the shield
        // and 10 for the skateboard. For example, score 20, timeScore 3 and buff 2 show +28 and
        // add 28.
        if (buff == 0)
        {
            KilledByBullet(score + timeScore);
            GameManager.m_Instance.AddScore(score + timeScore);
        }
        //mask
        if (buff == 1)
        {
            KilledByBullet(score + 10 + timeScore);
            GameManager.m_Instance.AddScore(score + 10 + timeScore);
        }

        //shield
        if (buff == 2)
        {
            KilledByBullet(score + 5 + timeScore);
            GameManager.m_Instance.AddScore(score + 5 + timeScore);
        }

        //board
        if (buff == 3)
        {
            KilledByBullet(score + 10 + timeScore);
            GameManager.m_Instance.AddScore(score + 10 + timeScore);
        
        }

		// Leaves two seconds for the score popup before Hide deactivates the object.
		Invoke("Hide", 2);

        TipBoardManager.m_Instance.EnemyDie();
        isShake = false;
        ShakeTimer = 0;
        Timer = 0;
        
    }

    public void KilledByBullet(int s)
    { 
        
        scoreAnimator.transform.GetComponent<TextMesh>().text = "+" + s.ToString();
        scoreAnimator.Play("scorepopup");
    }

    private void Hide()
    {
        this.gameObject._SetActiveRecursively(false);
    }

   

    //Drop down and move
    public void DropAndMove()
    {
        
        // Turns the child named GameObject to 180 degrees about y before the move restarts.
        this.transform.FindChild("GameObject").localEulerAngles = new Vector3(0, 180, 0);

        this.StartCoroutine(StartMove(player));
    }

   
    /// <summary>
    /// Waits 0.1 seconds and then, if still alive, stores the target and sends the agent to where
    /// it is at that moment; the destination is set once, not tracked.
    /// </summary>
    public virtual  IEnumerator StartMove(Transform player)
    {
        yield return new WaitForSeconds(0.1f);
        if (!m_IsDead)
        {
            this.player = player;
            MoveToPoint(player.position);
        }
    }

    public void MoveToPoint(Vector3 point)
    {
        // Skipped when dead, when there is no agent or after the game has ended.
        if (!m_IsDead && agent!=null && !GameManager.m_Instance.isGameEnd)
        {
            agent.SetDestination(point);
        }
    }
    // Update is called once per frame
    public virtual  void Update()
    {
        if (player == null)
        {
            return;
        }
        Shake();
        // Faces the player on the horizontal plane by using its own height as the target's y.
        this.transform.LookAt(new Vector3(player.position.x, this.transform.position.y, player.position.z));
        // Within 4 units, a living enemy stops its agent and calls GameLose unless the game has
        // already ended.
        if (!m_IsDead && Vector3.Distance(this.transform.position, player.position) < 4)
        {
            agent.Stop(true);
            if (!GameManager.m_Instance.isGameEnd)
            {
                GameManager.m_Instance.GameLose();
            }
            
            
        }
	}

    public void Shake()
    { 
    
    }
}
