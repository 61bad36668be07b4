/*
 * Links a vehicle to a hook component, a connected rigidbody and a list of movement components,
 * with a blocking speed.
 */
using System.Collections.Generic;
using UnityEngine;

public class WbContainerLoadingComponent : WbVehicleComponent
{
	public WbHookComponent hookComponent;

	public Rigidbody connectedBody;

	public List<WbMovementComponent> movementComponents = new List<WbMovementComponent>();

	public float blockSpeed = 15f;

	private WbCargoObject testCargo;

	private bool initialized;
}
