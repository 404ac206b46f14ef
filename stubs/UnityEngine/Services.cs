// Stand-in for the Unity engine: time, input, saved preferences, resources, logging, GUI.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Simulated time: a fixed step a frame, never the wall clock.
	/// </summary>
	public static class Time
	{
		internal static float s_Time;
		internal static float s_Delta;
		internal static float s_UnscaledDelta;
		internal static float s_Realtime;
		internal static int s_FrameCount;

		public static float timeScale = 1;

		public static float deltaTime { get { return s_Delta; } }
		public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }
		public static float realtimeSinceStartup { get { return s_Realtime; } }
	}

	public enum KeyCode
	{
		Space,
		Minus,
		B,
		D,
		Escape,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow,
		Mouse0,
		JoystickButton15,
		Joystick1Button1
	}

	public static class Input
	{
		internal static List<KeyValuePair<KeyCode, bool>> s_Queued = new List<KeyValuePair<KeyCode, bool>>();
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		internal static Vector3 s_MousePosition;

		/// <summary>
		/// Presses and releases queued since the last frame become this frame's down and up states.
		/// </summary>
		internal static void BeginFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			foreach (var e in s_Queued)
			{
				if (e.Value && s_Held.Add(e.Key))
				{
					s_Down.Add(e.Key);
				}
				if (!e.Value && s_Held.Remove(e.Key))
				{
					s_Up.Add(e.Key);
				}
			}
			s_Queued.Clear();
		}

		internal static void Reset()
		{
			s_Queued.Clear();
			s_Held.Clear();
			s_Down.Clear();
			s_Up.Clear();
			s_MousePosition = Vector3.zero;
		}

		public static Vector3 mousePosition { get { return s_MousePosition; } }

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		/// <summary>
		/// "Horizontal" from the arrow keys: -1, 0 or 1.
		/// </summary>
		public static float GetAxis(string axisName)
		{
			if (axisName != "Horizontal")
			{
				return 0;
			}
			return (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
		}
	}

	/// <summary>
	/// In memory; the host keeps them in a file between starts.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static Dictionary<string, int> s_Ints = new Dictionary<string, int>();
		internal static Dictionary<string, string> s_Strings = new Dictionary<string, string>();

		public static int GetInt(string key)
		{
			int v;
			return s_Ints.TryGetValue(key, out v) ? v : 0;
		}

		public static void SetInt(string key, int value)
		{
			s_Strings.Remove(key);
			s_Ints[key] = value;
		}

		public static string GetString(string key)
		{
			string v;
			return s_Strings.TryGetValue(key, out v) ? v : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			s_Ints.Remove(key);
			s_Strings[key] = value;
		}

		public static bool HasKey(string key)
		{
			return s_Ints.ContainsKey(key) || s_Strings.ContainsKey(key);
		}

		public static void DeleteAll()
		{
			s_Ints.Clear();
			s_Strings.Clear();
		}
	}

	public static class Resources
	{
		/// <summary>
		/// A TextAsset from Resources/&lt;path&gt;.txt beside the game assembly, or null.
		/// </summary>
		public static Object Load(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file))
			{
				return null;
			}
			return new TextAsset(Path.GetFileName(path), File.ReadAllText(file));
		}
	}

	public enum LogType
	{
		Error,
		Log,
		Exception
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Write(message == null ? "Null" : message.ToString(), string.Empty, LogType.Log);
		}

		internal static void LogError(object message)
		{
			Write(message == null ? "Null" : message.ToString(), string.Empty, LogType.Error);
		}

		internal static void LogException(Exception exception)
		{
			Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? string.Empty, LogType.Exception);
		}

		static void Write(string message, string stackTrace, LogType type)
		{
			Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
			Application.Notify(message, stackTrace, type);
		}
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;

		internal static void ClearListeners()
		{
			logMessageReceived = null;
		}

		internal static void Notify(string condition, string stackTrace, LogType type)
		{
			if (logMessageReceived != null)
			{
				logMessageReceived(condition, stackTrace, type);
			}
		}

		/// <summary>
		/// Loads at the end of the frame, destroying every root not kept by DontDestroyOnLoad.
		/// </summary>
		public static void LoadLevel(string name)
		{
			EngineHost.RequestLoad(name);
		}
	}

	public static class GUI
	{
		/// <summary>
		/// Draws nothing: there is no screen.
		/// </summary>
		public static void Box(Rect position, string text)
		{
		}

		/// <summary>
		/// True in the frame in which mouse button 0 went up inside the rect (GUI coordinates, y
		/// down from the top).
		/// </summary>
		public static bool Button(Rect position, string text)
		{
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonUp(0) && position.Contains(m.x, EngineHost.screenHeight - m.y);
		}
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}

	public enum SystemLanguage
	{
		English = 10,
		ChineseSimplified = 40
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName)
		{
		}
	}
}
