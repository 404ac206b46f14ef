/*
 * Moves the object along its local forward axis at speed units per second, with its height locked
 * to its start value. It plays the start, idle and end animations at 1, 1.45 and 6.45 seconds.
 */
using UnityEngine;
using System.Collections;

public class ScreenShotMove : MonoBehaviour
{
    public float speed;
    float y;
    public Animator animator;
	void Start ()
    {
        y = transform.position.y;
        StartCoroutine(Idle());
	}
	void Update ()
    {

        transform.position = new Vector3(transform.position.x, y, transform.position.z);

        transform.Translate(Vector3.forward * speed * Time.deltaTime);
	}
    IEnumerator Idle()
    {
        yield return new WaitForSeconds(1f);
        animator.PlayInFixedTime("ScreenShotStart");
        yield return new WaitForSeconds(0.45f);
        animator.PlayInFixedTime("ScreenShotIdle");
        yield return new WaitForSeconds(5f);
        animator.PlayInFixedTime("ScreenShotEnd");
    }


}
