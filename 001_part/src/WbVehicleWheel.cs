using System;
using UnityEngine;

/// <summary>
/// Driven wheel of a vehicle, placed beside its WheelCollider. Sub wheels read their motor and
/// brake input from it.
/// </summary>
[Serializable]
public class WbVehicleWheel : WbVehicleComponent, IWbWheel
{
	public float skidmarksOffset;
	public float skidmarksWidth = 0.6f;

	private float motorInput;
	public float MotorInput
	{
		get { return motorInput; }
	}

	private float brakeInput;
	public float BrakeInput
	{
		get { return brakeInput; }
	}

	private float rotationAngle;
	public float RotationAngle
	{
		get { return rotationAngle; }
	}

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

	/// <summary>
	/// Zeroes the inputs and holds the collider beside it with the same small brake torque as the
	/// trailer wheel; without a collider only the inputs are cleared.
	/// </summary>
	public void stopWheel()
	{
		motorInput = 0f;
		brakeInput = 0f;

		WheelCollider wheelCollider = GetComponent<WheelCollider>();
		if(wheelCollider != null)
		{
			wheelCollider.motorTorque = 0f;
			wheelCollider.brakeTorque = 30f;
		}
	}
}
