/*
 * An enemy fragment whose destruction advances the spawn system to its next point and hides its
 * whole object.
 */
using UnityEngine;

public class Arrow : EnemyFragment {

	public override void ApplyDamage (int dm) {
        if (m_IsDead)
        {
            return;
        }
        hp -= dm;

        if (hp <= 0 && !m_IsDead)
        {
            SpawnSystem.m_Instance.MoveToNextPoint();
            this.gameObject._SetActiveRecursively(false);


        }
	}
}
