// Stand-in for the in-game log viewer asset (Reporter) that ReporterGUI draws: it keeps every
// message that reaches Application.logMessageReceived while enabled and draws them as boxes.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour {

	const float lineHeight = 20f;
	const float lineWidth = 800f;

	/// <summary>The messages received while enabled, oldest first.</summary>
	public List<string> messages = new List<string>();

	/// <summary>How many lines OnGUIDraw has drawn in all, over every call.</summary>
	public int linesDrawn = 0;

	void OnEnable() {
		Application.logMessageReceived += HandleLog;
	}

	void OnDisable() {
		Application.logMessageReceived -= HandleLog;
	}

	void HandleLog(string condition, string stackTrace, LogType type) {
		messages.Add(condition);
	}

	public void OnGUIDraw() {
		for (int i = 0; i < messages.Count; i++) {
			GUI.Box(new Rect(0f, i * lineHeight, lineWidth, lineHeight), messages[i]);
			linesDrawn++;
		}
	}
}
