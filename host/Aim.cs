// The "aim" command: turns the player's head toward an object, and in hand mode also the tracked
// remote that RightHandCtr follows, so that the current weapon's fire point looks at it.
using System;
using UnityEngine;

public static class Aim
{
	/// <summary>
	/// Aims at the active object of that name or path, else at the nearest active object with
	/// that tag. False (with an error line) when there is no player or no such object.
	/// </summary>
	public static bool At(string name)
	{
		Player player = Player.m_Instance;
		Transform head = player == null ? null : player.transform.Find("Head");
		if (head == null)
		{
			Console.WriteLine("error: no player to aim with");
			return false;
		}
		GameObject target = Find(name, head.position);
		if (target == null)
		{
			Console.WriteLine("error: nothing to aim at: " + name);
			return false;
		}
		Vector3 point = target.transform.position;
		head.LookAt(point);
		Transform weaponRoot = player.weaponRoot;
		if (!GlobalValue.isHandelModel)
		{
			// What RightHandCtr does at the start of the next frame, done now.
			if (weaponRoot != null)
			{
				weaponRoot.position = head.position;
				weaponRoot.rotation = head.rotation;
			}
			return true;
		}
		Transform hand = player.transform.Find("RightHand");
		Weapon weapon = player.currentWeapon;
		// The fire point is off the remote's axis, so the turn is refined a few times.
		for (int i = 0; i < 4; i++)
		{
			Vector3 from = weapon != null && weapon.fp != null ? weapon.fp.position : hand.position;
			hand.LookAt(hand.position + (point - from));
			if (weaponRoot != null)
			{
				weaponRoot.position = hand.position + hand.forward * 0.2f;
				weaponRoot.rotation = hand.rotation;
			}
		}
		return true;
	}

	/// <summary>
	/// By name or path (GameObject.Find), else the nearest active object with the tag, leaving out
	/// the broken-off pieces of killed enemies that are still falling.
	/// </summary>
	public static GameObject Find(string name, Vector3 from)
	{
		GameObject found = GameObject.Find(name);
		if (found != null)
		{
			return found;
		}
		float best = float.MaxValue;
		foreach (GameObject go in EngineHost.s_Objects.ToArray())
		{
			if (go == null || !go.activeInHierarchy || go.tag != name)
			{
				continue;
			}
			EnemyFragment piece = go.GetComponent<EnemyFragment>();
			if (piece != null && piece.m_IsDead)
			{
				continue;
			}
			float d = Vector3.Distance(go.transform.position, from);
			if (d < best)
			{
				best = d;
				found = go;
			}
		}
		return found;
	}
}
