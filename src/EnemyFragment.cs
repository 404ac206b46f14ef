/*
 * A breakable piece of an enemy that takes hits and passes the damage on to its main body. When
 * its hit points run out it detaches and flies off in a random arc until it touches ground, then
 * hides two seconds later. Hits on the head or body go first to the main body's mask or shield
 * while that cover is active. Revert puts the piece back under its saved parent and local position
 * so the enemy can be reused.
 */
using UnityEngine;

public class EnemyFragment : MonoBehaviour
{
	public bool m_IsDead = false;
	public bool m_IsFlying = false;

	public FragmentType fragmentType;
	public Enemy mainBody;

	protected Vector3 originalPosition;
	public int hp = 10;
	public Transform Parent;

	private Vector3 thisPosition;
	private Vector3 dirX;
	private float speedy;
	private float speedx;
	private float rotx;
	private float roty;

	private Ray aray;
	private RaycastHit ahit;

	/// <summary>
	/// These values are captured once, so Revert can restore the piece after Collapse has
	/// unparented it.
	/// </summary>
	private void Awake()
	{
		Parent = transform.parent;
		originalPosition = transform.localPosition;
	}

	public virtual void Revert()
	{
		transform.parent = Parent;
		transform.localPosition = originalPosition;
		transform.localRotation = Quaternion.identity;

		m_IsDead = false;
		m_IsFlying = false;
		hp = 10;
		gameObject._SetActiveRecursively (true);
	}

	public virtual void ApplyDamage(int dm)
	{
		if(m_IsDead)
			return;

		Player.m_Instance.audioCtrl.PlaySoundWithVol("shot",1);
		// A head hit with an active mask, or a body hit with an active shield, only lowers that
		// cover's hp by one, whatever dm is. The cover collapses at exactly zero, and neither the
		// fragment nor the main body takes damage.
		if(fragmentType == FragmentType.Head && mainBody.mask != null && mainBody.mask.isActive == true)
		{
			mainBody.mask.hp--;
			if(mainBody.mask.hp == 0)
				mainBody.mask.Collapse();
		}
		else if(fragmentType == FragmentType.Body && mainBody.shield != null && mainBody.shield.isActive == true)
		{
			mainBody.shield.hp--;
			if(mainBody.shield.hp == 0)
				mainBody.shield.Collapse();
		}
		else if(mainBody.isImmune == false)
		{
			hp -= dm;
			mainBody.ApplyDamage(dm);
			if(hp <= 0 && !m_IsDead)
				Collapse();
		}
	}

	public void Collapse()
	{	
		transform.parent = null;
		thisPosition = transform.position;

		dirX = new Vector3(Random.Range(-3f, 3f), Random.Range(-3f, 3f), Random.Range(-3f, 3f));
		speedy = 2.0f;
		speedx = Random.Range(1.0f, 2.0f);
		rotx = Random.Range(0, 90);
		roty = Random.Range(0, 90);

		m_IsDead = true;
		m_IsFlying = true;
		
		Invoke ("HideFragment", 2);
	}

	private void HideFragment()
	{
		// This is checked because Revert may have brought the piece back before this delayed call
		// runs.
		if(m_IsDead)
		{
			gameObject._SetActiveRecursively(false);
			m_IsFlying = false;
		}
	}

	void Update()
	{
		if(m_IsFlying)
		{
			transform.Translate(dirX * speedx * Time.deltaTime, Space.World);

			transform.Translate(Vector3.up * speedy * Time.deltaTime, Space.World);
			transform.Rotate(new Vector3(rotx, roty, 0) * Time.deltaTime);
			// Falling arc: speedy starts at 2 and loses 10 per second, so the rise turns into a
			// fall after 0.2 seconds.
			speedy -= 10.0f * Time.deltaTime;

			aray = new Ray(transform.position, transform.up * -0.2f);
			if(Physics.Raycast(aray, out ahit, 0.2f) && ahit.collider.gameObject.name == "ground"){
				transform.rotation = new Quaternion(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
				m_IsFlying = false;
			}
		}
	}
}
