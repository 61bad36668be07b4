using UnityEngine;

public static class WbGameObjectExtension
{
	/// <description>
	/// Add a Component but only if it doesn't already exist.
	/// This is equivalent to child.GetComponent<T>() ?? child.AddComponent<T>();
	/// </description>
	public static T GetOrAddComponent<T>(this GameObject child) where T : Component{
		T result = child.GetComponent<T>();
		if (result == null) {
			result = child.AddComponent<T>();
		}
		return result;
	}
	
	public static void SetStaticRecursively(this GameObject obj, bool isStatic)
	{
		obj.isStatic = isStatic;
		
		foreach (Transform child in obj.transform)
		{
			child.gameObject.SetStaticRecursively(isStatic);
		}
	}
	/// <summary>
	/// Accepts any flags object and has an empty body, so calling it changes nothing.
	/// </summary>
	public static void SetStaticRecursively(this GameObject obj, object newFlags){
		
	}
}
