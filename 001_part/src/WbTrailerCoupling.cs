/*
 * Holds a trailer coupling's setup: a coupling type (big by default), a position and a connection
 * distance of 0.5, x/y/z angular limits of 25, 125 and 5, a private ConfigurableJoint, the
 * connected vehicle coupling, and stabilizer and extension components.
 */
using System;
using UnityEngine;

[WbVehicleEditorNotIncluded]
[Serializable]
public class WbTrailerCoupling : WbVehicleComponent
{
	public WbVehicleCouplingType couplingType = WbVehicleCouplingType.Big;

	public Vector3 couplingPosition;
	public float couplingDistance = 0.5f;

	public float angularLimitX = 25f;
	public float angularLimitY = 125f;
	public float angularLimitZ = 5f;

	private ConfigurableJoint couplingJoint;
	public WbVehicleCoupling connectedVehicleCoupling;

	public WbStabilizerComponent stablizierComponent;
	public WbVehicleExtension extensionComponent;
}
