// Stand-in for the Unity engine: the built-in components and assets the game's scripts use.
// Nothing is drawn or animated; each keeps the state the scripts set and read.
using System;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string m_Name;

		public bool IsName(string name)
		{
			return m_Name == name;
		}
	}

	public class Animator : Behaviour
	{
		internal string m_State = string.Empty;

		public void Play(string stateName)
		{
			m_State = stateName;
		}

		public void PlayInFixedTime(string stateName)
		{
			m_State = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { m_Name = m_State };
		}
	}

	public class Animation : Behaviour
	{
		internal string m_Clip = string.Empty;

		public bool Play(string animation)
		{
			m_Clip = animation;
			return true;
		}
	}

	public sealed class AudioClip : Object
	{
		float m_Length;

		/// <summary>
		/// A placeholder clip: a name and a length, no samples.
		/// </summary>
		public AudioClip(string name, float length)
		{
			this.name = name;
			m_Length = length;
		}

		internal float length { get { return m_Length; } }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public float minDistance = 1;
		public float maxDistance = 500;
		internal bool m_Playing;
		internal float m_StartedAt;

		/// <summary>
		/// True for the clip's length after Play, always while looping, until Stop.
		/// </summary>
		public bool isPlaying
		{
			get
			{
				if (!m_Playing || clip == null)
				{
					return false;
				}
				return loop || Time.s_Realtime < m_StartedAt + clip.length;
			}
		}

		public void Play()
		{
			m_Playing = true;
			m_StartedAt = Time.s_Realtime;
		}

		public void Stop()
		{
			m_Playing = false;
		}
	}

	/// <summary>
	/// Moves its transform straight toward the destination at speed while enabled and not stopped.
	/// </summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		internal Vector3 m_Destination;
		internal bool m_HasPath;
		internal bool m_Stopped;

		public bool SetDestination(Vector3 target)
		{
			m_Destination = target;
			m_HasPath = true;
			return true;
		}

		public void Stop(bool stopUpdates)
		{
			m_Stopped = true;
		}

		internal void Move(float delta)
		{
			if (m_Destroyed || !m_Enabled || !gameObject.activeInHierarchy || !m_HasPath || m_Stopped)
			{
				return;
			}
			Vector3 to = m_Destination - transform.position;
			float stepLength = speed * delta;
			transform.position = to.magnitude <= stepLength ? m_Destination : transform.position + to.normalized * stepLength;
		}
	}

	public sealed class Material : Object
	{
		public Material(string name)
		{
			this.name = name;
		}
	}

	public sealed class Sprite : Object
	{
		public Sprite(string name)
		{
			this.name = name;
		}
	}

	public class TextAsset : Object
	{
		string m_Text;

		internal TextAsset(string name, string text)
		{
			this.name = name;
			m_Text = text;
		}

		public string text { get { return m_Text; } }
	}

	public class Renderer : Component
	{
		internal bool m_Enabled = true;
		public Material material;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		internal Vector3[] m_Positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			m_Positions[index] = position;
		}
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}
}
