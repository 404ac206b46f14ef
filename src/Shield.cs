/*
 * A shield piece that has one hit point after Revert. Damage that brings it to zero collapses the
 * whole ShieldController, not only this piece.
 */
using UnityEngine;

public class Shield : EnemyFragment {

	public ShieldController shield;

	private void Awake()
	{
		Parent = transform.parent;
		originalPosition = transform.localPosition;
	}

	public override void ApplyDamage(int dm)
	{
		if(m_IsDead)
			return;

		hp -= dm;
		if(hp <= 0 && !m_IsDead)
			shield.Collapse();
	}

	public override void Revert ()
	{
		transform.parent = Parent;
		transform.localPosition = originalPosition;
		transform.localRotation = Quaternion.identity;
		
		m_IsDead = false;
		hp = 1;
		gameObject._SetActiveRecursively (true);
	}
}
