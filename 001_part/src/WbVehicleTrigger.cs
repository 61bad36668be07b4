using UnityEngine;

/// <summary>
/// Sits on the trigger box around a vehicle or trailer and names which one it belongs to.
/// </summary>
public class WbVehicleTrigger : MonoBehaviour
{
	public WbVehicle vehicle;
	public WbTrailer trailer;
}
