/*
 * Holds settings for turning driver input into steering, motor and brake values: steering
 * reduction by speed, steering inertia with auto-correction, and whether reverse needs a stop.
 * Private fields keep speeds, steer targets and pedal values between updates. Only the speed and
 * display speed are exposed.
 */
using UnityEngine;

public class WbVehicleInput : WbVehicleComponent {
	/// <summary>
	/// A fixed 0.2 threshold that cannot be changed from the inspector.
	/// </summary>
	private const float GEAR_SWITCH_SPEED_MIN = 0.2f;
	public bool steeringDecreaseBySpeed = true;
	public float steeringDecreaseFactor = 0.5f;
	/// <summary>
	/// The maximum speed of 72 is set here, while the minimum below defaults to 0.
	/// </summary>
	public float steeringDecreaseMaxSpeed = 72f;
	public bool inertiaEnabled;
	public float inertiaFactor = 0.5f;
	public float inertiaAutoCorrectfactor = 2.5f;
	public bool inertiaIncreaseBySpeed = true;
	public float inertiaIncreaseFactor = 0.5f;
	public bool reverseRequiresStop = true;
	/// <summary>
	/// Starts true, so the brake begins in its released state.
	/// </summary>
	private bool brakeRelease = true;
	public float steeringDecreaseMinSpeed;

	private WbVehicleControl vehicleControl;

	private float speedSideways;
	private float speedRotation;
	private float speedAbs;

	private float inputSteerValue;

	/// <summary>
	/// Target and current steer values are stored apart so inertia can move one toward the other.
	/// </summary>
	private float targetSteerValue;
	private float curSteervalue;
	private float steerInertiaFactor;
	private float steeringDecreaseMaxValue;
	private float steeringDecreaseMinValue;

	private float forwardValue;
	private float reverseValue;
	private float handbrakevalue;

	private float motorInput;
	private float brakeInput;

	private float vehicleSpeed;
	private float vehicleDisplaySpeed;

	/// <summary>
	/// Read-only, while the display speed can be overwritten from outside.
	/// </summary>
	public float VehicleSpeed { get { return vehicleSpeed; } }
	public float VehicleDisplaySpeed { get { return vehicleDisplaySpeed; } set { vehicleDisplaySpeed = value; } }
}
