/*
 * One inspector flag that defaults to true, on a plain MonoBehaviour rather than a vehicle
 * component.
 */
using UnityEngine;

public class WbVehicleIgnoreMeshForBatching : MonoBehaviour {
	public bool ignoreMesh = true;
}
