using System;
using System.Collections.Generic;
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

	/// <summary>
	/// The messages that reach the console while the action runs.
	/// </summary>
	public static List<string> Logged(Action act)
	{
		List<string> log = new List<string>();
		Application.LogCallback handler = (message, stack, type) => log.Add(message);
		Application.logMessageReceived += handler;
		try
		{
			act();
		}
		finally
		{
			Application.logMessageReceived -= handler;
		}
		return log;
	}
}
