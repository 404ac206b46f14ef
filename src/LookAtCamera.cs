/*
 * Each frame turns to face the player and scales by distance over 25, so at 50 units the scale is
 * 2 and the apparent size stays steady.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
	void Start ()
    {
        player = Player.m_Instance.transform;
	}

    Transform player;
	float scale;
	void Update ()
    {
        scale = Vector3.Distance(transform.position, player.position)/25;
        transform.LookAt(player);

        transform.localScale = new Vector3(scale,scale,scale);
	}
}
