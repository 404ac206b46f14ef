/*
 * Deactivates its object time seconds after each enable, leaving it available for reuse.
 */
using UnityEngine;

public class SelfHide : MonoBehaviour {
    public float time;
    
    private void OnEnable()
    {
        Invoke("HideSelf", time);
    }

    private void HideSelf()
    {
        this.gameObject._SetActiveRecursively(false);
    }
}
