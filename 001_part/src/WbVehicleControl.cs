/*
 * Stores the tuning values and runtime state of a wheeled vehicle's drive: corner wheels and
 * sub-wheel lists, friction curves, motor, brake, drag and speed limits, and driver inputs. Only
 * fields and plain accessors appear here. Every property reads or writes its backing field
 * directly, with no clamping or side effects, so callers must keep inputs in range themselves.
 * Several private fields start at the same defaults as their public counterparts, such as the
 * 120.5 speed limits.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbVehicleControl : WbVehicleComponent {
	/// <summary>
	/// Three fixed stabilizer levels, rising from 0.35 through 0.8 to 1; stabilizerFactor defaults
	/// to the top value.
	/// </summary>
	private const float STAB_OFFROAD = 0.35f;
	private const float STAB_NORMAL = 0.8f;
	private const float STAB_RACE = 1f;

	/// <summary>
	/// Four corner wheels set in the inspector, kept apart from the hidden wheels list below.
	/// </summary>
	public WbVehicleWheel wheelFL;
	public WbVehicleWheel wheelFR;
	public WbVehicleWheel wheelRL;
	public WbVehicleWheel wheelRR;

	// wheels and subwheels
	[HideInInspector]
	public List<WbVehicleWheel> wheels = new List<WbVehicleWheel>();
	/// <summary>
	/// Hidden from the inspector like the wheels list, so these entries are not edited by hand.
	/// </summary>
	[HideInInspector]
	public List<WbVehicleSubWheel> subWheels = new List<WbVehicleSubWheel>();

	public Transform centerOfMass;

	// hinge connector
	public WbVehicleHingeConnector hingeConnector;
	/// <summary>
	/// Kept separately from the hingeConnector reference; nothing here keeps the two in agreement.
	/// </summary>
	public bool hasHingeConnector;

	public bool hasDifferentSteeringAngles;
	public bool rearSteering;
	public bool subWheelSteeringAssist;
	/// <summary>
	/// Used only together with the flag above, and defaults to half strength.
	/// </summary>
	public float subWheelSteeringAssistFactor = 0.5f;
	public bool offroadVehicle = false;

	// public Variables
	public List<WbVehicleAntiRollBar> antiRollBars = new List<WbVehicleAntiRollBar>();

	/// <summary>
	/// Forward friction uses larger first and third values than sideways friction (800 and 250
	/// against 650 and 200); the middle value is 5 in both.
	/// </summary>
	public WbVehicleFrictionCurve forwardWheelFriction = new WbVehicleFrictionCurve( 800f, 5.0f, 250.0f );
	public WbVehicleFrictionCurve sidewaysWheelFriction = new WbVehicleFrictionCurve( 650f, 5.0f, 200.0f );


	// Fields
	public float steerAngleMax01 = 45f;
	/// <summary>
	/// Two steering limits, 45 and 85; the private steerAngleMax below is a separate field.
	/// </summary>
	public float steerAngleMax02 = 85f;

	/// <summary>
	/// Defaults to four-wheel traction.
	/// </summary>
	public WbTractionMode tractionMode = WbTractionMode.FourWheel;
	public float stabilizerFactor = 1f;

	/// <summary>
	/// Enables traction control.
	/// </summary>
	public bool tractionControl = true;

	/// <summary>
	/// Enables ABS.
	/// </summary>
	public bool abs = true;

	/// <summary>
	/// Multiplier for Maximum Input for Motor Movement. Not a "World" Unit.
	/// </summary>
	public float motorMax = 1.0f;

	/// <summary>
	/// Motor Performance Peak.
	/// </summary>
	public float motorPerformancePeak = 1.0f;

	/// <summary>
	/// Multiplier for Force on Motor Movement. Not a "World" Unit.
	/// </summary>
	public float motorForceFactor = 1.8f;

	/// <summary>
	/// Multiplier for Brake Distance for Brake input. Not a "World" Unit.
	/// </summary>
	public float brakeForceFactor = 4.0f;

	/// <summary>
	/// Brake Balance between Front and Rear.
	/// </summary>
	public float brakeBalance = 0.40f;

	/// <summary>
	/// Friction multiplier when drifting.
	/// </summary>
	public float sidewaysDriftFriction = 0.5f;

	/// <summary>
	/// Both side grip values are below 1, and the rear value (0.9) is higher than the front (0.7).
	/// </summary>
	public float staticFrictionMax = 1500.0f;
	public float frontSidewaysGrip = 0.7f;
	public float rearSidewaysGrip = 0.9f;

	public float airDrag = 0.4f;
	/// <summary>
	/// Paired with airDrag above; the private drag fields below start at zero.
	/// </summary>
	public float frictionDrag = 2.0f;

	// Rolling Resistance
	public float rollingFrictionSlip = 0.075f;

	/// <summary>
	/// Vector results that start at zero and are held between updates.
	/// </summary>
	private Vector3 fDrag = Vector3.zero;
	private Vector3 frr = Vector3.zero;

	public float maxSpeedForward = 120.5f;
	public float maxSpeedBackward = 15.5F;
	/// <summary>
	/// Named as a squared magnitude, so it is compared against squared values, not plain speeds.
	/// </summary>
	public float maxAngularVelocitySqrMag = 0.5f;

	// Private fields.
	private float motorBalance = 0.5f;
	/// <summary>
	/// Private, so it cannot be tuned in the inspector, unlike antiRollBars.
	/// </summary>
	private float antiRollLevel = 2.0f;
	private float dragMagnitude;
	private float cDrag;
	private float crr;
	/// <summary>
	/// Defaults to 1 and is exposed through WheelDeltaTimeFactor.
	/// </summary>
	private float wheelDeltaTimeFactor = 1f;

	/// <summary>
	/// Raw driver inputs, written through the public properties below with no validation.
	/// </summary>
	private float steerInput;
	private float motorInput;
	private float brakeInput;
	private float handbrakeInput;
	private int gearInput;
	private float trackDriveLeftInput;
	private float trackDriveRightInput;	

	/// <summary>
	/// Overall slip values, with separate front and rear motor and brake copies below.
	/// </summary>
	private float motorSlip;
	private float brakeSlip;

	private float frontMotorSlip;
	private float frontBrakeSlip;
	private float rearMotorSlip;
	private float rearBrakeSlip;

	/// <summary>
	/// Starts at the origin with identity rotation until ResetPosition and ResetRotation are set.
	/// </summary>
	private Vector3 resetPosition = Vector3.zero;
	private Quaternion resetRotation = Quaternion.identity;

	/// <summary>
	/// A one-second delay value paired with a timestamp field.
	/// </summary>
	private float updateResetPositionDelay = 1f;
	private float updateResetPositionTime;

	/// <summary>
	/// A neutral multiplier of 1.
	/// </summary>
	private float maxSpeedModifier = 1f;

	private float adjustedMotorForce = 1f;
	/// <summary>
	/// Both start equal to maxSpeedForward's default of 120.5, so they match only while that
	/// default is unchanged.
	/// </summary>
	private float adjustedMaxSpeed = 120.5f;
	private float initialMaxSpeedForward = 120.5f;

	private float steerL;
	private float steerR;
	private float steerAngleMax;

	/// <summary>
	/// Has no initializer, so it stays null until assigned.
	/// </summary>
	List<string> vehicleGUIDs;

	// Public getters and setters.
	public float SteerInput { get { return steerInput; } set { steerInput = value; } }
	/// <summary>
	/// Plain accessors; the right and left steer values are stored independently.
	/// </summary>
	public float SteerL { get { return steerL; } set { steerL = value; } }
	public float SteerR { get { return steerR; } set { steerR = value; } }
	public float MotorInput { get { return motorInput; } set { motorInput = value; } }
	public float BrakeInput { get { return brakeInput; } set { brakeInput = value; } }
	public float HandbrakeInput { get { return handbrakeInput; } set { handbrakeInput = value; } }
	public int GearInput { get { return gearInput; } set { gearInput = value; } }

	public float TrackDriveLeftInput { get { return trackDriveLeftInput; } set { trackDriveLeftInput = value; } }
	public float TrackDriveRightInput { get { return trackDriveRightInput; } set { trackDriveRightInput = value; } }

	/// <summary>
	/// Plain access to the delta-time multiplier.
	/// </summary>
	public float WheelDeltaTimeFactor { get { return wheelDeltaTimeFactor; } set { wheelDeltaTimeFactor = value; } }

	/// <summary>
	/// Writing these only stores values; no transform is moved here.
	/// </summary>
	public Vector3 ResetPosition { get { return resetPosition; } set { resetPosition = value; } }
	public Quaternion ResetRotation { get { return resetRotation; } set { resetRotation = value; } }

	/// <summary>
	/// Writable directly, with no link back to maxSpeedForward or maxSpeedModifier.
	/// </summary>
	public float AdjustedMaxSpeed { get { return adjustedMaxSpeed; } set { adjustedMaxSpeed = value; } }
}
