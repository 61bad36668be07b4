using UnityEngine;

/// <summary>
/// Area around a vehicle that traffic keeps clear of: lengthFront and lengthRear along the
/// vehicle, width across it.
/// </summary>
public class WbTrafficBlocker : MonoBehaviour
{
	public enum VehicleType
	{
		Large
	}

	public float lengthFront;
	public float lengthRear;
	public float width;

	public VehicleType vehicleType;
}
