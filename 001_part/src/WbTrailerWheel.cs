/*
 * A trailer wheel implementing IWbWheel. Motor, brake and steer inputs are scaled by per-wheel
 * trailer factors when they are stored, and the grounding and surface flags are plain properties.
 * stopWheel clears braking input, zeroes motor torque and sets a brake torque of 30 on the
 * WheelCollider if there is one. Friction and force values are hidden from the inspector, next to
 * references to the trailer control and visuals.
 */
using System;
using UnityEngine;

[WbVehicleEditorNotIncluded]
[Serializable]
public class WbTrailerWheel : WbVehicleComponent, IWbWheel
{
	public float trailerMotorFactor;
	public float trailerBrakeFactor;
	public float trailerSteerFactor;
	
	public float skidmarksOffset;
	public float skidmarksWidth = 0.6f;

	public Transform wheelPivot;
	public Transform wheelMesh;
	
	private WbWheelVisualData wheelData;
	private float wheelGroundedBias = 0.01f;
	
	private LayerMask targetLayer;
	
	[HideInInspector]
	public WbVehicleFrictionCurve forwardWheelFriction;
	[HideInInspector]
	public WbVehicleFrictionCurve sidewaysWheelFriction;
	[HideInInspector]
	public float brakeForceFactor = 1f;
	[HideInInspector]
	public float sidewaysForceFactor = 1f;
	[HideInInspector]
	public float sidewaysDriftFriction = .35f;
	[HideInInspector]
	public float staticFrictionMax = 1500f;
	
	private Vector2 forwardFrictionPeak = new Vector2(1f, 1f);

	private float driftFactor = 1f;
	private float slipFactor = 1f;
	
	private float motorInput;
	public float MotorInput
	{
		get { return motorInput; }
		// The factor applies on write, so the getter already returns the scaled value. With factor
		// 0.5, setting 1 reads back as 0.5, and with the default factor 0 every input reads 0.
		set { motorInput = value * trailerMotorFactor; }
	}

	private float brakeInput;
	public float BrakeInput
	{
		get { return brakeInput; }
		// Same scaling as MotorInput, using trailerBrakeFactor.
		set { brakeInput = value * trailerBrakeFactor; }
	}

	private float steerInput;    
	public float SteerInput 
	{
		get { return steerInput; }
		// Same scaling again, using trailerSteerFactor.
		set { steerInput = value * trailerSteerFactor; }
	}

	private float rotationAngle;
	public float RotationAngle
	{
		get { return rotationAngle; }
		set { rotationAngle = value; }
	}

	public float correctRotationAngle;

	[HideInInspector]
	public bool isTrailerExtensionWheel = false;
	public WbVehicleExtension extension;
	
	private bool isGrounded;
	public bool IsGrounded
	{
		get { return isGrounded; }
		set { isGrounded = value; }
	}
	private bool isOnStreet;
	public bool IsOnStreet
	{
		get { return isOnStreet; }
		set { isOnStreet = value; }
	}
	private bool isOffroad;
	public bool IsOffroad
	{
		get { return isOffroad; }
		set { isOffroad = value; }
	}

	public void stopWheel()
	{
		// This goes through the setter, and 0 times any factor stays 0.
		BrakeInput = 0f;

		// Torques change only when a WheelCollider is assigned; the stored brake input is cleared
		// either way.
		if(wheelCollider != null)
		{
			wheelCollider.motorTorque = 0f;
			wheelCollider.brakeTorque = 30f;
		}
	}

	private Vector3 wheelPos = Vector3.zero;
	
	private WheelCollider wheelCollider;

	private WbTrailerControl trailerControl;
	private WbTrailerVisuals trailerVisuals;

	private WheelHit wheelHit;	
}
