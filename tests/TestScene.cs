using System;
using UnityEngine;

/// <summary>
/// A fresh engine, empty saved progress and an idle, connected controller for each test.
/// </summary>
static class TestScene
{
	public static void Begin()
	{
		EngineHost.Reset();
		PlayerPrefs.DeleteAll();
		OVRInput.ResetAll();
	}

	/// <summary>
	/// Builds a scene as its file would and loads it: Awake/OnEnable run after the builder returns.
	/// </summary>
	public static void Load(Action build)
	{
		EngineHost.RegisterScene("Test", build);
		EngineHost.LoadScene("Test");
	}
}
