/*
 * Collects its child transforms as spawn points at Start, replacing any inspector array when it
 * has children. It marks itself in the scene view with a blue sphere and a three-unit upward line.
 */
using UnityEngine;

public class SurvivalSquad : MonoBehaviour
{

    public int index;
    public Transform[] spawnPoints;

	void Start ()
    {
        int tChildCount = transform.childCount;

        if (tChildCount > 0)
        {
            spawnPoints = new Transform[tChildCount];
            for (int i = 0; i < tChildCount; i++)
            {
                spawnPoints[i] = transform.GetChild(i);
            }
        }

    }
    void OnDrawGizmos()
    {

        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position, transform.position + Vector3.up * 3);
        Gizmos.DrawSphere(transform.position, 1);

    }
   
}
