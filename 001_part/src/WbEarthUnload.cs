/*
 * Holds the settings for unloading earth from a vehicle. It links to the load components and to a
 * rotation component with start and end unload angles. It also sets particle and mud particle
 * amounts, minimum and maximum pairs for height change and radius, and the raycast offset and
 * length. Audio loops, helper components and counters for blocked unloading complete it. All of
 * these are fields with default values that other components read or set.
 */
using UnityEngine;
using System.Collections.Generic;
public class WbEarthUnload : WbVehicleComponent
{
	[HideInInspector]
	public WbLoadComponent loadComponent;
	[HideInInspector]
	public WbCargoLoadComponent cargoLoadComponent;
	[HideInInspector]
	public bool unloadNow;
	public WbRotationComponent rotationComponent;
	public float startUnloadAngle;
	public float endUnloadAngle;
	private LayerMask raycastLayer;
	public WbEarthUnloadType unloadType = WbEarthUnloadType.ExternalUnloadCall;
	public int particlesPerSecond = 10;
	public float unloadTime = 1.5f;
	public bool smooth = true;
	/// <summary>
	/// Each range comes as a max/min pair, and the defaults keep the minimum below the maximum:
	/// 0.03 &lt; 0.05 and 1 &lt; 2.
	/// </summary>
	public float maxHeightChange = 0.05f;
	public float minHeightChange = 0.03f;
	public float maxRadius = 2f;
	public float minRadius = 1f;
	public List<WbEarthUnloadHelper> earthUnloadHelpers = new List<WbEarthUnloadHelper>();
	public Vector3 raycastOffset = Vector3.zero;
	public float raycastLength = 25f;
	public float unloadStopHeight = 1f;
	public float unloadWidth = 1f;
	public float unloadHeight = 1f;
	private ParticleSystem particles;
	private LayerMask earthCollisionLayer;
	private LayerMask earthLayer;
	public ParticleSystem mudParticles;
	public List<WbVehicleAudioSource> audioUnloadLoops;
	private bool audioIsPlaying;
	/// <summary>
	/// A fixed buffer of 16 collision events, allocated once per instance.
	/// </summary>
	private ParticleSystem.CollisionEvent[] collisionEvents = new ParticleSystem.CollisionEvent[16];
	private bool canUnload = true;
	private int collisionCounter;
	public int mudParticleCount = 15;
	public bool showRaycast;
	public bool setRecusively;
	[HideInInspector]
	public int unloaderID = 1;
	private float secondsToWait = 5f;
	private float lastMessageShown;
	[HideInInspector]
	public string messageToShow = "cantUnloadHere";
	private int blockedVerticesCount;
	public int maxBlockedCount = 5;
	public int maxNewCount = 2;
	[HideInInspector]
	public bool unloadBlocked;
}
