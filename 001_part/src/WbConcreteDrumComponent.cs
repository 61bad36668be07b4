/*
 * Configures a rotating drum: its rotation axis, speed, direction-change speed and threshold, an
 * optional linked concrete flow component, and the single key binding it registers.
 */
using UnityEngine;

public class WbConcreteDrumComponent : WbVehicleComponent
{
	public bool buttonAltKeyIsAxis;

	public WbInputHelpIcon inputIcon = WbInputHelpIcon.Undefined;

	public string buttonName = string.Empty;

	public string buttonDefaultKey = string.Empty;

	public string buttonDefaultAltKey = string.Empty;

	public WbAxis rotationAxis = WbAxis.Y;

	public float rotationSpeed = 0.5f;

	public float directionChangeSpeed = 0.5f;

	public float rotationThreshold = 0.05f;

	/// <summary>
	/// The default up vector matches the default rotationAxis of Y.
	/// </summary>
	private Vector3 rotationVector = Vector3.up;

	private float internalRotationSpeed;

	private int internalRotationState;

	private bool manualOverride;

	private bool initialized;

	public WbConcreteFlowComponent concreteFlowComponent;

	private bool hasFlowComponent;

	/// <summary>
	/// Builds exactly one input definition from the button fields; unlike the hinge lock and hook
	/// components, it leaves functionGroup unset.
	/// </summary>
	public override void initInputDefinitions()
	{
		inputDefinitions = new WbInputDefinition[1];
		inputDefinitions[0] = new WbInputDefinition();
		inputDefinitions[0].descriptionID = buttonName;
		inputDefinitions[0].defaultKeyCodeP = buttonDefaultKey;
		inputDefinitions[0].defaultKeyCodeS = buttonDefaultAltKey;
		inputDefinitions[0].inputHelpIcon = inputIcon;
	}
}
