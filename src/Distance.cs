/*
 * Logs this object's distance to the player once, at Start; Player.m_Instance must already be set
 * by then.
 */
using UnityEngine;

public class Distance : MonoBehaviour
{
	void Start ()
    {
        Debug.Log(Vector3.Distance(transform.position, Player.m_Instance.transform.position));
	}
	
}
