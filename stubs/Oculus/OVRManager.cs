// Stand-in for the Oculus SDK's OVRManager: only the headset's quit dialog, which the game opens
// from its root menu. Nothing quits here; the request is logged and counted.
public static class OVRManager {

	/// <summary>How many times the quit dialog was asked for (host/tests may reset it to 0).</summary>
	public static int confirmQuitCount = 0;

	public static void PlatformUIConfirmQuit() {
		confirmQuitCount++;
		UnityEngine.Debug.Log("OVRManager: confirm quit dialog shown");
	}
}
