/*
 * A detachable piece with its own hit points. Collapse unparents it, turns its collider on and
 * sends it flying under gravity until it touches ground. Two seconds later it is moved far away
 * and deactivated. Activate and Revert put it back under its original parent at full hp with the
 * collider off.
 */
using UnityEngine;

public class EnemyProp : MonoBehaviour {

	private Vector3 originalPosition;
	private Transform Parent;
	public bool m_IsFlying;
	public int hp;
	private int fullHp;
	
	public bool isActive;

	private Vector3 thisPosition;
	private Vector3 dirX;
	private float speedy;
	private float speedx;
	
	private Ray aray;
	private RaycastHit ahit;

	// Use this for initialization
	void Awake () {
		Parent = transform.parent;
		// fullHp is whatever hp holds when the object wakes, and Revert restores that value.
		fullHp = hp;
		originalPosition = transform.localPosition;
	}

	public void Activate()
	{
		gameObject._SetActiveRecursively (true);
		Revert ();
	}

	public void Deactivate()
	{
		gameObject._SetActiveRecursively (false);
		isActive = false;
	}

	public void Revert()
	{
		transform.GetComponent<MeshCollider>().enabled = false;
		transform.parent = Parent;
		transform.localPosition = originalPosition;
		transform.localRotation = Quaternion.identity;
		
		isActive = true;
		hp = fullHp;
	}

	public void Collapse()
	{	
		isActive = false;
		transform.GetComponent<MeshCollider>().enabled = true;
		transform.parent = null;
		thisPosition = transform.position;
		
		dirX = new Vector3(Random.Range(-3f, 3f), Random.Range(-3f, 3f), Random.Range(-3f, 3f));
		speedy = 2.0f;
		speedx = UnityEngine.Random.Range(1.0f, 2.0f);
		
		m_IsFlying = true;
		
		Invoke ("HideFragment", 2);
	}
	
	private void HideFragment()
	{
		transform.localPosition = new Vector3(99999, -99999, 99999);
		m_IsFlying = false;
		Deactivate();
	}
	// Update is called once per frame
	void Update () {
		if(m_IsFlying)
		{
			// Unlike EnemyFragment, these translations use local space, so the drift follows the
			// piece's own rotation.
			transform.Translate(dirX * speedx * Time.deltaTime);		
			transform.Translate(Vector3.up * speedy * Time.deltaTime);
			speedy -= 10.0f * Time.deltaTime;
			
			aray = new Ray(transform.position, transform.up * -0.2f);
			if(Physics.Raycast(aray, out ahit, 0.2f) && ahit.collider.gameObject.name == "ground"){
				transform.rotation = new Quaternion(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
				m_IsFlying = false;
			}
		}
	}
}
