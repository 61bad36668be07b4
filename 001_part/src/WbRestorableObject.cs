using UnityEngine;

/// <summary>
/// Base for objects whose state is stored as keyed parameters and restored later; every member here
/// is an empty placeholder.
/// </summary>
public abstract class WbRestorableObject : MonoBehaviour 
{
	[HideInInspector]
	public string restorableObjectId = string.Empty;

	protected WbRestorableObject ()
	{
	}	

	public bool registerObject(bool registerOnClient = false)
	{
		// Always false, because nothing is registered.
		return false;
	}

	public void unregisterObject()
	{
	}

	protected void addParameter(string key, object obj)
	{
	}

	protected T getParameter<T>(string key)
	{
		// Returns the default value of T for any key, so callers get null or zero.
		return default(T);
	}

	protected bool hasParameter(string key)
	{
		return false;
	}

	/// <summary>
	/// Always returns an empty string whatever the flag is set to.
	/// </summary>
	public string getParametersString(bool includeDiggingState = false)
	{
		return string.Empty;
	}

	public void setParameters(string data)
	{
	}

	/// <summary>
	/// Call after all parameters have been re-set
	/// </summary>
	public virtual void onRestore()
	{
	}

	/// <summary>
	/// Call before requesting "get paramters".
	/// </summary>
	public virtual void onStore()
	{
	}
}
