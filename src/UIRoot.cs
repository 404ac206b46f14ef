/*
 * Empty component with a no-op Start.
 */
using UnityEngine;

public class UIRoot : MonoBehaviour {
	
	void Start () {
	}

}
