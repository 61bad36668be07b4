/*
 * Holds per-trailer sync state: the trailer and its components, the steering input, and a target
 * position and rotation with thresholds of 0.2 in distance and 2 in degrees.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbSyncTrailer : MonoBehaviour
{
	WbTrailer trailer;

	List<WbVehicleComponent> trailerComponents;

	public float steerInput;

	float posDifference = 0;

	float rotDifference = 0;

	bool initialized = false;

	Vector3 correctTrailerPos = Vector3.zero;

	Quaternion correctTrailerRot = Quaternion.identity;

	float syncThresholdDistance = 0.2f;

	float syncThresholdDegree = 2f;
}
