/*
 * Holds network sync state for a vehicle: its PhotonView, its components, four pivot points, a
 * display speed, the id of a connected trailer, a target position and rotation with thresholds of
 * 0.2 in distance and 2 in degrees, frame counters, and view and owner ids.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbSyncVehicle : MonoBehaviour
{
	public PhotonView pview;

	WbVehicle vehicle;

   	[HideInInspector]
    public Vector3 velocity;

	List<WbVehicleComponent> vehicleComponents;

	Vector3 pivotFL;

	Vector3 pivotFR;

	Vector3 pivotRL;

	Vector3 pivotRR;

	float vehicleDisplaySpeed;

	string connectedTrailerId;

	bool initialized = false;

	Vector3 correctVehiclePos = Vector3.zero;

	Quaternion correctVehicleRot = Quaternion.identity;

	float syncThresholdDistance = 0.2f;

	float syncThresholdDegree = 2f;

	float posDifference = 0;

	float rotDifference = 0;

	float threshold = 1;

	int lastFrameCount = 0;

	int frameThresholdSyncRate = 60;

	bool firstSend = true;

	bool hardSync = false;

	bool cargoFixated = false;

	public int myViewID = 0;

	public int myOwnerID = 0;
}
