/*
 * Holds the settings of a vehicle hook: audio, joint motion and limit values for the hook, its
 * helper and attached cargo, hook trigger areas, cargo fixpoints and line renderers, and key
 * bindings for hooking, turning and concrete flow. Its one method builds between one and four
 * input definitions. Which ones it builds depends on whether the hook is rotatable and whether a
 * concrete flow component is assigned. The slot index of each binding shifts with those two
 * settings.
 */
using System.Collections.Generic;
using UnityEngine;

public class WbHookComponent : WbVehicleComponent
{
	public WbVehicleAudioClip audioHookOn;

	public WbVehicleAudioClip audioHookOff;

	public WbInputHelpIcon inputIconHook = WbInputHelpIcon.Undefined;

	public string buttonHookName = string.Empty;

	public string buttonHookDefaultKey = string.Empty;

	public string buttonHookDefaultAltKey = string.Empty;

	public bool buttonHookAltKeyIsAxis;

	public WbInputHelpIcon inputIconTurnRight = WbInputHelpIcon.Undefined;

	public string buttonTurnRightName = string.Empty;

	public string buttonTurnRightDefaultKey = string.Empty;

	public string buttonTurnRightDefaultAltKey = string.Empty;

	public WbInputHelpIcon inputIconTurnLeft = WbInputHelpIcon.Undefined;

	public string buttonTurnLeftName = string.Empty;

	public string buttonTurnLeftDefaultKey = string.Empty;

	public string buttonTurnLeftDefaultAltKey = string.Empty;

	public WbInputHelpIcon inputIconConcreteFlow = WbInputHelpIcon.Undefined;

	public string buttonConcreteFlowName = string.Empty;

	public string buttonConcreteFlowDefaultKey = string.Empty;

	public string buttonConcreteFlowDefaultAltKey = string.Empty;

	public Vector3 centerOfMass;

	public ConfigurableJoint hookJoint;

	public Vector3 hookJointAnchorOffset = new Vector3(0f, 0f, 0f);

	public Transform helperParent;

	public Transform remoteHelperParent;

	public GameObject helperObject;

	public ConfigurableJoint helperJoint;

	public bool disconnectCargoOnFunctionSwitch;

	public bool flexibleHook;

	public bool rotatableHook;

	public float rotatableHookStrength = 5f;

	/// <summary>
	/// Acceleration is Unity's force mode that ignores the rigidbody's mass.
	/// </summary>
	public ForceMode rotatableHookForceMode = ForceMode.Acceleration;

	public float rotatableHookSlowDownLerp = 2f;

	public ConfigurableJointMotion motionX;

	public ConfigurableJointMotion motionY;

	public ConfigurableJointMotion motionZ;

	public float motionDamping;

	public ConfigurableJointMotion angularMotionX;

	public ConfigurableJointMotion angularMotionY;

	public ConfigurableJointMotion angularMotionZ;

	public float angularLimitX;

	public float angularDampingX;

	public float angularLimitY;

	public float angularDampingY;

	public float angularLimitZ;

	public float angularDampingZ;

	public ConfigurableJointMotion cargoMotionX;

	public ConfigurableJointMotion cargoMotionY;

	public ConfigurableJointMotion cargoMotionZ;

	public float cargoMotionLimit;

	public float cargoMotionDamping;

	public bool autoAlignCargo;

	public float motionLimit = 0.5f;

	public float autoAlignForce = 0.1f;

	public float autoAlignSpring = 0.1f;

	/// <summary>
	/// Trigger areas that belong to this hook; each WbHookTriggerComponent also points back to a
	/// hook component.
	/// </summary>
	public List<WbHookTriggerComponent> hookTriggers = new List<WbHookTriggerComponent>();

	/// <summary>
	/// Starts at Any, the same default the hook triggers use.
	/// </summary>
	private WbVehicleFunctionSubCategory hookRank = WbVehicleFunctionSubCategory.Any;

	public bool canDisconnect = true;

	private WbCargoObject triggeredCargoObject;

	private WbCargoObject connectedCargoObject;

	private bool isConnected;

	private float rotatableHookValue;

	private bool remoteConfigured;

	public Transform cargoConnectionPoint;

	public Transform[] cargoTargetFixpoints;

	public LineRenderer[] cargoLinerenderer;

