/*
 * Holds the sound setup of a vehicle: one-shot clips for enter, exit, start, stop, horn and
 * impacts, looping sources for brake, skid and offroad, and lists of loops keyed by RPM,
 * transmission RPM or velocity. Public runtime values such as gear, RPM and inputs sit beside
 * ascending engine RPM thresholds and gear settings. The properties expose private timing and
 * state. Each loop entry caches whether its audio source is set through CheckAudioLoop, which must
 * be called again after audioLoop changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbVehicleSound : WbVehicleComponent {
	public WbVehicleAudioClip audioVehicleEnter;
	public WbVehicleAudioClip audioVehicleExit;
	public WbVehicleAudioClip audioVehicleStart;
	public WbVehicleAudioClip audioVehicleStop;
	public WbVehicleAudioClip audioReleaseAir;
	public WbVehicleAudioClip audioGearShift;
	public WbVehicleAudioSource audioBrake;
	public WbVehicleAudioSource audioReverseGearBeep;
	public WbVehicleAudioClip audioTurningSignal;
	public WbVehicleLightComponent lightComponent;
	public WbVehicleAudioClip audioHorn;
	public WbVehicleAudioSource audioVehicleSkid;
	/// <summary>
	/// A skid range of 0 to 1, private and fixed, while the offroad and impact ranges are public.
	/// </summary>
	private float skidMin;
	private float skidMax = 1f;
	public WbVehicleAudioSource audioSurfaceOffroad;
	public float offroadMin = 1f;
	public float offroadMax = 10.0f;
	public WbVehicleAudioClip audioBodyImpact;
	public float impactMin = 0.1f;
	public float impactMax = 10f;
	public float impactMinPitch = 0.3f;
	public float impactMaxPitch = 0.6f;
	/// <summary>
	/// Random spread on top of the interpolated impact pitch, with volume following the same
	/// pattern.
	/// </summary>
	public float impactRandomPitch = 0.1f;
	public float impactMinVolume = 0.8f;
	public float impactMaxVolume = 1f;
	public float impactRandomVolume = 0.1f;

	public float engineStartOffset = -0.1f;
	public int currentGear;
	public float transmissionRPM;
	public float forwardInput;
	public float brakeInput;
	public float engineRPM;

	public float skidValue;
	public float offroadValue;

	/// <summary>
	/// Ascending thresholds: idle 500 below gear-down 1000 below gear-up 2500 below max 3000.
	/// </summary>
	public float engineIdleRPM = 500f;
	public float engineGearDownRPM = 1000f;
	public float engineGearUpRPM = 2500f;
	public float engineMaxRPM = 3000f;
	
	public int gearCount = 5;
	public float transmissionRatio = 13.6f;
	public float engineGearUpSpeed = 5f;
	public float engineGearDownSpeed = 20f;
	
	public List<WbVehicleSoundRPM> vehicleRPMSounds = new List<WbVehicleSoundRPM>();
	public List<WbVehicleSoundTransmission> vehicleTransmissionSounds = new List<WbVehicleSoundTransmission>();
	public List<WbVehicleSoundVelocity> vehicleVelocitySounds = new List<WbVehicleSoundVelocity>();

	/// <summary>
	/// Infinity means no air release end is pending until a real time is set.
	/// </summary>
	private float releaseAirEndTime = Mathf.Infinity;
	
	private WbVehicleVisuals vehicleVisuals;
	private WbVehicleControl vehicleControl;
	
	private int lastGear;
	
	private float engineDamp;
	
	private bool vehicleStarting;
	private float vehicleStartTime;
	private bool vehicleDriven;
	private float vehicleHornValue;
	
	/// <summary>
	/// Setting true takes effect at once; setting false only clears the flag once Time.time has
	/// reached vehicleStartTime. For example, with a start time of 5, a false written at time 4 is
	/// ignored, and one written at 5 or later clears it.
	/// </summary>
	public bool VehicleStarting { 
		get { 
			return vehicleStarting; 
		} 
		set { 
			if (value) {
				vehicleStarting = true;
			} else { 
				if (Time.time >= vehicleStartTime)
  					vehicleStarting = false;
			}
		} 
	}
	public float VehicleStartTime { get { return vehicleStartTime; } set { vehicleStartTime = value; } }
	[WbExportRuntimeProperty]
	public bool IsStarted { get { return vehicle.isStarted; } set { vehicle.isStarted = value; } }
	public float EngineDamp { get { return engineDamp; } set { engineDamp = value; } }
	public float VehicleHornValue { get { return vehicleHornValue; } set { vehicleHornValue = value; } }
	public float ReleaseAirEndTime { get { return releaseAirEndTime; } set { releaseAirEndTime = value; } }
	public int LastGear { get { return lastGear; } set { lastGear = value; } }
	public bool VehicleDriven { get { return vehicleDriven; } set { vehicleDriven = value; } }
}

[System.Serializable]
public class WbVehicleSoundRPM {
	public WbVehicleAudioSource audioLoop;
	[HideInInspector]
	public bool hasAudioLoop;
	
	public float minRPM = 500f;
	public float maxRPM = 1200f;
	
	/// <summary>
	/// Caches the null check in hasAudioLoop; call it again after audioLoop is reassigned.
	/// </summary>
	public void CheckAudioLoop() {
		hasAudioLoop = audioLoop != null;
	}
}

[System.Serializable]
public class WbVehicleSoundTransmission {
	public WbVehicleAudioSource audioLoop;
	[HideInInspector]
	public bool hasAudioLoop;

	public float minRPM = 500f;
	/// <summary>
	/// The defaults run from 500 to 200.
	/// </summary>
	public float maxRPM = 200f;
	
	public void CheckAudioLoop() {
		hasAudioLoop = audioLoop != null;
	}
}

[System.Serializable]
public class WbVehicleSoundVelocity {
	public float minVelocity;
	public WbVehicleAudioSource audioLoop;
	[HideInInspector]
	public bool hasAudioLoop;
    /// <summary>
    /// The velocity range defaults to 0 to 2.
    /// </summary>
    public float maxVelocity = 2f;
	public void CheckAudioLoop() {
		hasAudioLoop = audioLoop != null;
	}
}
