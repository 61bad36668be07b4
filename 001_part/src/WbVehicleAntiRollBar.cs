using UnityEngine;

/// <summary>
/// Anti-roll bar of one axle, linking its left and right WheelColliders.
/// </summary>
public class WbVehicleAntiRollBar : WbVehicleComponent
{
	public WheelCollider wheelColL;
	public WheelCollider wheelColR;
}
