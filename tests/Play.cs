using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Starts the game from the host's scenes and plays it as the host's commands do.
/// </summary>
static class Play
{
	public static void Start(string scene)
	{
		TestScene.Begin();
		Oculus.Platform.Core.Reset();
		GlobalValue.isHandelModel = false;
		Scenes.RegisterAll();
		EngineHost.frameEnded += OVRInput.NewFrame;
		EngineHost.LoadScene(scene);
	}

	/// <summary>
	/// A map's scene, then its spawn scene added, as Loading does.
	/// </summary>
	public static void Map(string map, string mode)
	{
		Start(map + mode + "Scene");
		SceneManager.LoadSceneAsync(map + mode + "Spawn", LoadSceneMode.Additive);
		EngineHost.Step();
	}

	public static void Wait(float seconds)
	{
		EngineHost.Run(seconds);
	}

	public static void Key(KeyCode key)
	{
		EngineHost.Press(key);
		EngineHost.Step();
		EngineHost.Release(key);
		EngineHost.Step();
	}

	public static void Ovr(OVRInput.Button button)
	{
		OVRInput.Press(button);
		EngineHost.Step();
		OVRInput.Release(button);
		EngineHost.Step();
	}

	public static void Aim(string name)
	{
		Assert.True(global::Aim.At(name), "nothing to aim at: " + name);
	}

	/// <summary>
	/// Aims at the object and fires the weapon in hand (in the menu, the pointer).
	/// </summary>
	public static void Shoot(string name)
	{
		Aim(name);
		EngineHost.Step();
		Key(KeyCode.Space);
	}
}
