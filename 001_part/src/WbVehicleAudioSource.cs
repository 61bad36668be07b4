using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives one looping clip whose volume and pitch move between min and max as the vehicle input
/// goes from rest to full.
/// </summary>
[Serializable]
public class WbVehicleAudioSource : WbVehicleComponent
{
	public WbAudioClip audioLoop;
	
	/// <summary>
	/// Volumes below this factor are treated as silent.
	/// </summary>
	public float silentFactor = 0.01f;	// below what value the the audio clip is silenced (external audio only)

	public bool useVolumeCurve;
	/// <summary>
	/// Used instead of the linear min to max range when useVolumeCurve is set.
	/// </summary>
	public AnimationCurve volumeCurve;
	public float minVolume = 0.6f;	// reached when vehicle at rest / not active (external audio only)
	public float maxVolume = 1f;	// reached when vehicle at full motor input / active (external audio only)
	
	public bool usePitchCurve;
	/// <summary>
	/// Used instead of the linear min to max range when usePitchCurve is set.
	/// </summary>
	public AnimationCurve pitchCurve;
	public float minPitch = 0.8f;	// reached when vehicle at rest / not active (external audio only)
	public float maxPitch = 1.2f;	// reached when vehicle at full motor input / active (external audio only)
	
	/// <summary>
	/// Rate at which currentAudioValue approaches targetAudioValue, smoothing sudden input changes.
	/// </summary>
	public float lerpSpeed;
	
	private float currentAudioValue;
	private float targetAudioValue;
	
	private List<WbVehicleComponent> activeVehicleComponents = new List<WbVehicleComponent>();
}
