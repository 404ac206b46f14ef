/*
 * Sends this object's NavMeshAgent once, at Start, toward where cameraT is at that moment; later
 * camera moves are not followed.
 */
using UnityEngine;

public class NavTest : MonoBehaviour
{
    NavMeshAgent agent;
    public Transform cameraT;
	// Use this for initialization
	void Start ()
    {
        agent = transform.GetComponent<NavMeshAgent>();
        agent.SetDestination(cameraT.position);
	}
	
	void Update ()
    {
	}
}
