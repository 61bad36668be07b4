/*
 * Sets a fill plane's local scale from three curves and its local y/z position from two border
 * pairs, all keyed by a 0–1 fill state. This is applied on init, and outside play mode whenever
 * the object is selected.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class WbFillPlaneComponent : WbVehicleComponent
{
	[Range(0, 1)]
	public float fillState;
	
	public AnimationCurve scaleXCurve, scaleYCurve, scaleZCurve;
	public Vector2 yPosBorders;
	public Vector2 zPosBorders;
	
	private Vector3 scale;

	public override void updateComponent()
	{
		
	}

	public override void initComponent ()
	{
		updateFillplane(fillState);
	}

	public void updateFillplane(float fillState = -1)
	{
		scale.x = scaleXCurve.Evaluate(fillState);
		scale.y = scaleYCurve.Evaluate(fillState);
		scale.z = scaleZCurve.Evaluate(fillState);
		transform.localScale = new Vector3(scale.x, scale.y, scale.z);
		
		transform.localPosition = new Vector3(0, remap(fillState, 0, 1, yPosBorders.x, yPosBorders.y), remap(fillState, 0, 1, zPosBorders.x, zPosBorders.y));
	}

	private float remap(float value, float from1, float to1, float from2, float to2)
	{
		// Maps value linearly from [from1, to1] to [from2, to2]; for example, fillState 0.25 with
		// borders (0, 2) gives 0.5.
		return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
	}		

	public void OnDrawGizmosSelected()
	{
		if(!Application.isPlaying)
		{
			updateFillplane(fillState);
		}
	}
}
