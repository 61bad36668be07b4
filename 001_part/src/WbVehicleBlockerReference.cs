/*
 * Tags an object with the GUID of the vehicle or trailer it belongs to. The init overload that is
 * called sets IsVehicle to true for a vehicle and false for a trailer, and before any init the
 * GUID is empty.
 */
using UnityEngine;

public class WbVehicleBlockerReference : MonoBehaviour
{
	private string vehicleGUID = string.Empty;
	private bool isVehicle;
	
	public string VehicleGUID
	{
		get { return vehicleGUID; }
	}
	
	public bool IsVehicle
	{
		get { return isVehicle; }
	}
	
	public void init(WbVehicle vehicle)
	{
		vehicleGUID = vehicle.VehicleGUID;
		isVehicle = true;
	}
	
	public void init(WbTrailer trailer)
	{
		vehicleGUID = trailer.VehicleGUID;
		isVehicle = false;
	}
}
