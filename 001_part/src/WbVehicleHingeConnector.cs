/*
 * Holds a centre of mass, a configurable joint and a hidden target rotation.
 */
using UnityEngine;

public class WbVehicleHingeConnector : WbVehicleComponent {
	public Transform centerOfMass;
	public ConfigurableJoint configJoint;
	[HideInInspector]
	public Quaternion targetRotation;
}
