/*
 * Holds the settings for a moving interior part: a movement type (rotation by default), a movement
 * component, an axis, a transform amount and a lerp speed. It has optional named manual inputs and
 * exposes read-only left/right inputs and a settable current transform value.
 */
using UnityEngine;

public class WbInteriorDynamicsComponent : WbVehicleComponent
{
	public WbMovementType movementType = WbMovementType.Rotation;
	public WbMovementComponent movementComponent;
	
	public Vector3 axis = Vector3.zero;

	public float transformValue = 5f;

	public float lerpSpeed = 1f;

	public bool manualInput;
	public string inputOneName;
	public string inputTwoName;
	
	private float leftInput;
	public float LeftInput
	{
		get { return leftInput; }
	}

	private float rightInput;
	public float RightInput
	{
		get { return rightInput; }
	}

	private float currentTransform;
	public float CurrentTransform
	{
		get { return currentTransform; }
		set { currentTransform = value; }
	}
	
	private Transform t;
	private Quaternion startRotation;
}
