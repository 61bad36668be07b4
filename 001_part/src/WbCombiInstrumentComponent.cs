/*
 * Holds the settings for one vehicle display element: a display type, and a movement type (toggle
 * by default) along translationAxis with toggle, end, reverse and curve options. It also has a
 * digital flag, a TextMesh, and private caches of vehicle speed, RPM, fill state and gear.
 */
using UnityEngine;

public class WbCombiInstrumentComponent : WbVehicleComponent
{
	public WbDisplayType displayType = WbDisplayType.None;
	public WbMovementType movementType = WbMovementType.Toggle;
	
	public float inputValue;
	public bool debugInputValue;
	
	private float vehicleSpeed;
	private float vehicleRPM;
	private float vehicleFillstate;
	private int vehicleGear;

	public WbMovementComponent WbMovementComponent;

	public Vector3 translationAxis = new Vector3(0, 0, 1);
	public float toggleValue = 5f;
	public float endValue;

	public bool reverse;

	public bool useLinearCurve = true;
	public AnimationCurve modCurve;
	
	public bool isDigital;

	private Transform t;
	private float currentTransformValue;
	private Vector3 startPosition;
	private Quaternion startRotation;
	private float maxValue;

	public TextMesh textMesh;
}
