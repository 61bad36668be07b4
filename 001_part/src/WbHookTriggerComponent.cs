/*
 * Links a trigger area to a hook component and holds a cargo object hidden from the inspector,
 * with a rank defaulting to Any.
 */
using UnityEngine;

public class WbHookTriggerComponent : WbVehicleComponent
{
	public WbHookComponent hookComponent;

	[HideInInspector]
	public WbCargoObject cargoObject;

	private BoxCollider triggerCollider;

	private bool initialized;

	private bool triggerActive;

	private WbVehicleFunctionSubCategory hookRank = WbVehicleFunctionSubCategory.Any;
}
