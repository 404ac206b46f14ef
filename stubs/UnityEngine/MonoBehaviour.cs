// Stand-in for the Unity engine: script components, their messages, invokes and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal bool m_Awoken;
		internal bool m_Started;
		internal bool m_OnEnableCalled;

		public void Invoke(string methodName, float time)
		{
			EngineHost.AddInvoke(this, methodName, time, -1);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			EngineHost.AddInvoke(this, methodName, time, repeatRate);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("cannot start a coroutine on " + name + ": it is inactive");
				return null;
			}
			Coroutine c = new Coroutine(this, routine);
			EngineHost.s_Coroutines.Add(c);
			c.Advance();
			return c;
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Messages.Find(GetType(), methodName, 1);
			if (m == null)
			{
				Debug.LogError("no coroutine " + GetType().Name + "." + methodName + " to start");
				return null;
			}
			return StartCoroutine((IEnumerator)m.Invoke(this, new object[] { value }));
		}

		public void StopAllCoroutines()
		{
			EngineHost.StopCoroutines(this);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	/// <summary>
	/// A running coroutine: a stack of iterators, resumed by the frame loop when its wait is over.
	/// </summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		object m_Wait;
		float m_WaitUntil;
		int m_YieldFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_Owner = owner;
			m_Stack.Push(routine);
		}

		internal bool Ready
		{
			get
			{
				if (m_Wait == null)
				{
					return Time.s_FrameCount > m_YieldFrame;
				}
				if (m_Wait is WaitForSeconds)
				{
					return Time.s_Time >= m_WaitUntil;
				}
				if (m_Wait is AsyncOperation)
				{
					return ((AsyncOperation)m_Wait).isDone;
				}
				if (m_Wait is Coroutine)
				{
					return ((Coroutine)m_Wait).m_Done;
				}
				return Time.s_FrameCount > m_YieldFrame;
			}
		}

		/// <summary>
		/// Runs the innermost iterator to its next yield; a yielded iterator runs nested at once.
		/// </summary>
		internal void Advance()
		{
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
					m_Done = true;
					return;
				}
				if (!more)
				{
					m_Stack.Pop();
					if (m_Stack.Count == 0)
					{
						m_Done = true;
					}
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator)
				{
					m_Stack.Push((IEnumerator)y);
					continue;
				}
				m_Wait = y;
				m_YieldFrame = Time.s_FrameCount;
				if (y is WaitForSeconds)
				{
					m_WaitUntil = Time.s_Time + ((WaitForSeconds)y).m_Seconds;
				}
				return;
			}
		}
	}

	/// <summary>
	/// Finds messages by name on the class or a base class, public or private, the most derived
	/// one only.
	/// </summary>
	static class Messages
	{
		static Dictionary<(Type, string, int), MethodInfo> s_Cache = new Dictionary<(Type, string, int), MethodInfo>();

		internal static MethodInfo Find(Type type, string name, int paramCount)
		{
			var key = (type, name, paramCount);
			MethodInfo found;
			if (s_Cache.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && m.GetParameters().Length == paramCount)
					{
						found = m;
						break;
					}
				}
				if (found != null)
				{
					break;
				}
			}
			s_Cache[key] = found;
			return found;
		}

		/// <summary>
		/// Calls the message if the script has it; an exception is logged and the caller goes on.
		/// </summary>
		internal static void Send(MonoBehaviour target, string name, params object[] args)
		{
			MethodInfo m = Find(target.GetType(), name, args.Length);
			if (m == null)
			{
				return;
			}
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}
}
