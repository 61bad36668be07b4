/*
 * Holds a trailer's visual settings: skidmark switches, begin and range values for forward and
 * sideways skidmarks, a wheel grounded bias, raycast and wheel-visual toggles, colliders to ignore
 * and a hard-surface flag.
 */
using UnityEngine;
using System;

[WbVehicleEditorNotIncluded]
[Serializable]
public class WbTrailerVisuals : WbVehicleComponent
{
	public bool alwaysDrawSkidmarks;
	public bool disableWheelVisuals;
	public bool disableRaycast;
	public Collider[] ignoredColliders;

	public bool onHardSurface;

	public float wheelGroundedBias = 0.01f;
	public float forwardSkidmarksBegin = 1.5f;
	public float forwardSkidmarksRange = 1f;
	public float sidewaysSkidmarksBegin = 1.5f;
	public float sidewaysSkidmarksRange = 1f;

	public bool softSurfaceSkidmarks = true;
}
