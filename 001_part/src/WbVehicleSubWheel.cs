/*
 * A secondary wheel that mirrors a reference wheel. It takes motor and brake input from that wheel
 * and scales them with its own motor, brake and steer factors. Its state covers grounding, street
 * or offroad contact, and rotation. Wheel colliders, visual data and hit results are kept between
 * updates. WbWheelVisualData holds per-wheel velocity, suspension, skidmark and smoke values.
 */
using UnityEngine;

public class WbVehicleSubWheel : WbVehicleComponent, IWbWheel {
	public WbVehicleWheel referenceWheel;
	public Transform referenceWheelMesh;

	public Transform wheelPivot;
	public Transform wheelMesh;

	public float motorFactor;
	public float brakeFactor;
	public float steerFactor;
	
	private LayerMask targetLayer;
	private WbWheelVisualData wheelData;
	private bool isGrounded;
	private bool isOnStreet;
	private bool isOffroad;
	[HideInInspector]
	public WheelCollider refWheelCollider;
	[HideInInspector]
	public WheelCollider targetWheelCollider;
	private WbVehicleControl vc;
	private WbVehicleVisuals vv;
	private WheelHit wheelHit;
	/// <summary>
	/// Paired with the public updateVisuals flag, which defaults to true.
	/// </summary>
	private bool disableWheelVisuals;
	private float rotationAngle;
    [HideInInspector]
    public int lastTriangleIndexHitted;

	public bool updateVisuals = true;
	public float wheelGroundedBias = 0.01f;
	private Vector2 forwardFrictionPeak = new Vector2(1, 1);
    private Vector3 hitPoint = Vector3.zero;
	private Vector3 euler = Vector3.zero;
	
	/// <summary>
	/// Forwards the reference wheel's input, so referenceWheel must be set before reading.
	/// </summary>
	public float MotorInput {
        get {
            return referenceWheel.MotorInput;
        }
    }

    public float BrakeInput {
        get {
            return referenceWheel.BrakeInput;
        }
    }
	
	public float RotationAngle {
		get { return rotationAngle; }
		set { rotationAngle = value; }
	}
	
	public bool IsGrounded {
		get { return isGrounded; }
		set { isGrounded = value; }
	}
	
	/// <summary>
	/// Reads true only while grounded; the setter stores the raw flag, so a wheel in the air
	/// reports false without the stored value being cleared.
	/// </summary>
	public bool IsOnStreet {
		get { return isGrounded && isOnStreet; }
		set { isOnStreet = value; }
	}
	
	/// <summary>
	/// Uses the same grounded gating as IsOnStreet.
	/// </summary>
	public bool IsOffroad {
		get { return isGrounded && isOffroad; }
		set { isOffroad = value; }
	}

	/// <summary>
	/// Does nothing without a target collider. Otherwise it cuts motor torque and applies a fixed
	/// brake torque of 30 only when brakeFactor is positive. With a brakeFactor of 0, the brake is
	/// released to 0 instead.
	/// </summary>
	public void stopWheel() {
		if (targetWheelCollider != null) { 
			targetWheelCollider.motorTorque = 0f;
			if (brakeFactor > 0f) {
				targetWheelCollider.brakeTorque = 30f;
			} else {
				targetWheelCollider.brakeTorque = 0f;
			}
		}
	}
}

/// <summary>
/// Per-wheel values kept between updates for wheel visuals, skidmarks and smoke.
/// </summary>
public class WbWheelVisualData {
	public float colliderOffset;
	public Vector3 wheelVelocity = Vector3.zero;
    public Vector3 groundSpeed = Vector3.zero;
    public float angularVelocity;
    public float lastSuspensionForce;
    public float suspensionStress;
    
    /// <summary>
    /// -1 stands for no current skidmark.
    /// </summary>
    public int lastSkidmark = -1;
    public float skidmarkTime;

    public float skidSmokeIntensity;
    /// <summary>
    /// Set from Time.time when the object is constructed, not when first used.
    /// </summary>
    public float skidSmokeTime = Time.time;
    public Vector3 skidSmokePos = Vector3.zero;

	public float skidValue;
}
