// Stand-in for the Unity engine: asynchronous scene loading.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal string m_Scene;
		internal bool m_Single;
		internal float m_Progress;
		internal bool m_Done;

		/// <summary>
		/// While false, progress stops at 0.9 and this and later operations wait.
		/// </summary>
		public bool allowSceneActivation = true;

		public float progress { get { return m_Progress; } }
		internal bool isDone { get { return m_Done; } }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public static class SceneManager
	{
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			return LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		/// <summary>
		/// Operations finish in the order they started; Additive keeps what is loaded.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			AsyncOperation op = new AsyncOperation { m_Scene = sceneName, m_Single = mode == LoadSceneMode.Single };
			EngineHost.s_AsyncOps.Add(op);
			return op;
		}
	}
}
