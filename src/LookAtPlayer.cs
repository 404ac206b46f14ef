using UnityEngine;

/// <summary>
/// Turns this object to face the player every frame.
/// </summary>
public class LookAtPlayer : MonoBehaviour {

	private Transform player;

	// Use this for initialization
	void Start () {

		// Player.m_Instance must exist before this Start runs.
		player = Player.m_Instance.GetComponent<Transform> ();
	
	}
	
	// Update is called once per frame
	void Update () {

		transform.LookAt (player);
	
	}
}
