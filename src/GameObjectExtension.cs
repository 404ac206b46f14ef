/*
 * Sets a GameObject and all its descendants active or inactive, depth first; the Component
 * overload passes on to its GameObject.
 */
using UnityEngine;

public static class GameObjectExtension
{
	/// <summary>
	/// Makes the object and all its children active or inactive.
	/// </summary>
	public static void _SetActiveRecursively(this GameObject inObject, bool inState)
	{
		inObject.SetActive(inState);
		// Copies the child list before recursing, so the walk covers the children present when the
		// call began.
		Transform[] children = new Transform[inObject.transform.childCount];
		for (int i = 0; i < children.Length; i++)
		{
			children[i] = inObject.transform.GetChild(i);
		}
		foreach (Transform child in children)
		{
			child.gameObject._SetActiveRecursively(inState);
		}
	}

	public static void _SetActiveRecursively(this Component inComponent, bool inState)
	{
		inComponent.gameObject._SetActiveRecursively(inState);
	}
}
