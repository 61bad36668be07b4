/*
 * A serializable set of grip, grip range, drift and drift slope values; the three-argument
 * constructor leaves driftSlope at zero.
 */
using System;
using UnityEngine;

[System.Serializable]
public class WbVehicleFrictionCurve
{
	public float driftSlope;

	public float grip = 800f;

	public float gripRange = 5f;

	public float drift = 250f;

	public WbVehicleFrictionCurve()
	{
	}

	public WbVehicleFrictionCurve(float grip, float gripRange, float drift)
	{
		this.grip = grip;
		this.gripRange = gripRange;
		this.drift = drift;
	}
}
