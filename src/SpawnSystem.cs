/*
 * A single object that runs the battle fields in order and moves the player between them.
 * NextBattle shows an arrow and advances currentField. MoveToNextPoint then turns off shooting and
 * sends cameraRoot's NavMeshAgent to the new field, while that field waits for onRoad to clear.
 * Update keeps the camera and the agent in step. Near the field it plays the end animation and
 * turns shooting back on 2 s later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SpawnSystem : MonoBehaviour {
	public BattleField[] battleFields;
	[HideInInspector]
	public int currentField = 0;
	public int maxEnemyNum;
	public static SpawnSystem m_Instance;
	public Transform enemyRoot;

	public GameObject[] arrows;

	public Transform cameraRoot;
	public Transform m_Camera;
	public bool onRoad = false;

	private NavMeshAgent playerAgent;
	private Animator animator;

	public List<GameObject> enemies;

	// Use this for initialization
	void Start () {
		m_Instance = this;
		//start spawn
		battleFields[currentField].StartBattle();
		//disable arrows
		foreach(GameObject temp in arrows){
			temp._SetActiveRecursively(false);
		}
		// With no rig assigned, it takes GameManager's CameraRoot child and unparents it, so that
		// the agent moves it on its own.
		if(cameraRoot == null){
			cameraRoot = GameManager.m_Instance.transform.FindChild("CameraRoot");
			m_Camera = GameManager.m_Instance.transform;
			cameraRoot.SetParent(null);
		}
		playerAgent = cameraRoot.GetComponent<NavMeshAgent>();

		if(animator == null){
			animator = GameObject.Find("WeaponRoot/Weapons").GetComponent<Animator>();
		}
	}

	public void NextBattle(){
		//enable current arrow		
		if(currentField < arrows.Length){
			arrows[currentField]._SetActiveRecursively(true);
		}

		currentField += 1;
		TipBoardManager.m_Instance.ShowEnemyAmount();
	}

	public void MoveToNextPoint(){
		GameManager.m_Instance.canShoot = false;
		StartCoroutine(Idle());
		onRoad = true;
		// This uses currentField as NextBattle has already advanced it, so NextBattle must come
		// first.
		playerAgent.SetDestination(battleFields[currentField].transform.position);
		battleFields[currentField].StartNextWave();
	}

	IEnumerator Idle()
	{
		Player.m_Instance.currentWeapon.laser.enabled = false;
		yield return new WaitForSeconds(1f);
		animator.PlayInFixedTime("ScreenShotStart");
		yield return new WaitForSeconds(0.45f);
		animator.PlayInFixedTime("ScreenShotIdle");
		yield return new WaitForSeconds(0.4f);
	}

	/// <summary>
	/// Local position put back on the weapon animator's object when shooting resumes.
	/// </summary>
	private Vector3 _position = new Vector3(-14.74f,1.987718f,1.079368f);

	void SetPosition()
	{
		animator.transform.localPosition = _position;
	}

	void ActivateShoot(){
		onRoad = false;
		GameManager.m_Instance.canShoot = true;
		animator.PlayInFixedTime("New State");
		if(GlobalValue.isHandelModel){
			Player.m_Instance.currentWeapon.laser.enabled = true;
		}
		SetPosition();
	}

	void Update () {
		// While standing, the rig follows the camera. On the road, the camera follows the agent.
		if(!onRoad){
			if(m_Camera != null){
				cameraRoot.position = m_Camera.position;
			}
		}
		if(onRoad){
			m_Camera.position = cameraRoot.position;
		}
		if(!GameManager.m_Instance.canShoot){
			if(Vector3.Distance(playerAgent.transform.position, battleFields[currentField].transform.position) < 3f){
				// Stops the end animation from being restarted, and ActivateShoot from being
				// queued again, while it is already playing.
				if(!animator.GetCurrentAnimatorStateInfo(0).IsName("ScreenShotEnd")){
					animator.PlayInFixedTime("ScreenShotEnd");
					Invoke("ActivateShoot",2f);
				}
			}
		}

		if(Input.GetKeyDown(KeyCode.Space)){
		}
	}
}
