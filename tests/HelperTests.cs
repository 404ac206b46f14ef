/*
 * Tests small game helpers one at a time. Most tests build a bare scene inside TestScene.Load from
 * empty objects made by Obj, Add and JoinPlayer, then move time on with EngineHost.Step (one
 * frame) or EngineHost.Run (seconds) and check positions, alphas, texts and log lines. The enemy
 * alert test plays a real map instead. The input tests share JoinInput, which hooks
 * OVRInput.NewFrame to each frame's end and gathers reported TouchStates into a list, and Gesture,
 * which drives the mouse as a touch. Saved values are written after TestScene.Begin and before
 * Load, because the assertions right after Load expect the components to have read them already.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests
{
	/// <summary>
	/// The player as the helpers read it: its Awake registers Player.m_Instance; disabled, so its
	/// own Start (which needs the weapons and HUD) does not run.
	/// </summary>
	static Transform JoinPlayer()
	{
		GameObject go = new GameObject("Player");
		go.AddComponent<Player>().enabled = false;
		return go.transform;
	}

	/// <summary>
	/// Parents first, then sets the world position, so the given position holds in world space
	/// under any parent; a null parent leaves the object at the root.
	/// </summary>
	static Transform Obj(string name, Vector3 position, Transform parent = null)
	{
		Transform t = new GameObject(name).transform;
		t.SetParent(parent);
		t.position = position;
		return t;
	}

	static T Add<T>(string name, Vector3 position, Transform parent = null) where T : Component
	{
		return Obj(name, position, parent).gameObject.AddComponent<T>();
	}

	/// <summary>
	/// Compares by distance with a 1e-3 tolerance and names both vectors in the failure message.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, "expected " + expected + ", was " + actual);
	}

	[Fact]
	public void EnemyAlertShowsArrowsOnceEnemiesComeNear()
	{
		// Plays a real survival map, so the enemies come from the map's own spawning rather than
		// being placed by hand.
		Play.Map("Egypt", "Survival");
		EnemyAlert alert = GameObject.Find("EnemyAlert").GetComponent<EnemyAlert>();
		Transform enemies = EnemyManager.m_Instance.enemyRoot;
		// Runs at most 1000 frames until the first enemy sits under enemyRoot, checking that the
		// arrows stay transparent meanwhile; if none appears, GetChild(0) below throws.
		for (int i = 0; i < 1000 && enemies.childCount == 0; i++)
		{
			Assert.Equal(0f, alert.leftArrow.m_Alpha);
			EngineHost.Step();
		}
		Assert.Same(Player.m_Instance.transform, alert.transform.parent);
		// The first enemy has to be within 25 units of the player before the arrows are expected
		// to fade in over the next half second.
		Assert.True(Vector3.Distance(enemies.GetChild(0).position, Player.m_Instance.transform.position) < 25);
		EngineHost.Run(0.5f);
		Assert.Equal(1f, alert.leftArrow.m_Alpha);
		Assert.Equal(1f, alert.rightArrow.m_Alpha);
	}

	[Fact]
	public void FacingHelpersTurnToThePlayerAndFollowTheirTargets()
	{
		TestScene.Begin();
		// Hand mode is saved before Load, so the hand controller starts out following the
		// controller transform and not the head.
		PlayerPrefs.SetInt("InputModel", 1);
		Transform lookPlayer = null, lookCamera = null, follow = null, head = null, controller = null, hand = null;
		TestScene.Load(() =>
		{
			JoinPlayer();
			new GameObject("GameManager").AddComponent<GameManager>();
			new GameObject("GlobalValue").AddComponent<GlobalValue>();
			lookPlayer = Add<LookAtPlayer>("sign", new Vector3(10, 0, 0)).transform;
			lookCamera = Add<LookAtCamera>("board", new Vector3(0, 0, 50)).transform;
			head = new GameObject("head").transform;
			FollowTargetWithForward body = Add<FollowTargetWithForward>("body", Vector3.zero);
			body.target = head;
			follow = body.transform;
			controller = Obj("controller", new Vector3(0, 1, 0));
			controller.rotation = Quaternion.Euler(new Vector3(0, 90, 0));
			RightHandCtr ctr = Add<RightHandCtr>("hand", Vector3.zero, new GameObject("rig").transform);
			ctr.HeadModelTransform = head;
			ctr.HandelModelTransform = controller;
			hand = ctr.transform;
		});
		// The head is moved after Load, so the follower's expected position comes from the first
		// Step.
		head.position = new Vector3(3, 2, 0);
		EngineHost.Step();
		// The sign at (10, 0, 0) faces the player at the origin, so its forward is (-1, 0, 0). The
		// board at (0, 0, 50) is expected to face back along -z at scale 2.
		Near(new Vector3(-1, 0, 0), lookPlayer.forward);
		Near(new Vector3(0, 0, -1), lookCamera.forward);
		Near(new Vector3(2, 2, 2), lookCamera.localScale);
		// The follower takes x and z from the head at (3, 2, 0) but is expected at height 1.28,
		// not the head's 2.
		Near(new Vector3(3, 1.28f, 0), follow.position);
		Assert.Null(hand.parent);
		// The controller sits at (0, 1, 0) and is turned 90 degrees about y, so its forward is +x.
		// A point 0.2 along that forward gives (0.2, 1, 0), and the hand is also expected to leave
		// the rig's hierarchy.
		Near(new Vector3(0.2f, 1, 0), hand.position);
		Near(new Vector3(1, 0, 0), hand.forward);

		// Switching to head mode at runtime moves the hand onto the head and points it down world
		// forward.
		GlobalValue.m_Instance.SetModel(0);
		EngineHost.Step();
		Near(head.position, hand.position);
		Near(Vector3.forward, hand.forward);
	}

	[Fact]
	public void PopupsAndTimedObjectsHideOrDestroyThemselves()
	{
		TestScene.Begin();
		GameObject hidden = null, destroyed = null;
		GenerateScore popup = null;
		TestScene.Load(() =>
		{
			SelfHide hide = Add<SelfHide>("hit", Vector3.zero);
			hide.time = 1;
			hidden = hide.gameObject;
			new GameObject("spark").transform.SetParent(hidden.transform);
			SelfDestroy destroy = Add<SelfDestroy>("smoke", Vector3.zero);
			destroy.time = 1;
			destroyed = destroy.gameObject;
			popup = Add<GenerateScore>("popup", Vector3.zero);
			popup.score = Add<Text>("score", Vector3.zero, popup.transform);
		});
		EngineHost.Run(0.4f);
		// After 0.4 s the popup is expected at scale 2.2. PopUp(30) writes "+30", and 0.2 s later
		// the popup has destroyed itself.
		Near(new Vector3(2.2f, 2.2f, 2.2f), popup.transform.localScale);
		popup.PopUp(30);
		Assert.Equal("+30", popup.score.text);
		EngineHost.Run(0.2f);
		Assert.True(popup == null);
		// At 0.6 s both one-second timers are still running. Destroyed objects compare equal to
		// null through Unity's overloaded operators.
		Assert.True(hidden.activeSelf && destroyed);
		EngineHost.Run(0.5f);
		// By 1.1 s the self-hiding object and its child are both inactive, and the self-destroying
		// one is gone.
		Assert.False(hidden.activeSelf || hidden.transform.GetChild(0).gameObject.activeSelf);
		Assert.True(destroyed == null);
		// Re-enabling the object must start a fresh one-second countdown, since it is expected to
		// hide again 1.1 s later.
		hidden.SetActive(true);
		EngineHost.Run(1.1f);
		Assert.False(hidden.activeSelf);
	}

	[Fact]
	public void UnlockLocksAndRecordsShowSavedProgress()
	{
		TestScene.Begin();
		PlayerPrefs.SetInt("kills", 50);
		PlayerPrefs.SetInt("best", 1234);
		UnlockLevel[] locks = new UnlockLevel[3];
		Text[] records = new Text[2];
		TestScene.Load(() =>
		{
			// With 50 saved kills, the lock with value 49 is expected hidden and shows "50/50".
			// The one with value 50 stays shown as "50/51". The lock whose key is unsaved shows
			// "0/50", counting a missing key as 0.
			int[] values = { 49, 50, 49 };
			for (int i = 0; i < 3; i++)
			{
				locks[i] = Add<UnlockLevel>("lock" + i, Vector3.zero);
				locks[i].key = i < 2 ? "kills" : "other";
				locks[i].value = values[i];
				locks[i].kills = Add<Text>("kills", Vector3.zero, locks[i].transform);
			}
			for (int i = 0; i < 2; i++)
			{
				records[i] = Add<Text>("record" + i, Vector3.zero);
				records[i].text = "--";
				// The record with a saved key shows 1234; the one with no saved key keeps its
				// placeholder "--".
				records[i].gameObject.AddComponent<RecordKey>().key = i == 0 ? "best" : "other";
			}
		});
		Assert.Equal(new[] { false, true, true }, locks.Select(l => l.gameObject.activeSelf));
		Assert.Equal(new[] { "50/50", "50/51", "0/50" }, locks.Select(l => l.kills.text));
		Assert.Equal(new[] { "1234", "--" }, records.Select(r => r.text));
	}

	[Fact]
	public void WeaponPanelHighlightsOnlyTheSelectedSlot()
	{
		TestScene.Begin();
		WeaponPanel panel = null;
		TestScene.Load(() =>
		{
			panel = new GameObject("WeaponPanel").AddComponent<WeaponPanel>();
			panel.slots = new WeaponSlot[2];
			for (int i = 0; i < 2; i++)
			{
				panel.slots[i] = Add<WeaponSlot>("slot" + i, Vector3.zero, panel.transform);
				Add<Image>("active", Vector3.zero, panel.slots[i].transform);
				// Each slot's second child is its label. It is set red here, and the panel's start
				// is expected to turn the first label white.
				Graphic label = i == 0 ? Add<Text>("text", Vector3.zero, panel.slots[i].transform) : Add<Image>("exit", Vector3.zero, panel.slots[i].transform);
				label.color = Color.red;
			}
		});
		Func<int, bool> lit = i => panel.slots[i].transform.Find("active").gameObject.activeSelf;
		// GetChild(1) is the label because "active" was added as the first child.
		Func<int, Color> label = i => panel.slots[i].transform.GetChild(1).GetComponent<Graphic>().color;
		Assert.False(lit(0) || lit(1));
		Assert.Equal(Color.white, label(0));
		// Selecting lights the slot and turns its label black. Selecting another slot unlights the
		// first and sets its label back to white.
		panel.SelectSlot(0);
		Assert.True(lit(0));
		Assert.Equal(Color.black, label(0));
		panel.SelectSlot(1);
		Assert.False(lit(0));
		Assert.True(lit(1));
		Assert.Equal(new[] { Color.white, Color.black }, new[] { label(0), label(1) });
	}

	[Fact]
	public void ScreenShotGlidesForwardAtItsHeightAndPlaysItsClipsInTurn()
	{
		TestScene.Begin();
		ScreenShotMove shot = null;
		TestScene.Load(() =>
		{
			shot = Add<ScreenShotMove>("screenshot", new Vector3(0, 3, 0));
			shot.speed = 2;
			shot.animator = shot.gameObject.AddComponent<Animator>();
		});
		// At speed 2 the shot moves 2 units per second: after 1.1 s it is at z 2.2 and still at
		// height 3.
		EngineHost.Run(1.1f);
		Near(new Vector3(0, 3, 2.2f), shot.transform.position);
		Assert.Equal("ScreenShotStart", shot.animator.m_State);
		// Lifting the shot to height 10 tests that it returns to its starting height of 3 while
		// moving 1 more unit forward in 0.5 s.
		shot.transform.position = new Vector3(0, 10, 2.2f);
		EngineHost.Run(0.5f);
		Near(new Vector3(0, 3, 3.2f), shot.transform.position);
		Assert.Equal("ScreenShotIdle", shot.animator.m_State);
		EngineHost.Run(5f);
		Assert.Equal("ScreenShotEnd", shot.animator.m_State);
	}

	[Fact]
	public void DontDestroyKeepsItsObjectAcrossSceneLoads()
	{
		TestScene.Begin();
		GameObject kept = null, other = null;
		TestScene.Load(() =>
		{
			kept = Add<DontDestroy>("kept", Vector3.zero).gameObject;
			new GameObject("child").transform.SetParent(kept.transform);
			other = new GameObject("other");
		});
		// Registers an empty scene as the load target, so the only objects left afterwards are the
		// ones that survived the load.
		EngineHost.RegisterScene("Next", () => { });
		EngineHost.Step();
		Application.LoadLevel("Next");
		EngineHost.Step();
		// The kept object and its child must survive the load, while the plain object is
		// destroyed.
		Assert.True(kept && kept.transform.GetChild(0).gameObject);
		Assert.True(other == null);
	}

	static List<TouchState> JoinInput(out Y_Input input)
	{
		Y_Input joined = null;
		TestScene.Load(() =>
		{
			joined = new GameObject("input").AddComponent<Y_Input>();
			joined.gameObject.AddComponent<TouchController>();
		});
		// Makes OVRInput start a new frame after every engine frame, which the one-frame up and
		// down flags checked below depend on.
		EngineHost.frameEnded += OVRInput.NewFrame;
		List<TouchState> seen = new List<TouchState>();
		// Replaces the static touch callback, so every TouchState the controller reports is
		// appended to the returned list.
		TouchController.toucheState = seen.Add;
		input = joined;
		return seen;
	}

	/// <summary>
	/// Presses the left button at (500, 500), holds it, releases it moved by (dx, dy).
	/// </summary>
	static void Gesture(float dx, float dy, float held)
	{
		EngineHost.SetMousePosition(500, 500);
		EngineHost.Press(KeyCode.Mouse0);
		// One frame runs with the button down at the start point before the hold time and the
		// release.
		EngineHost.Step();
		EngineHost.Run(held);
		EngineHost.SetMousePosition(500 + dx, 500 + dy);
		EngineHost.Release(KeyCode.Mouse0);
		EngineHost.Step();
	}

	[Fact]
	public void ControllerFlagsAndTouchGesturesReachTheGame()
	{
		TestScene.Begin();
		Y_Input input;
		JoinInput(out input);
		// While held, the trigger reads down with no up flag. On release the up flag holds for
		// exactly one frame.
		OVRInput.Press(OVRInput.Button.PrimaryIndexTrigger);
		EngineHost.Step();
		Assert.True(input.getTrigger && !input.isRightTriggerUp);
		OVRInput.Release(OVRInput.Button.PrimaryIndexTrigger);
		EngineHost.Step();
		Assert.True(input.isRightTriggerUp && !input.getTrigger);
		EngineHost.Step();
		Assert.False(input.isRightTriggerUp);

		// The pad-right flag is expected only on the frame it is pressed, while pad-left stays
		// true as long as Left is held.
		OVRInput.Press(OVRInput.Button.DpadRight);
		OVRInput.Press(OVRInput.Button.Left);
		EngineHost.Step();
		Assert.True(input.isRightPadrightDown && input.isRightPadleftDown);
		EngineHost.Step();
		Assert.True(!input.isRightPadrightDown && input.isRightPadleftDown);
		// With the remote disconnected, trigger and pad flags read false even while Left is still
		// held.
		OVRInput.rightRemoteConnected = false;
		OVRInput.Press(OVRInput.Button.One);
		EngineHost.Step();
		Assert.False(input.getTrigger || input.isRightPadleftDown);
		Assert.Same(input, Y_Input.y_instance);
	}

	[Theory]
	[InlineData(9, -9, 0.1f, "Tap")]
	[InlineData(0, 11, 0.1f, "SwipeUp")]
	[InlineData(-3, -11, 0.1f, "SwipeDown")]
	[InlineData(-11, 3, 0.1f, "SwipeLeft")]
	[InlineData(11, -3, 0.1f, "SwipeRight")]
	[InlineData(-10, 0, 0.1f, "")]
	[InlineData(0, 10, 0.1f, "")]
	[InlineData(30, 30, 0.1f, "")]
	[InlineData(0, 80, 0.6f, "Hold")]
	public void TouchRaisesTapUnder10PixelsSwipeOver10AndHoldAfterHalfASecond(float dx, float dy, float held, string expected)
	{
		TestScene.Begin();
		Y_Input input;
		List<TouchState> seen = JoinInput(out input);
		Gesture(dx, dy, held);
		// Thresholds follow from the cases: (9, -9) is a tap although its length is about 12.7, so
		// each axis is judged on its own. Exactly 10 raises nothing, (30, 30) over both axes
		// raises nothing, and a 0.6 s hold wins over an 80-pixel move. Distinct drops repeated
		// reports of the same state.
		Assert.Equal(expected, string.Join(",", seen.Distinct()));
	}

	[Fact]
	public void DebugViewsShowFpsLogsAnglesAndPlayClickedAnimations()
	{
		TestScene.Begin();
		Text fps = null;
		GameObject hiddenFps = null;
		Reporter reporter = null;
		Animation man = null;
		Text[] angles = new Text[3];
		TestScene.Load(() =>
		{
			FpsCounter counter = Add<FpsCounter>("fps", Vector3.zero);
			// The counter with m_showFPS left unset is expected to deactivate its own object on
			// the first frame.
			counter.m_showFPS = true;
			counter.m_text = fps = counter.gameObject.AddComponent<Text>();
			hiddenFps = Add<FpsCounter>("fpsOff", Vector3.zero).gameObject;
			reporter = Add<Reporter>("reporter", Vector3.zero);
			reporter.gameObject.AddComponent<ReporterGUI>();
			new GameObject("gui").AddComponent<GUITest>();
			// This exact name is needed, since GUITest's click is expected to switch this
			// Animation from "idle" to "run".
			man = Add<Animation>("dpt_gun_man_PF", Vector3.zero);
			CubeTest cube = new GameObject("cubeTest").AddComponent<CubeTest>();
			cube.cube = Obj("cube", Vector3.zero);
			// The cube's Euler angles (10, 45, 20) are expected back as "x:10.00", "y:45.00",
			// "z:20.00", with two decimals.
			cube.cube.rotation = Quaternion.Euler(new Vector3(10, 45, 20));
			for (int i = 0; i < 3; i++)
			{
				angles[i] = Add<Text>("angle" + i, Vector3.zero);
			}
			cube.text_1 = angles[0];
			cube.text_2 = angles[1];
			cube.text_3 = angles[2];
		});
		Debug.Log("hello");
		EngineHost.Step();
		Assert.False(hiddenFps.activeSelf);
		Assert.Equal("idle", man.m_Clip);
		// The reporter is expected to draw one line for each stored message, including the "hello"
		// logged before the step.
		Assert.Equal(reporter.messages.Count, reporter.linesDrawn);
		Assert.Equal(new[] { "x:10.00", "y:45.00", "z:20.00" }, angles.Select(t => t.text));

		// Mouse y counts from the bottom of the screen, so 1080 - 110 is 110 pixels below the top
		// of a 1080-high screen.
		EngineHost.SetMousePosition(30, 1080 - 110);
		EngineHost.Press(KeyCode.Mouse0);
		EngineHost.Step();
		EngineHost.Release(KeyCode.Mouse0);
		EngineHost.Step();
		Assert.Equal("run", man.m_Clip);
		EngineHost.Run(1f);
		Assert.Equal("50", fps.text);
		reporter.gameObject.SetActive(false);
	}

	[Fact]
	public void TestSceneHelpersSpawnWalkMeasureAndFreeze()
	{
		TestScene.Begin();
		Transform walker = null, camera = null;
		Rigidbody body = null;
		TestScene.Load(() =>
		{
			JoinPlayer();
			Add<SpawnTest>("spawner", Vector3.zero).target = Obj("box", Vector3.zero).gameObject;
			camera = Obj("camera", new Vector3(0, 0, 10));
			walker = Add<NavMeshAgent>("walker", Vector3.zero).transform;
			walker.gameObject.AddComponent<NavTest>().cameraT = camera;
			Add<Distance>("post", new Vector3(3, 4, 0));
			body = Add<Rigidbody>("looker", Vector3.zero);
			body.gameObject.AddComponent<MouseLook>();
		});
		// The mouse button is held during the logged frame so that click-driven helpers act in it.
		EngineHost.Press(KeyCode.Mouse0);
		List<string> log = TestScene.Logged(EngineHost.Step);
		// The post at (3, 4, 0) is sqrt(9 + 16) = 5 from the player at the origin.
		Assert.Contains("5", log);
		Assert.True(body.freezeRotation);
		Vector3 spawned = GameObject.Find("box(Clone)").transform.position;
		// The spawned copy is expected at a whole-number x, with x and z between 8 and 19.
		Assert.InRange(spawned.x, 8, 19);
		Assert.InRange(spawned.z, 8, 19);
		Assert.Equal(Math.Floor(spawned.x), spawned.x);
		camera.position = new Vector3(10, 0, 0);
		EngineHost.Run(1.98f);
		// The end point (0, 0, 7) lies on the way to the camera's first position (0, 0, 10), not
		// its moved one at (10, 0, 0).
		Near(new Vector3(0, 0, 7), walker.position);
	}

	[Fact]
	public void ExtensionsFindDeepChildrenAndNameComponentsByPath()
	{
		TestScene.Begin();
		Transform player = null;
		Text label = null;
		TestScene.Load(() =>
		{
			player = Obj("Player", Vector3.zero);
			label = Add<Text>("Canvas", Vector3.zero, Obj("GameUIPosition", Vector3.zero, player));
		});
		// FindChildByName reaches a grandchild through GameUIPosition and returns null for an
		// unknown name.
		Assert.Same(label.transform, player.FindChildByName("Canvas"));
		Assert.Null(player.FindChildByName("Missing"));
		Assert.Same(label, player.GetChildComponent<Text>("Canvas"));
		Assert.Equal("Player/GameUIPosition/Canvas, Text", label.GetFullName());
		// Only the component is destroyed. Destruction takes effect at the end of the frame, hence
		// the Step, after which both names read as invalid.
		UnityEngine.Object.Destroy(label);
		EngineHost.Step();
		Assert.Equal("Invalid GameObject, Invalid Component", label.GetFullName());
	}
}
