/*
 * An enemy worth 15 points that toggles between immune and vulnerable every three seconds. It
 * swaps every fragment's material to show the state: material_2 while immune, material_1 while
 * vulnerable. OnEnable and Revert both restart it immune with the timer at zero.
 */
using UnityEngine;

public class Lizard : Enemy {

	public Material material_1;
	public Material material_2;

	private float timer;

	public override void OnEnable()
	{
		fullHp = 100;
		score = 15;	

		base.OnEnable ();	
		isImmune = true;
		foreach(EnemyFragment f in fragments)
		{
			f.GetComponent<MeshRenderer>().material = material_2;
		}
		timer = 0;
	}

	public override void Revert (int b)
	{
		base.Revert (b);
		isImmune = true;
		foreach(EnemyFragment f in fragments)
		{
			f.GetComponent<MeshRenderer>().material = material_2;
		}
		timer = 0;
	}

	public override void Update()
	{
		base.Update ();
		timer += Time.deltaTime;
		if(timer > 3)
		{
			ChangeState ();
		}
	}

	private void ChangeState()
	{
		timer = 0;
		if(isImmune)
		{
			isImmune = false;
			foreach(EnemyFragment f in fragments)
			{
				f.GetComponent<MeshRenderer>().material = material_1;
			}
		}
		else
		{
			isImmune = true;
			foreach(EnemyFragment f in fragments)
			{
				f.GetComponent<MeshRenderer>().material = material_2;
			}
		}
	}
}
