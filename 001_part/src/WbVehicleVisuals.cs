using UnityEngine;
using System;

/// <summary>
/// Wheel, steering, roller drum, strut, track drive and dust visuals of a vehicle; the wheel
/// pivots and meshes follow the wheel colliders below wheelsParent.
/// </summary>
[Serializable]
public class WbVehicleVisuals : WbVehicleComponent
{
	/// <summary>
	/// Extra distance allowed when deciding whether a wheel touches the ground.
	/// </summary>
	public float wheelGroundedBias = 0.01f;
	/// <summary>
	/// Slip where skid marks start and the range over which they fade in to full strength.
	/// </summary>
	public float forwardSkidmarksBegin = 1.5f;
	public float forwardSkidmarksRange = 1f;
	public float sidewaysSkidmarksBegin = 1.5f;
	public float sidewaysSkidmarksRange = 1f;

	public Transform wheelsParent;
	public Transform pivotFL;
	public Transform pivotFR;
	public Transform pivotRL;
	public Transform pivotRR;
	public Transform meshFL;
	public Transform meshFR;
	public Transform meshRL;
	public Transform meshRR;

	public Transform steeringWheel;
	public float steeringWheelMax;

	public Transform rollerDrum;
	public WheelCollider drumWheelColFL;
	public WheelCollider drumWheelColFR;
	public float drumSkidmarksWidth;

	public bool strutSteering;
	public Transform steeringStrutL;
	public Transform steeringStrutR;

	public Renderer trackDriveLeftRenderer;
	public Renderer trackDriveRightRenderer;
	public Vector2 trackDriveMovementSpeed;

	public ParticleSystem dustParticles;
	public float dustMinSpeed;
	public float dustLifetimeMultiplier;
}
