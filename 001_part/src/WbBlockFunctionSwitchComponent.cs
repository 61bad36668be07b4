/*
 * Declares settings only, with no logic: a message key that defaults to "componentsNotRetracted",
 * an optional success message, lists of movement and stabilizer components with a group state
 * limit, and single drilling and shovel references.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbBlockFunctionSwitchComponent : WbVehicleComponent {
	public string message = "componentsNotRetracted";
	public bool showSuccessMsg;
	public string successMessage = string.Empty;
	/// <summary>
	/// Private, so it is not serialized with the public settings.
	/// </summary>
	private bool msgShown;

	public List<WbMovementComponent> movementComponents = new List<WbMovementComponent>();
	public float maxGroupState = 1f;
	public bool useEndPosition;

	public List<WbStabilizerComponent> stabilizerComponents = new List<WbStabilizerComponent>();

	public WbDrillingComponent drillingComponent;
	public bool checkIfDrillingUnderEarth;
	
	public WbShovel2 shovel;
}

[System.Serializable]
public class WbBlockFunctionSwitchObject {
	public WbVehicleComponent blockComponent;
	public float stateThreshold;
}
