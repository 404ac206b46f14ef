using UnityEngine;

public static class GameObjectUtils
{
	/// <summary>
	/// Searches all descendants depth first; null when none has the name.
	/// </summary>
	public static Transform FindChildByName(Transform inTransform, string inName)
	{
		for (int i = 0; i < inTransform.childCount; i++)
		{
			Transform child = inTransform.GetChild(i);
			if (child.name == inName)
			{
				return child;
			}
			Transform found = FindChildByName(child, inName);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// The object's hierarchy path, e.g. Player/GameUIPosition/Canvas.
	/// </summary>
	public static string GetFullName(GameObject inObject)
	{
		if (inObject == null)
		{
			return "Invalid GameObject";
		}
		Transform parent = inObject.transform.parent;
		return parent == null ? inObject.name : GetFullName(parent.gameObject) + "/" + inObject.name;
	}
}
