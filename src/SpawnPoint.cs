/*
 * Editor gizmo that draws a spawn point as a red sphere, with a line to its parent.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour {
	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position,transform.parent.position);
		Gizmos.DrawLine(transform.position,transform.position + Vector3.up * 3);
		Gizmos.DrawSphere(transform.position,1);
	}
}
