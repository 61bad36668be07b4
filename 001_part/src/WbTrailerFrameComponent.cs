/*
 * Shows or hides a trailer frame and switches all of its child colliders, in each case acting only
 * when the requested state differs from the last one set. initComponent must run first so the
 * collider array is filled.
 */
using UnityEngine;
using System;

[WbVehicleEditorNotIncluded]
[Serializable]
public class WbTrailerFrameComponent : WbVehicleComponent
{
	public WbTrailerFrameType frameType = WbTrailerFrameType.Walls;

	/// <summary>
	/// Starts true, so a first call to enableFrameCollider(true) does nothing. It records the last
	/// requested state, not each collider's own flag.
	/// </summary>
	private bool colliderEnabled = true;
	private Collider[] frameCollider;

	public override void initComponent()
	{
		frameCollider = GetComponentsInChildren<Collider>();
	}

	public void enableFrame(bool enable)
	{
		if(gameObject.activeSelf != enable)
		{
			gameObject.SetActive(enable);
		}
	}

	public void enableFrameCollider(bool enable)
	{
		if(colliderEnabled != enable)
		{
			foreach(Collider c in frameCollider)
			{
				c.enabled = enable;
			}

			colliderEnabled = enable;
		}
	}
}
