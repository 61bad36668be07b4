/*
 * Holds a beacon's halo object, its speed, enable and offline flags, and a rotation vector that
 * starts at zero.
 */
using UnityEngine;
using System;

[Serializable]
public class WbVehicleBeaconLight : WbVehicleComponent
{
	public GameObject haloObject;
	
	public float speed = 700f;		// rotation speed
	
	public bool isEnabled; // enabled beacon
	
	public bool runningOffline;
	
	private Vector3 rotation = Vector3.zero;
}
