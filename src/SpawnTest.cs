/*
 * Each left click clones target at a random x and z; the integer Random.Range excludes its
 * maximum, so each value lies from 8 to 19.
 */
using UnityEngine;

public class SpawnTest : MonoBehaviour
{
    public GameObject target;

	void Start ()
    {
	}
	void Update ()
    {
	    if (Input.GetMouseButtonDown(0))
        {
            Instantiate(target,new Vector3(Random.Range(8,20),0,Random.Range(8,20)),target.transform.rotation);
        }
	}
}
