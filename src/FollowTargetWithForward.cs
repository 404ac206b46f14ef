/*
 * Each frame, places this object at the target's position plus a fixed offset, without changing
 * its rotation.
 */
using UnityEngine;
public class FollowTargetWithForward : MonoBehaviour
{
    public Transform target;
    public Vector3 offset = new Vector3(0f, -.72f, 0f);
    public Vector3 targetpos = Vector3.zero;
    public float offsetY = 1.1f;

    /// <summary>
    /// LateUpdate runs after every Update, so any move the target made in Update this frame is
    /// already applied.
    /// </summary>
    private void LateUpdate()
    {
        targetpos = target.position + offset;
        transform.position = targetpos;
    }
}
