/*
 * Groups an enemy's shield pieces. Start turns off the main body's fragment colliders while the
 * shields stand. Collapse breaks every shield, clears the body's immunity, sets its agent speed to
 * 1.2 and re-enables those colliders.
 */
using UnityEngine;

public class ShieldController : MonoBehaviour {

	public Enemy mainBody;
	public Shield[] shields;

	// Use this for initialization
	void Start () {
		foreach(EnemyFragment f in mainBody.fragments)
		{
			f.GetComponent<MeshCollider>().enabled = false;
		}	
	}

	public void Collapse()
	{
		foreach(Shield s in shields)
		{
			s.Collapse();
		}
		mainBody.isImmune = false;
		mainBody.agent.speed = 1.2f;
		foreach(EnemyFragment f in mainBody.fragments)
		{
			f.GetComponent<MeshCollider>().enabled = true;
		}	
	}

	public void Revrt()
	{
		foreach(Shield s in shields)
		{
			s.Revert();
		}
	}
}
