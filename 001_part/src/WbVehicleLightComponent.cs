/*
 * Holds a vehicle's lamp renderers: brake and reverse lights, rear, front and interior turning
 * signals, and an interior beacon, plus a beacon light component. It also has options to flash
 * turning signals when reversing or with a function group, and the status and state flags and
 * blinking speed used for turning signals.
 */
using UnityEngine;

public class WbVehicleLightComponent : WbVehicleComponent
{
	public bool turningSignalOnReverse;

	public MeshRenderer breakLightLeft;
	public MeshRenderer breakLightRight;

	public MeshRenderer reverseLightLeft;
	public MeshRenderer reverseLightRight;

	// rear turning signal
	public bool turningSignalOnFunctionGroup;
	/// <summary>
	/// Paired with turningSignalOnFunctionGroup; it defaults to the Function group.
	/// </summary>
	public WbVehicleFunctionGroup turningSignalFunctionGroup = WbVehicleFunctionGroup.Function;

	public MeshRenderer turningSignalBackLeft;
	public MeshRenderer turningSignalBackRight;

	// front turning signal
	public MeshRenderer turningSignalFrontLeft;
	public MeshRenderer turningSignalFrontRight;
	public MeshRenderer turningSignalInteriorLeft;
	public MeshRenderer turningSignalInteriorRight;

	public MeshRenderer beaconLightInterior;
	public WbVehicleBeaconLight vehicleBeaconLight;

	[HideInInspector]
	public bool turningSignalsLeftEnabled;
	[HideInInspector]
	public bool turningSignalsRightEnabled;

	private bool steeredRight;	// help for turning signals
	private bool steeredLeft;

	private WbVehicleControl vehicleControl;
	
	// status variables
	[HideInInspector]
	public bool turningSignalPlaying;
	/// <summary>
	/// Time value kept alongside turningSignalPlaying for the blinking cycle.
	/// </summary>
	private float turningSignalStartTime;
	
	// state variables
	private bool brakeLightsEnabled = true;
	/// <summary>
	/// These state flags, together with turningSignalsEnabled and turningSignalsReverseEnabled, all
	/// start true.
	/// </summary>
	private bool reverseLightsEnabled = true;
	
	[HideInInspector]
	public bool turningSignalsEnabled = true;
	private bool turningSignalsReverseEnabled = true;
	
	public float blinkingSpeed = 0.7f;	// for turning signals
}
