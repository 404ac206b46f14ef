// The start: does the engine's part. It registers the scenes, loads Calibration, and then runs the
// frames that the commands on standard input ask for, printing what a player would see: scene
// loads, each change of a UI text (Debug messages are printed by the engine itself). PlayerPrefs
// are kept in a file between starts ($PREFS_FILE, default ./host-prefs.txt), and so are the online
// leaderboards ($BOARDS_FILE, default ./host-boards.txt).
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	static string prefsFile;
	static string boardsFile;

	public static int Main(string[] args)
	{
		prefsFile = FileSetting("PREFS_FILE", "host-prefs.txt");
		EngineHost.LoadPrefs(prefsFile);
		boardsFile = FileSetting("BOARDS_FILE", "host-boards.txt");
		Oculus.Platform.Leaderboards.Load(boardsFile);
		EngineHost.sceneLoaded += delegate (string name)
		{
			Console.WriteLine("== scene " + name);
		};
		EngineHost.textChanged += delegate (UnityEngine.UI.Text text, string value)
		{
			if (!Scenes.building)
			{
				Console.WriteLine(text.name + ": " + value);
			}
		};
		Scenes.RegisterAll();
		EngineHost.LoadScene("Calibration");

		string line;
		while ((line = Console.In.ReadLine()) != null)
		{
			Run(line.Trim());
			Save();
		}
		Save();
		return 0;
	}

	/// <summary>
	/// The file named by the environment variable, else the default in the working directory.
	/// </summary>
	static string FileSetting(string variable, string fallback)
	{
		string file = Environment.GetEnvironmentVariable(variable);
		return string.IsNullOrEmpty(file) ? fallback : file;
	}

	static void Save()
	{
		EngineHost.SavePrefs(prefsFile);
		Oculus.Platform.Leaderboards.Save(boardsFile);
	}

	/// <summary>
	/// One command; blank lines and lines starting with # are skipped.
	/// </summary>
	static void Run(string line)
	{
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return;
		}
		string[] parts = line.Split(new char[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
		string command = parts[0];
		string argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		KeyCode key;
		OVRInput.Button button;
		switch (command)
		{
			case "wait":
				float seconds;
				if (!float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0)
				{
					break;
				}
				int frames = (int)Math.Round(seconds / EngineHost.step);
				for (int i = 0; i < frames; i++)
				{
					Frame();
				}
				return;
			case "key":
				if (!ParseKey(argument, out key))
				{
					break;
				}
				EngineHost.Press(key);
				Frame();
				EngineHost.Release(key);
				Frame();
				return;
			case "hold":
			case "release":
				bool down = command == "hold";
				if (ParseKey(argument, out key))
				{
					if (down)
					{
						EngineHost.Press(key);
					}
					else
					{
						EngineHost.Release(key);
					}
					return;
				}
				if (ParseButton(argument, out button))
				{
					if (down)
					{
						PressButton(button);
					}
					else
					{
						ReleaseButton(button);
					}
					return;
				}
				break;
			case "mouse":
				string[] xy = argument.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				float x, y;
				if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x) || !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
				{
					break;
				}
				EngineHost.SetMousePosition(x, y);
				return;
			case "ovr":
				if (!ParseButton(argument, out button))
				{
					break;
				}
				PressButton(button);
				Frame();
				ReleaseButton(button);
				Frame();
				return;
			case "aim":
				if (argument.Length == 0)
				{
					break;
				}
				Aim.At(argument);
				return;
		}
		Console.WriteLine("error: bad command: " + line);
	}

	/// <summary>
	/// One frame. The controller's down and up edges are cleared after it, so a press made between
	/// frames is seen by the next frame only, the same as clearing them at the start of a frame
	/// before that frame's presses.
	/// </summary>
	static void Frame()
	{
		EngineHost.Step();
		OVRInput.NewFrame();
	}

	/// <summary>
	/// The remote's back button also reaches the engine's input as joystick button 1, which the
	/// menu reads.
	/// </summary>
	static void PressButton(OVRInput.Button button)
	{
		OVRInput.Press(button);
		if (button == OVRInput.Button.Back)
		{
			EngineHost.Press(KeyCode.Joystick1Button1);
		}
	}

	static void ReleaseButton(OVRInput.Button button)
	{
		OVRInput.Release(button);
		if (button == OVRInput.Button.Back)
		{
			EngineHost.Release(KeyCode.Joystick1Button1);
		}
	}

	static bool ParseKey(string name, out KeyCode key)
	{
		return Enum.TryParse(name, true, out key) && Enum.IsDefined(typeof(KeyCode), key) && !IsNumber(name);
	}

	static bool ParseButton(string name, out OVRInput.Button button)
	{
		return Enum.TryParse(name, true, out button) && Enum.IsDefined(typeof(OVRInput.Button), button) && !IsNumber(name);
	}

	static bool IsNumber(string s)
	{
		int n;
		return int.TryParse(s, out n);
	}
}
