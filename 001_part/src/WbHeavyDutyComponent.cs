/*
 * Requires a MeshRenderer and holds a movement component, a 0–1 state starting at 0.5, an invert
 * flag and a traffic blocker.
 */
using UnityEngine;
using System;

[WbVehicleEditorNotIncluded]
[RequireComponent(typeof(MeshRenderer))]
public class WbHeavyDutyComponent : WbVehicleComponent
{
	public WbMovementComponent component;

	[Range(0, 1)]
	public float state = 0.5f;

	public bool invert;

	[Space(10)]
	public WbTrafficBlocker bigBlocker;
}
