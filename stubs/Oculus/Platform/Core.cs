// Stand-in for Oculus.Platform.Core of the Oculus Platform SDK: initialization of the platform
// service, here an in-memory leaderboard service, plus the settings the host and tests control.
namespace Oculus.Platform {

	public static class Core {

		public const string DefaultViewerId = "Player";

		// ---- host/test-facing settings (not the SDK's names) ----

		/// <summary>The signed-in user: the key of the viewer's entries and their OculusID.</summary>
		public static string viewerId = DefaultViewerId;

		/// <summary>While false, every new request completes with an error.</summary>
		public static bool reachable = true;

		/// <summary>Whether Initialize was called since the start or the last Reset.</summary>
		internal static bool initialized { get; private set; }

		/// <summary>
		/// Clears all boards and queued requests, forgets Initialize, and puts viewerId and reachable
		/// back to their defaults.
		/// </summary>
		public static void Reset() {
			Leaderboards.Clear();
			Request.ClearQueue();
			initialized = false;
			viewerId = DefaultViewerId;
			reachable = true;
		}

		// ---- the SDK's member used by the game ----

		public static void Initialize(string appId) {
			initialized = true;
		}
	}
}
