// Stand-in for the Oculus SDK's OVRInput (controller buttons of the headset's tracked remote).
// Only the buttons and controllers the game's files name are declared. The host and tests press
// and release buttons and say whether the right tracked remote is connected.
using System.Collections.Generic;

public static class OVRInput {

	public enum Button {
		One,
		Two,
		Back,
		PrimaryIndexTrigger,
		DpadLeft,
		DpadRight,
		Left,
		Right
	}

	public enum Controller {
		Active,
		RTrackedRemote
	}

	// ---- host/test-facing part (not Unity's names) ----

	/// <summary>Whether the right tracked remote is connected; all buttons sit on it.</summary>
	public static bool rightRemoteConnected = true;

	private static readonly HashSet<Button> held = new HashSet<Button>();
	private static readonly HashSet<Button> downEdges = new HashSet<Button>();
	private static readonly HashSet<Button> upEdges = new HashSet<Button>();

	/// <summary>Holds the button down; GetDown answers true until the next NewFrame.</summary>
	public static void Press(Button b) {
		if (held.Add(b)) {
			downEdges.Add(b);
		}
	}

	/// <summary>Lets the button go; GetUp answers true until the next NewFrame.</summary>
	public static void Release(Button b) {
		if (held.Remove(b)) {
			upEdges.Add(b);
		}
	}

	/// <summary>
	/// Clears the down/up-this-frame edges. Call once per frame, before that frame's presses and
	/// releases (or after the frame ran), never between a press and the frame that should see it.
	/// </summary>
	public static void NewFrame() {
		downEdges.Clear();
		upEdges.Clear();
	}

	/// <summary>Releases everything without edges and reconnects the right remote.</summary>
	public static void ResetAll() {
		held.Clear();
		downEdges.Clear();
		upEdges.Clear();
		rightRemoteConnected = true;
	}

	// ---- the SDK's members used by the game ----

	public static bool Get(Button button, Controller controller) {
		return IsControllerConnected(controller) && held.Contains(button);
	}

	public static bool GetDown(Button button) {
		return downEdges.Contains(button);
	}

	public static bool GetDown(Button button, Controller controller) {
		return IsControllerConnected(controller) && downEdges.Contains(button);
	}

	public static bool GetUp(Button button, Controller controller) {
		return IsControllerConnected(controller) && upEdges.Contains(button);
	}

	/// <summary>
	/// The right tracked remote is the only controller here, so Active (any connected controller)
	/// and RTrackedRemote both answer whether it is connected.
	/// </summary>
	public static bool IsControllerConnected(Controller controller) {
		switch (controller) {
		case Controller.Active:
		case Controller.RTrackedRemote:
			return rightRemoteConnected;
		default:
			return false;
		}
	}
}
