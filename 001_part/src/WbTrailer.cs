/*
 * Holds a trailer's setup and runtime state and exposes it through properties. Fill level is kept
 * as a 0–1 fraction of fillAmount. Setting it pushes the value into every fill-plane component
 * and, while a vehicle is attached and display is not Off, into that vehicle's FillState. The
 * attached vehicle and the hasVehicle flag change together through ConnectedVehicle. Components
 * whose isVehicle is false share this trailer's blockedInputs dictionary.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WbTrailer : WbRestorableObject {
	#region variables
	public const float CARGO_CHECK_HEIGHT = 3.4f;
	public const float CARGO_CHECK_DISTANCE = 3.2f;

	public string vehicleID;
	private bool vehicleIndexActive;
	private int vehicleIndex = -1;
	public WbTrailerType trailerType = WbTrailerType.Undefined;
	public WbVehicleSpawnType vehicleSpawnType;
	public bool startVehicle;
	public WbVehicleData vehicleData;
	public Vector3 startPosition = Vector3.zero;
	public Vector3 startRotation = Vector3.zero;
	
	public WbTrailerControl trailerControl;
	public WbTrailerVisuals trailerVisuals;
	public WbSyncTrailer syncTrailer;
	public BoxCollider vehicleTrigger;
	private WbTrafficBlocker[] trafficBlockers;
	private Transform vehicleTransform;
	public Transform drivingParent;
	public Transform componentsParent;

	public bool initialized;
	public bool isActive;
	public bool isStarted;
	public bool isActiveOnPeer;
	public float motorForceAdjustFactorEmpty = 1.0f;
	public float motorForceAdjustFactorLoaded = 1.0f;
	public float maxSpeed = 80.5f;

	private WbVehicle connectedVehicle;
	/// <summary>
	/// Mirrors whether connectedVehicle is set; the ConnectedVehicle setter updates both together,
	/// so assign through the property rather than the field.
	/// </summary>
	private bool hasVehicle;
	public WbVehicleFunction mainVehicleFunction;
	
	private List<WbStabilizerComponent> activeStabilizer = new List<WbStabilizerComponent>();
	public List<WbStabilizerComponent> allStabilizer = new List<WbStabilizerComponent>();
	
	public float vehicleCondition = 1.0f;
	public List<WbVehicleFunction> vehicleFunctions = new List<WbVehicleFunction>();
	
	
	public float fillState;
	public WbFillStateDisplayType fillStateDisplay;
	public float fillAmount;
	public WbVehicleBulkType bulkType;
	
	
	public List<WbVehicleComponent> vehicleComponents = new List<WbVehicleComponent>();
	/// <summary>
	/// The per-phase component arrays start empty rather than null, so a loop over a phase with no
	/// components runs zero times.
	/// </summary>
	public WbVehicleComponent[] updateComponents = new WbVehicleComponent[0];
	public WbVehicleComponent[] remoteUpdateComponents = new WbVehicleComponent[0];
	public WbVehicleComponent[] updateAudioComponents = new WbVehicleComponent[0];
	public WbVehicleComponent[] fixedUpdateComponents = new WbVehicleComponent[0];
	public WbVehicleComponent[] remoteFixedUpdateComponents = new WbVehicleComponent[0];
	public WbVehicleComponent[] lateUpdateComponents = new WbVehicleComponent[0];
	public WbVehicleComponent[] remoteLateUpdateComponents = new WbVehicleComponent[0];
	
	private List<WbVehicleFunctionGroup> componentGroups = new List<WbVehicleFunctionGroup>();
	public int currentComponentGroupIndex;
	private List<Rigidbody> dynamicRigidbodies = new List<Rigidbody>();
	
	[HideInInspector]
	public List<WbVehicleComponentRoot> componentRoots = new List<WbVehicleComponentRoot>();
	public WbFillPlaneComponent[] fillPlaneComponents;
	
	public bool doInitSync;
	private int initSyncCounter;
	private bool initSyncInUpdate;
	
	public Collider[] antiWobbleCollider;
	public BoxCollider vehiclePreCheckCollider;
	
	public List<WbCargoLoadingComponent> cargoLoadingComponents = new List<WbCargoLoadingComponent>();
	
	/// <summary>
	/// Maps an input id to the components currently blocking it; components reach this same
	/// dictionary through blockInput and freeInput, so an input stays blocked until every blocker
	/// frees it.
	/// </summary>
	public Dictionary<string, List<WbVehicleComponent>> blockedInputs = new Dictionary<string, List<WbVehicleComponent>>();
	
	private WbCargoObject childCargo;
	
	[HideInInspector]
	public bool usedFallbackOnRestore;
	private Transform offsetTransform;
	
	#endregion
	
	#region getters/setters
	
	public string VehicleID {
		get {
			return vehicleID;
		}
		set {
			vehicleID = value;
		}
	}
	
	/// <summary>
	/// The GUID is the inherited restorableObjectId, so both names refer to one value.
	/// </summary>
	public string VehicleGUID {
		get {
			return restorableObjectId;
		}
		set  {
			restorableObjectId = value;
		}
	}
	
	public Transform VehicleTransform {
		get {
			return vehicleTransform;
		}
	}
	
	public BoxCollider VehicleTrigger {
		get {
			return vehicleTrigger;
		}
	}
	
	public WbVehicle ConnectedVehicle {
		get {
			return connectedVehicle;
		}
		set {
			connectedVehicle = value;
			if(connectedVehicle != null) {
				hasVehicle = true;
			} else {
				hasVehicle = false;
			}
		}
	}
	
	public List<Rigidbody> DynamicRigidbodies {
		get {
			// Destroyed rigidbodies compare equal to null through Unity's overloaded ==. They are
			// gathered first and removed in a second pass, because removing from a List inside its
			// own foreach throws. The pruned list itself is returned.
			List<Rigidbody> rigidbodiesToRemove = new List<Rigidbody>();
			foreach(Rigidbody rb in dynamicRigidbodies) {
				if(rb == null) {
					rigidbodiesToRemove.Add(rb);
				}
			}
			foreach(Rigidbody rb in rigidbodiesToRemove) {
				if(dynamicRigidbodies.Contains(rb)) {
					dynamicRigidbodies.Remove(rb);
				}
			}
			return dynamicRigidbodies;
		}
	}
	
	public float VehicleCondition {
		get {
			return vehicleCondition;
		}
		set {
			// Clamped to 0–1, so 1.3 is stored as 1 and -0.2 as 0.
			vehicleCondition = Mathf.Clamp01(value);
		}
	}
	
	public float FillState {
		get {
			return fillState;
		}
		set {
			fillState = Mathf.Clamp01(value);
			// Outside play mode, for example when set from the editor, only the stored value
			// changes.
			if(Application.isPlaying) {
				foreach(WbFillPlaneComponent comp in fillPlaneComponents) {
					comp.updateFillplane(fillState);
				}
				// The vehicle's own FillState setter clamps again and updates its fill planes, so
				// the pulling vehicle shows the trailer's level unless display is Off.
				if(hasVehicle && fillStateDisplay != WbFillStateDisplayType.Off) {
					ConnectedVehicle.FillState = fillState;
				}
			}
		}
	}
	
	public float FillAmount {
		get {
			return fillAmount;
		}
	}
	
	public float CurrentFillAmount {
		get {
			// Absolute amount: a fillAmount of 20 at fillState 0.5 gives 10.
			return fillAmount*fillState;
		}
		set  {
			// For example, 5 of 20 stores a fillState of 0.25, and 30 of 20 is clamped to 1; with no
			// fillAmount the state is 0.
			FillState = fillAmount == 0f ? 0f : value/fillAmount;
		}
	}
	
	public WbVehicleFunctionCategory VehicleFunctionCategory {
		get {
			return mainVehicleFunction.category;
		}
		set {
			mainVehicleFunction.category = value;
		}
	}
	
	public WbVehicleFunctionSubCategory VehicleFunctionSubCategory {
		get {
			return mainVehicleFunction.subCategory;
		}
		set {
			mainVehicleFunction.subCategory = value;
		}
	}
	
	public bool IsStabilized {
		get {
			// True while at least one stabilizer is in the active list; allStabilizer is not
			// consulted.
			return activeStabilizer.Count > 0;
		}
	}
	
	public float MaxSpeed {
		get {
			return maxSpeed;
		}
	}
	
	public Vector3 CurrentPosition {
		get {
			// Reads offsetTransform, which must be assigned before either position or rotation is
			// read.
			return offsetTransform.position;
		}
	}
	
	public Quaternion CurrentRotation {
		get {
			return offsetTransform.rotation;
		}
	}
	
	public string VehicleName {
		get {
			return vehicleData.vehicleName;
		}
	}
	#endregion
}
