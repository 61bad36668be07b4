/*
 * Fork-lift loading settings; RequireComponent makes Unity add a BoxCollider to this GameObject
 * when one is missing.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class WbForkLiftLoadingComponent : WbVehicleComponent
{
	public WbMovementComponent movementComponent;

	public WbMovementComponent movementComponentState;

	public Rigidbody connectedBody;

	[Range(0f, 1f)]
	public float switchState = 0.9f;

	public float distanceThreshold = 0.1f;

	public float dotThreshold = 0.98f;
}
