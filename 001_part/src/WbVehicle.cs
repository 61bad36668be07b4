/*
 * Holds a drivable vehicle's setup, seating, attachment and runtime state and exposes it through
 * properties. Seats are filled through Driver, which also fills the passenger seat on single-seat
 * vehicles. The attached trailer is set through ConnectedTrailer, which keeps HasTrailer in step.
 * Fill level is a clamped 0–1 fraction of fillAmount, pushed into every fill-plane component while
 * playing; a connected trailer's FillState setter also writes into it. Components with isVehicle
 * set share the blockedInputs dictionary to block and free inputs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WbVehicle : WbRestorableObject {
	public const WbVehicleFunctionGroup DEFAULT_VEHICLE_MODE = WbVehicleFunctionGroup.Drive;
	public const float VEHICLE_SWITCH_MIN_SPEED = 1.5f;
	public float functionSwitchMinSpeed = 2.5f;
	
	public WbCharacter driverCharacter;
	public WbCharacter passengerCharacter;
	public bool isSingleSeat;
	
	[HideInInspector]
	public string vehicleID;
	private bool vehicleIndexActive;
	private int vehicleIndex = -1;
	public WbVehicleType vehicleType;
	[HideInInspector]
	public WbVehicleSpawnType vehicleSpawnType;
	public bool startVehicle;
	public Vector3 vehicleExitOffset = new Vector3(1.5f, 0.5f, -0.4f);
	public WbVehicleData vehicleData;	
	
	public bool showCommonTooltip;
	public Transform commonTooltipAnchor;
	private WbInputDefinition[] commonTooltipInputs;
	
	public bool showDrivingTooltip;
	public WbInputDefinition[] euroControlInputs;
	public Transform drivingTooltipAnchor;
	private WbInputDefinition[] drivingTooltipInputs;
	
	public Transform trackDriveTooltipAnchorLeft;
	private WbInputDefinition[] trackDriveTooltipInputsLeft;
	public Transform trackDriveTooltipAnchorRight;
	private WbInputDefinition[] trackDriveTooltipInputsRight;
	
	public WbVehicleControl vehicleControl;
	public WbVehicleVisuals vehicleVisuals;
	public WbVehicleInterior vehicleInterior;
	public WbVehicleInput vehicleInput;
	public WbVehicleSound vehicleSound;
	public WbSyncVehicle syncVehicle;
	public BoxCollider vehicleTrigger;
	public WbTrafficBlocker[] trafficBlockers;
	public WbHeavyDutyComponent heavyDutyComp;

	private Transform vehicleTransform;
	public Transform drivingParent;
	public Transform componentsParent;
	
	public Transform driverSeat;
	public Transform passengerSeat;
	public Transform functionSeat;
	public bool functionSeatEqualsDriverSeat;
	
	public bool vehicleExitOnBothSides;
	
	public bool initialized;
	public bool isActive;
	public bool isStarted;
	public bool isActiveOnPeer;
	
	private WbTrailer connectedTrailer;
	/// <summary>
	/// Mirrors whether connectedTrailer is non-null; the ConnectedTrailer setter updates both
	/// together.
	/// </summary>
	private bool hasTrailer;
	public WbVehicleFunction mainVehicleFunction;
	
	private List<WbStabilizerComponent> activeStabilizer = new List<WbStabilizerComponent>();
	public List<WbStabilizerComponent> allStabilizer = new List<WbStabilizerComponent>();
	private FixedJoint stabilizerJoint;
	/// <summary>
	/// The Range attribute limits only the inspector slider to 0–1. Assignments from code are not
	/// clamped here, unlike the trailer's VehicleCondition setter.
	/// </summary>
	[Range(0.0f,1.0f)]
	[HideInInspector]
	public float vehicleCondition = 1.0f;
	
	public List<WbVehicleFunction> vehicleFunctions = new List<WbVehicleFunction>();
	
	public WbFillStateDisplayType fillStateDisplay = WbFillStateDisplayType.Percent;
	/// <summary>
	/// Private, so outside code reaches it through FillState or CurrentFillAmount, and both of
	/// those clamp to 0–1.
	/// </summary>
	private float fillState;
	public float fillAmount;
	[HideInInspector]
	public bool externalFillState;
	public WbVehicleBulkType bulkType;
	
	private WbCheckAreaAbove checkAreaAbove;
	private WbCameraTargetData cameraTargetData;
	
	public bool canBeParented = true;
	
	private List<WbBlockFunctionSwitchComponent> blockFunctionSwitchComponents = new List<WbBlockFunctionSwitchComponent>();
	
	public List<WbVehicleComponent> vehicleComponents = new List<WbVehicleComponent>();
	/// <summary>
	/// Empty arrays rather than null, so a loop over a phase with no components runs zero times.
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
	
	public bool doInitSync;
	private int initSyncCounter;
	private bool initSyncInUpdate;
	
	public Transform lefthandIK;
	public Transform rightHandIK;
	public bool isJoystickControl;
	public bool hasDifferentFunctionMode;
	public Transform lefthandIKFunctionMode;
	public Transform rightHandIKFunctionMode;
	public bool isJoystickControlFunctionMode;
	public bool currentJoystickControl;
	
	[HideInInspector]
	public List<WbVehicleComponentRoot> componentRoots = new List<WbVehicleComponentRoot>();
	[HideInInspector]
	public WbFillPlaneComponent[] fillPlaneComponents;
	
	
	private WbCargoLoadingComponent owningLoadingComponent;
	private bool isOnLoadingComponent;
	private int loadingComponentOwner;
	
	private WbCargoLoadingComponent fixatedLoadingComponent;
	private Vector3 loadingComponentPosOffset = Vector3.zero;
	private Quaternion loadingComponentRotOffset = Quaternion.identity;
	
	private FixedJoint fixatedLoadingJoint;
	private bool isFixated;
	
	public Collider[] antiWobbleCollider;
	
	public List<WbCargoLoadingComponent> cargoLoadingComponents = new List<WbCargoLoadingComponent>();
	
	/// <summary>
	/// Input id to blocking components. WbVehicleComponent.preInitComponet hands this same instance
	/// to each component whose isVehicle is set, so blocks are shared vehicle-wide.
	/// </summary>
	public Dictionary<string, List<WbVehicleComponent>> blockedInputs = new Dictionary<string, List<WbVehicleComponent>>();
	
	public bool hasEuroInputs;
	public bool secondaryTrafficBlockerActive;
	
	[HideInInspector]
	public bool usedFallbackOnRestore;
	private Transform offsetTransform;
	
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
		set {
			restorableObjectId = value;
		}
	}
	
	public WbCharacter Driver {
		get {
			return driverCharacter;
		}
		set {
			driverCharacter = value;
			// A single-seat vehicle holds the same character in both seats, so the passenger
			// reference follows every Driver assignment; setting Passenger directly does not touch
			// the driver.
			if(isSingleSeat) {
				passengerCharacter = value;
			}
		}
	}
	
	public WbCharacter Passenger {
		get {
			return passengerCharacter;
		}
		set {
			passengerCharacter = value;
		}
	}
	
	public Transform VehicleTransform {
		get {
			return vehicleTransform;
		}
	}
	
	public bool HasTrailer {
		get {
			return hasTrailer;
		}
	}
	
	public WbTrailer ConnectedTrailer {
		get {
			return connectedTrailer;
		}
		set {
			// Setting null detaches the trailer and clears HasTrailer; any other value marks a
			// trailer present.
			if(value == null) {
				hasTrailer = false;
			} else {
				hasTrailer = true;
			}
			connectedTrailer = value;
		}
	}
	
	public Vector3 VehicleCoM {
		get {
			// Static vehicles return the origin and need no vehicleControl. Every other type reads
			// the center-of-mass transform's local position, so vehicleControl and its
			// centerOfMass must be assigned.
			if(vehicleType != WbVehicleType.Static) {
				return vehicleControl.centerOfMass.localPosition;
			} else {
				return Vector3.zero;
			}
		}
	}
	
	public BoxCollider VehicleTrigger {
		get {
			return vehicleTrigger;
		}
	}
	
	public List<Rigidbody> DynamicRigidbodies {
		get {
			List<Rigidbody> rigidbodiesToRemove = new List<Rigidbody>();
			// Prunes destroyed rigidbodies, which equal null under Unity's == overload, in two
			// passes, since a List cannot be modified inside its own foreach; then returns the
			// live list.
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
	
	public WbCameraTargetData CameraTargetData {
		get {
			return cameraTargetData;
		}
	}
	
	public float FillState {
		get {
			return fillState;
		}
		set {
			fillState = Mathf.Clamp01(value);
			// Unlike the trailer version, this setter forwards nothing; outside play mode only the
			// stored value changes.
			if(Application.isPlaying) {
				foreach(WbFillPlaneComponent comp in fillPlaneComponents) {
					comp.updateFillplane(fillState);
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
			// A fillAmount of 12 at fillState 0.5 gives 6.
			return fillAmount*fillState;
		}
		set  {
			// For example, setting 3 with a fillAmount of 12 stores 0.25; with no fillAmount the
			// state is 0.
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
			// True while any stabilizer is in the active list; allStabilizer is not consulted.
			return activeStabilizer.Count > 0;
		}
	}
	
	public bool IsFixated {
		get {
			return isFixated;
		}
		set {
			isFixated = value;
		}
	}
	
	public Vector3 CurrentPosition {
		get {
			// Both position and rotation read offsetTransform, so it must be assigned before they
			// are used.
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
			// Reads through vehicleData, which must be assigned.
			return vehicleData.vehicleName;
		}
	}
	#endregion
}
