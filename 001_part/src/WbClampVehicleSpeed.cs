/*
 * Stores a speed limit of 10 and a state limit of 0.2 for one movement component, with private
 * clamped, control and cached backward fields.
 */
using UnityEngine;

public class WbClampVehicleSpeed : WbVehicleComponent {
	public string message = "slowVehicleDown";
	public float maxState = 0.2f;
	public float maxSpeed = 10f;
	public WbMovementComponent componentGroup;
	public bool showMessage = true;

	private bool isClamped;
	private WbVehicleControl control;
	private float cacheMaxBackward;
}
