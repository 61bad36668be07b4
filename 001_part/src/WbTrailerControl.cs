/*
 * Holds a trailer's driving setup: center of mass, brake and stabilizer factors, anti-roll bars,
 * forward and sideways friction curves, drift and grip values, drag terms, its wheel list and
 * optional active steering. Steering input bindings come from the inspector fields for right and
 * left. They are built into input definitions only when active steering is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[WbVehicleEditorNotIncluded]
[Serializable]
public class WbTrailerControl : WbVehicleComponent
{
	public Transform centerOfMass;
	
	public float brakeForceFactor = 4f;
	public float stabilizerFactor = 1f;
	public List<WbVehicleAntiRollBar> antiRollBars = new List<WbVehicleAntiRollBar>();

	public WbVehicleFrictionCurve forwardWheelFriction;
	public WbVehicleFrictionCurve sidewaysWheelFriction;

	public float sidewaysDriftFriction = .5f;
	public float sidewaysGripFactor = .5f;
	public float staticFrictionMax = 2000f;

	public bool activeSteering;
	public float activeSteeringSpeed = 1f;
	public float activeSteeringMaxAngle = 45f;
	/// <summary>
	/// Degrees; private and fixed.
	/// </summary>
	private float activeSteeringThreshold = 15f;

	private float currentSteerAngle;
	public float targetSteerAngle;
	private float inputSteer;

	[HideInInspector]
	public List<WbTrailerWheel> wheels = new List<WbTrailerWheel>();

	public bool buttonSteerRightAltKeyIsAxis;
	public WbInputHelpIcon inputIconSteerRight = WbInputHelpIcon.Undefined;
	public string buttonSteerRightName = string.Empty;
	public string buttonSteerRightDefaultKey = string.Empty;
	public string buttonSteerRightDefaultAltKey = string.Empty;

	public bool buttonSteerLeftAltKeyIsAxis;
	public WbInputHelpIcon inputIconSteerLeft = WbInputHelpIcon.Undefined;
	public string buttonSteerLeftName = string.Empty;
	public string buttonSteerLeftDefaultKey = string.Empty;
	public string buttonSteerLeftDefaultAltKey = string.Empty;
	
	//Drag amount depending on vehicle speed.
	public float airDrag = .1f;
	public float frictionDrag = 1f;

	private Vector3 fDrag = Vector3.zero;

	private float dragMagnitude;

	private Vector3 frr = Vector3.zero;
	
	private float cDrag;
	private float crr;
	
	public float rollingFrictionSlip = 0.075f;

	private WbVehicleControl connectedVehicleControl;

	/// <summary>
	/// The reset pose starts at the world origin with no rotation.
	/// </summary>
	private Vector3 resetPosition = Vector3.zero;
	private Quaternion resetRotation = Quaternion.identity;

	/// <summary>
	/// With activeSteering off, this method leaves inputDefinitions untouched, so it defines no
	/// steering keys.
	/// </summary>
	public override void initInputDefinitions()
	{
		if(activeSteering)
		{
			// Slot order is fixed: index 0 takes the steer-right settings and index 1 the
			// steer-left ones, and both carry this component's functionGroup.
			inputDefinitions = new WbInputDefinition[2];
			
			// descriptionID takes the button name; the P and S key codes take the default key and
			// the alternate default key.
			inputDefinitions[0] = new WbInputDefinition();
			inputDefinitions[0].descriptionID = buttonSteerRightName;
			inputDefinitions[0].defaultKeyCodeP = buttonSteerRightDefaultKey;
			inputDefinitions[0].defaultKeyCodeS = buttonSteerRightDefaultAltKey;
			inputDefinitions[0].inputHelpIcon = inputIconSteerRight;
			inputDefinitions[0].functionGroup = functionGroup;
			
			inputDefinitions[1] = new WbInputDefinition();
			inputDefinitions[1].descriptionID = buttonSteerLeftName;
			inputDefinitions[1].defaultKeyCodeP = buttonSteerLeftDefaultKey;
			inputDefinitions[1].defaultKeyCodeS = buttonSteerLeftDefaultAltKey;
			inputDefinitions[1].inputHelpIcon = inputIconSteerLeft;
			inputDefinitions[1].functionGroup = functionGroup;
		}	
	}
}
