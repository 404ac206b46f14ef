/*
 * Keeps its object alive across scene loads from its first Start call on.
 */
using UnityEngine;

public class DontDestroy : MonoBehaviour
{
	void Start ()
    {
        DontDestroyOnLoad(gameObject);
	}
}
