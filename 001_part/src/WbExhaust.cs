using UnityEngine;

public class WbExhaust : WbVehicleComponent
{
	//How many particles are emitted when the vehicle is standing still.
	public int particleCountStart = 20;

	// How many particles are omitted when the vehicle acclerates.
	public int particleCountDriving = 1;

	public int rpmThreshold = 1000;

	private int gear;

	public int Gear
	{
		get { return gear; }
		set { gear = value; }
	}
}
