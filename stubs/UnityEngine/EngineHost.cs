// Stand-in for the Unity engine: the host-facing part. It does the engine's own work (scenes,
// the frame loop, input, destruction) and is kept apart from the names the game's scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>
		/// Seconds of game time in one frame.
		/// </summary>
		public static float step = 0.02f;

		public static event Action<UI.Text, string> textChanged;
		public static event Action<string> sceneLoaded;
		/// <summary>
		/// Raised after each frame's work, before the next frame's input.
		/// </summary>
		public static event Action frameEnded;

		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		internal static List<Collider> s_Colliders = new List<Collider>();
		internal static List<NavMeshAgent> s_Agents = new List<NavMeshAgent>();
		internal static List<Object> s_DestroyQueue = new List<Object>();
		internal static List<Coroutine> s_Coroutines = new List<Coroutine>();
		internal static List<AsyncOperation> s_AsyncOps = new List<AsyncOperation>();
		internal static bool s_Building;
		internal static float screenHeight = 1080;

		class InvokeEntry
		{
			internal MonoBehaviour target;
			internal MethodInfo method;
			internal float due;
			internal float repeat;
		}

		static List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
		static Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static List<Component> s_Pending;
		static string s_PendingLoad;
		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

		public static void RegisterScene(string name, Action build)
		{
			s_Scenes[name] = build;
		}

		/// <summary>
		/// Loads a scene now, in place of what is loaded; used for the first scene.
		/// </summary>
		public static void LoadScene(string name)
		{
			DoLoad(name, true);
			Compact();
		}

		public static void Press(KeyCode key)
		{
			Input.s_Queued.Add(new KeyValuePair<KeyCode, bool>(key, true));
		}

		public static void Release(KeyCode key)
		{
			Input.s_Queued.Add(new KeyValuePair<KeyCode, bool>(key, false));
		}

		public static void SetMousePosition(float x, float y)
		{
			Input.s_MousePosition = new Vector3(x, y, 0);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / step);
			for (int i = 0; i < frames; i++)
			{
				Step();
			}
		}

		/// <summary>
		/// One frame: Start, Update, due invokes, due coroutines, triggers, LateUpdate, OnGUI; then
		/// destroys and scene loads.
		/// </summary>
		public static void Step()
		{
			Time.s_FrameCount++;
			Time.s_UnscaledDelta = step;
			Time.s_Delta = step * Time.timeScale;
			Time.s_Time += Time.s_Delta;
			Time.s_Realtime += step;
			Input.BeginFrame();

			MonoBehaviour[] behaviours = s_Behaviours.ToArray();
			foreach (MonoBehaviour mb in behaviours)
			{
				if (Live(mb) && !mb.m_Started)
				{
					mb.m_Started = true;
					Messages.Send(mb, "Start");
				}
			}
			// This stub never sends FixedUpdate; Unity sends it on its fixed timestep before
			// Update.
			SendAll(behaviours, "Update");

			foreach (NavMeshAgent agent in s_Agents.ToArray())
			{
				agent.Move(Time.s_Delta);
			}

			foreach (InvokeEntry e in s_Invokes.Where(i => i.due <= Time.s_Time).OrderBy(i => i.due).ToList())
			{
				if (e.target.m_Destroyed)
				{
					s_Invokes.Remove(e);
					continue;
				}
				if (e.repeat >= 0)
				{
					e.due += Math.Max(e.repeat, 1e-4f);
				}
				else
				{
					s_Invokes.Remove(e);
				}
				try
				{
					e.method.Invoke(e.target, null);
				}
				catch (TargetInvocationException ex)
				{
					Debug.LogException(ex.InnerException);
				}
			}

			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (!c.m_Done && !c.m_Owner.m_Destroyed && c.Ready)
				{
					c.Advance();
				}
			}
			s_Coroutines.RemoveAll(c => c.m_Done || c.m_Owner.m_Destroyed);

			// Triggers are checked here, after Update, invokes and coroutines, whereas Unity runs
			// physics and its trigger messages before Update.
			Triggers();
			SendAll(behaviours, "LateUpdate");
			// OnGUI is sent once per frame here; Unity can call it several times a frame, once for
			// each GUI event such as layout and repaint.
			SendAll(behaviours, "OnGUI");

			foreach (Object o in s_DestroyQueue.ToArray())
			{
				DestroyNow(o);
			}
			s_DestroyQueue.Clear();

			if (s_PendingLoad != null)
			{
				string name = s_PendingLoad;
				s_PendingLoad = null;
				DoLoad(name, true);
			}
			while (s_AsyncOps.Count > 0)
			{
				AsyncOperation op = s_AsyncOps[0];
				if (!op.allowSceneActivation)
				{
					op.m_Progress = 0.9f;
					break;
				}
				s_AsyncOps.RemoveAt(0);
				DoLoad(op.m_Scene, op.m_Single);
				op.m_Progress = 1;
				op.m_Done = true;
			}
			Compact();
			if (frameEnded != null)
			{
				frameEnded();
			}
		}

		/// <summary>
		/// For tests: destroys every object and clears time, input, invokes, loads and scenes; the
		/// step and the random sequence start over.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in s_Objects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components)
				{
					c.m_Destroyed = true;
				}
			}
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Colliders.Clear();
			s_Agents.Clear();
			s_DestroyQueue.Clear();
			s_Coroutines.Clear();
			s_AsyncOps.Clear();
			s_Invokes.Clear();
			s_Scenes.Clear();
			s_Touching.Clear();
			s_PendingLoad = null;
			s_Building = false;
			textChanged = null;
			sceneLoaded = null;
			frameEnded = null;
			Application.ClearListeners();
			Time.s_Time = 0;
			Time.s_Realtime = 0;
			Time.s_FrameCount = 0;
			Time.timeScale = 1;
			step = 0.02f;
			Random.InitState(0);
			Input.Reset();
		}

		public static void LoadPrefs(string path)
		{
			PlayerPrefs.s_Ints.Clear();
			PlayerPrefs.s_Strings.Clear();
			if (!File.Exists(path))
			{
				return;
			}
			var data = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(path));
			foreach (var kv in data["ints"])
			{
				PlayerPrefs.s_Ints[kv.Key] = kv.Value.GetInt32();
			}
			foreach (var kv in data["strings"])
			{
				PlayerPrefs.s_Strings[kv.Key] = kv.Value.GetString();
			}
		}

		public static void SavePrefs(string path)
		{
			var data = new Dictionary<string, object> { { "ints", PlayerPrefs.s_Ints }, { "strings", PlayerPrefs.s_Strings } };
			File.WriteAllText(path, JsonSerializer.Serialize(data));
		}

		internal static void RequestLoad(string name)
		{
			s_PendingLoad = name;
		}

		internal static void TextChanged(UI.Text text, string value)
		{
			if (textChanged != null)
			{
				textChanged(text, value);
			}
		}

		static bool Live(MonoBehaviour mb)
		{
			return !mb.m_Destroyed && mb.m_Awoken && mb.m_Enabled && mb.gameObject.activeInHierarchy;
		}

		static void SendAll(MonoBehaviour[] behaviours, string message)
		{
			foreach (MonoBehaviour mb in behaviours)
			{
				if (Live(mb) && mb.m_Started)
				{
					Messages.Send(mb, message);
				}
			}
		}

		static void DoLoad(string name, bool single)
		{
			Action build;
			if (!s_Scenes.TryGetValue(name, out build))
			{
				Debug.LogError("no scene named " + name + " is registered");
				return;
			}
			if (single)
			{
				foreach (GameObject go in s_Objects.ToArray())
				{
					if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_DontDestroy)
					{
						DestroyNow(go);
					}
				}
				Compact();
			}
			s_Building = true;
			s_Pending = new List<Component>();
			try
			{
				build();
			}
			finally
			{
				s_Building = false;
			}
			List<Component> pending = s_Pending;
			s_Pending = null;
			if (sceneLoaded != null)
			{
				sceneLoaded(name);
			}
			foreach (Component c in pending)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
				{
					Wake(mb);
				}
			}
		}

		internal static void Register(Component c)
		{
			if (c is MonoBehaviour)
			{
				s_Behaviours.Add((MonoBehaviour)c);
			}
			if (c is Collider)
			{
				s_Colliders.Add((Collider)c);
			}
			if (c is NavMeshAgent)
			{
				s_Agents.Add((NavMeshAgent)c);
			}
		}

		/// <summary>
		/// While a scene is built the component waits; at run time it wakes at once.
		/// </summary>
		internal static void ComponentAdded(Component c)
		{
			Register(c);
			Arrived(c);
		}

		internal static void Arrived(Component c)
		{
			if (s_Building)
			{
				s_Pending.Add(c);
			}
			else if (c is MonoBehaviour && c.gameObject.activeInHierarchy)
			{
				Wake((MonoBehaviour)c);
			}
		}

		static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Messages.Send(mb, "Awake");
			}
			if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.m_OnEnableCalled = true;
				Messages.Send(mb, "OnEnable");
			}
		}

		static void Sleep(MonoBehaviour mb)
		{
			if (mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Messages.Send(mb, "OnDisable");
			}
			StopCoroutines(mb);
		}

		internal static void HierarchyActiveChanged(GameObject go, bool nowActive)
		{
			if (s_Building || go.activeInHierarchy != nowActive)
			{
				return;
			}
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && !mb.m_Destroyed)
				{
					if (nowActive)
					{
						Wake(mb);
					}
					else
					{
						Sleep(mb);
					}
				}
			}
			foreach (Transform child in go.transform.m_Children.ToArray())
			{
				if (child.gameObject.m_ActiveSelf)
				{
					HierarchyActiveChanged(child.gameObject, nowActive);
				}
			}
		}

		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (s_Building || mb == null || !mb.m_Awoken || !mb.gameObject.activeInHierarchy)
			{
				return;
			}
			if (mb.m_Enabled)
			{
				Wake(mb);
			}
			else if (mb.m_OnEnableCalled)
			{
				mb.m_OnEnableCalled = false;
				Messages.Send(mb, "OnDisable");
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeat)
		{
			MethodInfo m = Messages.Find(target.GetType(), methodName, 0);
			if (m == null)
			{
				Debug.LogError("no method " + target.GetType().Name + "." + methodName + " to invoke");
				return;
			}
			s_Invokes.Add(new InvokeEntry { target = target, method = m, due = Time.s_Time + time, repeat = repeat });
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (Coroutine c in s_Coroutines)
			{
				if (c.m_Owner == mb)
				{
					c.m_Done = true;
				}
			}
		}

		static void DestroyNow(Object o)
		{
			if (o.m_Destroyed)
			{
				return;
			}
			GameObject go = o as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_Children.ToArray())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.m_Components.ToArray())
				{
					DestroyNow(c);
				}
				Transform parent = go.transform.m_Parent;
				if (parent != null && !parent.m_Destroyed)
				{
					parent.m_Children.Remove(go.transform);
				}
				go.m_Destroyed = true;
				return;
			}
			MonoBehaviour mb = o as MonoBehaviour;
			if (mb != null)
			{
				// Destroying a script here sends only OnDisable and never OnDestroy, which Unity
				// sends to each destroyed MonoBehaviour that has been awoken.
				Sleep(mb);
			}
			o.m_Destroyed = true;
			Component comp = o as Component;
			if (comp != null && !(comp is Transform))
			{
				comp.gameObject.m_Components.Remove(comp);
			}
		}

		static void Compact()
		{
			s_Objects.RemoveAll(o => o.m_Destroyed);
			s_Behaviours.RemoveAll(o => o.m_Destroyed);
			s_Colliders.RemoveAll(o => o.m_Destroyed);
			s_Agents.RemoveAll(o => o.m_Destroyed);
			s_Invokes.RemoveAll(i => i.target.m_Destroyed);
			s_Coroutines.RemoveAll(c => c.m_Done || c.m_Owner.m_Destroyed);
		}

		/// <summary>
		/// OnTriggerEnter once when a trigger collider starts to overlap another and one side has a
		/// Rigidbody.
		/// </summary>
		static void Triggers()
		{
			// This stub sends only OnTriggerEnter; Unity also sends OnTriggerStay while the
			// overlap lasts and OnTriggerExit when it ends.
			var now = new HashSet<(Collider, Collider)>();
			Collider[] live = s_Colliders.Where(c => c.Live).ToArray();
			foreach (Collider t in live.Where(c => c.isTrigger))
			{
				foreach (Collider other in live)
				{
					if (other == t || other.gameObject == t.gameObject || !t.Overlaps(other))
					{
						continue;
					}
					if (t.GetComponentInParent<Rigidbody>() == null && other.GetComponentInParent<Rigidbody>() == null)
					{
						continue;
					}
					var key = t.GetHashCode() < other.GetHashCode() ? (t, other) : (other, t);
					if (!now.Add(key) || s_Touching.Contains(key))
					{
						continue;
					}
					SendTrigger(t, other);
					SendTrigger(other, t);
				}
			}
			s_Touching = now;
		}

		static void SendTrigger(Collider to, Collider other)
		{
			foreach (Component c in to.gameObject.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && Live(mb))
				{
					Messages.Send(mb, "OnTriggerEnter", other);
				}
			}
		}
	}
}
