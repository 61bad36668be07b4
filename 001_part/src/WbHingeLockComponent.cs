/*
 * Holds the settings of a lockable hinge built on a ConfigurableJoint: angle limits, spring,
 * damper and drag values for a free state and a snapping state, lock and unlock audio, and lock
 * flags. Its only method registers one optional key binding.
 */
using UnityEngine;

public class WbHingeLockComponent : WbVehicleComponent
{
	public WbVehicleAudioClip audioOpenLock;

	public WbVehicleAudioClip audioCloseLock;

	public bool hasManualInput;

	public bool buttonAltKeyIsAxis;

	public WbInputHelpIcon inputIcon = WbInputHelpIcon.Undefined;

	public string buttonName = string.Empty;

	public string buttonDefaultKey = string.Empty;

	public string buttonDefaultAltKey = string.Empty;

	public bool startLocked = true;

	public WbMovementComponent targetComponent;

	/// <summary>
	/// Defaults to 1, so with default settings the target must be fully filled before locking.
	/// </summary>
	public float minFillStateToLock = 1f;

	public float lockThreshold = 0.05f;

	public float lockState;

	public ConfigurableJoint confJoint;

	public Vector3 centerOfMass = new Vector3(0f, -0.05f, 0f);

	public float bounce;

	public bool hasLimits = true;

	public float minAngle = 5f;

	public float maxAngle = 85f;

	public float spring = 0.5f;

	public float damper = 0.5f;

	public float snapSpring = 1f;

	public float snapDamper = 0.5f;

	public float snapForce = 1f;

	public float freeAngularDrag = 0.25f;

	public float snapAngularDrag = 0.05f;

	/// <summary>
	/// Separate cached drives for the snap state and the free state.
	/// </summary>
	private JointDrive snapDrive;

	private JointDrive freeDrive;

	[HideInInspector]
	public bool manualOverride;

	public bool isLocked;

	public bool remoteLocked;

	public bool resetOnExit;

	public GameObject indicator;

	private Collider colliderToDisable;

	private bool disableCollider;

	public override void initInputDefinitions()
	{
		// When hasManualInput is false this method assigns nothing, so the component adds no key
		// binding of its own.
		if (hasManualInput)
		{
			inputDefinitions = new WbInputDefinition[1];
			inputDefinitions[0] = new WbInputDefinition();
			inputDefinitions[0].descriptionID = buttonName;
			inputDefinitions[0].defaultKeyCodeP = buttonDefaultKey;
			inputDefinitions[0].defaultKeyCodeS = buttonDefaultAltKey;
			inputDefinitions[0].inputHelpIcon = inputIcon;
			// Unlike the concrete drum's binding, this one is tagged with the inherited
			// functionGroup.
			inputDefinitions[0].functionGroup = functionGroup;
		}
	}
}
