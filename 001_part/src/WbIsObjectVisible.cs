/*
 * Records whether any camera sees this object's renderer through Unity's visibility callbacks, and
 * reads it out via IsVisibleByCamera.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class WbIsObjectVisible : MonoBehaviour
{
	private bool isVisibleByCamera;

	public bool IsVisibleByCamera 
	{
		get { return isVisibleByCamera; }
	}

	private void Start()
	{
		// destroy this component, if there is no Renderer attached
		if(gameObject.GetComponent<Renderer>() == null)
		{
			// Without a Renderer those callbacks never fire, so the component removes itself.
			Object.DestroyImmediate(this);
			return;
		}
	}

	private void OnBecameInvisible()
	{
		isVisibleByCamera = false;
	}

	private void OnBecameVisible()
	{
		isVisibleByCamera = true;
	}
}
