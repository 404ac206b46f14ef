/*
 * Destroys its object time seconds after each enable.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour {
    public float time;
    
    private void OnEnable()
    {
        Invoke("HideSelf", time);
    }

    private void HideSelf()
    {
        Destroy(this.gameObject);
    }
}
