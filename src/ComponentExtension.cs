/*
 * Formats a component as its object's full name, a comma and its type name, using "Invalid
 * Component" when the component is null or destroyed.
 */
using UnityEngine;

public static class ComponentExtension
{
	public static string GetFullName(this Component inComponent)
	{
		return GameObjectUtils.GetFullName(inComponent ? inComponent.gameObject : null) + ", " + (inComponent ? inComponent.GetType().Name : "Invalid Component");
	}
}
