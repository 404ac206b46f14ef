using UnityEngine;

/// <summary>
/// Relies entirely on CanvasBase behaviour for the tutorial canvas.
/// </summary>
public class TutorialManager : CanvasBase {
    
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
