/*
 * Extension wrappers over GameObjectUtils.FindChildByName: one returns the named child transform,
 * and the other fetches a component of type T from it.
 */
using UnityEngine;

public static class TransformExtension
{
	public static Transform FindChildByName(this Transform inTransform, string inName)
	{
		return GameObjectUtils.FindChildByName(inTransform, inName);
	}

	public static T GetChildComponent<T>(this Transform inTransform, string inName) where T : Component
	{
		var theTransform = GameObjectUtils.FindChildByName(inTransform, inName);
		return theTransform.GetComponent<T>();
	}
}