	public Vector3 correctPosition;

	public Quaternion correctRotation;

	public WbMovementComponent blockComponentWhileConnected;

	public WbConcreteFlowComponent concreteFlowComponent;

	private WbInputDefinition concreteFlowInputDef;

	private bool concreteFlowIsAvailable;

	public bool forceHookPosition;

	/// <summary>
	/// Builds the key bindings in a fixed slot layout. Slot 0 is always the hook. A rotatable hook
	/// adds turn right and turn left in slots 1 and 2. Concrete flow takes the next free slot.
	/// </summary>
	public override void initInputDefinitions()
	{
		// This flag is set only here, so it reads false until this method has run.
		concreteFlowIsAvailable = concreteFlowComponent != null;
		// Array size by case: rotatable with flow is 4, rotatable alone is 3, flow alone is 2,
		// neither is 1. For example, rotatableHook false with a flow component gives 2 slots: the
		// hook, then flow.
		if (rotatableHook)
		{
			if (concreteFlowIsAvailable)
			{
				inputDefinitions = new WbInputDefinition[4];
			}
			else
			{
				inputDefinitions = new WbInputDefinition[3];
			}
		}
		else if (concreteFlowIsAvailable)
		{
			inputDefinitions = new WbInputDefinition[2];
		}
		else
		{
			inputDefinitions = new WbInputDefinition[1];
		}
		// The hook binding fills slot 0 in every case, so the array is never left empty.
		inputDefinitions[0] = new WbInputDefinition();
		inputDefinitions[0].descriptionID = buttonHookName;
		inputDefinitions[0].defaultKeyCodeP = buttonHookDefaultKey;
		inputDefinitions[0].defaultKeyCodeS = buttonHookDefaultAltKey;
		inputDefinitions[0].inputHelpIcon = inputIconHook;
		inputDefinitions[0].functionGroup = functionGroup;
		// With a rotatable hook, turn right always takes slot 1 and turn left slot 2, ahead of any
		// flow binding.
		if (rotatableHook)
		{
			inputDefinitions[1] = new WbInputDefinition();
			inputDefinitions[1].descriptionID = buttonTurnRightName;
			inputDefinitions[1].defaultKeyCodeP = buttonTurnRightDefaultKey;
			inputDefinitions[1].defaultKeyCodeS = buttonTurnRightDefaultAltKey;
			inputDefinitions[1].inputHelpIcon = inputIconTurnRight;
			inputDefinitions[1].functionGroup = functionGroup;
			inputDefinitions[2] = new WbInputDefinition();
			inputDefinitions[2].descriptionID = buttonTurnLeftName;
			inputDefinitions[2].defaultKeyCodeP = buttonTurnLeftDefaultKey;
			inputDefinitions[2].defaultKeyCodeS = buttonTurnLeftDefaultAltKey;
			inputDefinitions[2].inputHelpIcon = inputIconTurnLeft;
			inputDefinitions[2].functionGroup = functionGroup;
			// Slot 3 exists only when the array was sized to 4, which happens only when both
			// settings are on.
			if (concreteFlowIsAvailable)
			{
				inputDefinitions[3] = new WbInputDefinition();
				inputDefinitions[3].descriptionID = buttonConcreteFlowName;
				inputDefinitions[3].defaultKeyCodeP = buttonConcreteFlowDefaultKey;
				inputDefinitions[3].defaultKeyCodeS = buttonConcreteFlowDefaultAltKey;
				inputDefinitions[3].inputHelpIcon = inputIconConcreteFlow;
				inputDefinitions[3].functionGroup = functionGroup;
			}
		}
		else if (concreteFlowIsAvailable)
		{
			// Without rotation, the flow binding moves up to slot 1, so its index is 3 or 1
			// depending on rotatableHook.
			inputDefinitions[1] = new WbInputDefinition();
			inputDefinitions[1].descriptionID = buttonConcreteFlowName;
			inputDefinitions[1].defaultKeyCodeP = buttonConcreteFlowDefaultKey;
			inputDefinitions[1].defaultKeyCodeS = buttonConcreteFlowDefaultAltKey;
			inputDefinitions[1].inputHelpIcon = inputIconConcreteFlow;
			inputDefinitions[1].functionGroup = functionGroup;
		}
	}
}
