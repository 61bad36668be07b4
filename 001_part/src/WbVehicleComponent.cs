/*
 * Base class for parts of a vehicle or a trailer; isVehicle picks which owner reference is used.
 * setupComponent runs a fixed sequence: bind the owner's shared blocked-input dictionary, run the
 * subclass initComponent, then record the rigidbody's solver iteration count. Remote activation
 * wraps the subclass remoteEnableComponent between restoring that count with a wake-up and
 * lowering it to 7 on disable. Stored offsets let a part be snapped back relative to the owner's
 * transform, with its rigidbody made kinematic during the move.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class WbVehicleComponent : WbRestorableObject {

	#region variables
	[HideInInspector]
	public WbInputDefinition[] inputDefinitions = new WbInputDefinition[0];
	
	
	public WbVehicleFunctionGroup functionGroup;
	private int functionGroupIndex = -1;
	
	public int componentPriority;
	public bool alwaysUpdateAudio;
	
	public bool registerTooltip;
	public Transform tooltipAnchor;
	
	public bool isVehicle = true;
	
	[HideInInspector]
	public WbVehicle vehicle;
	[HideInInspector]
	public WbTrailer trailer;
	
	private bool isInit;
	
	/// <summary>
	/// Set in preInitComponet to the owner's dictionary, so it is null until setupComponent has
	/// run; the input methods below need that call first.
	/// </summary>
	private Dictionary<string, List<WbVehicleComponent>> refBlockedInputs;
	
	private bool resetRigidbody;
	
	private Transform _transform;
	private Rigidbody _rigidbody;
	/// <summary>
	/// Set on every component of the same GameObject by setStaysKinematicFlag; while true,
	/// restoreComponentOffsets leaves the object where it is.
	/// </summary>
	private bool staysKinematic;
	
	protected bool forceOffsetRestore;
	private bool objectsCached;
	
	private Vector3 resetPositionOffset = Vector3.zero;
	private Quaternion resetRotationOffset = Quaternion.identity;
	private Vector3 currentPositionOffset = Vector3.zero;
	private Quaternion currentRotationOffset = Quaternion.identity;
	
	/// <summary>
	/// Starts at 7, the same value postEnableComponent lowers to; postInitComponent replaces it
	/// with the body's actual count.
	/// </summary>
	protected int physicsIterationCount = 7;
	
	public bool reduceIterationCountOnDisable = true;
	#endregion
	
	#region getter/setter
	/// <summary>
	/// Either cached property fills both caches on first use, and they are not refreshed
	/// afterwards; uncachedTransform and uncachedRigidbody do a live lookup each time.
	/// </summary>
	public new Transform transform {
		get {
			if(!objectsCached) {
				_transform = base.transform;
				_rigidbody = base.rigidbody;
				objectsCached = true;
			}
			return _transform;
		}
	}
	
	public new Rigidbody rigidbody {
		get {
			if(!objectsCached) {
				_transform = base.transform;
				_rigidbody = base.rigidbody;
				objectsCached = true;
			}
			return _rigidbody;
		}
	}
	
	public Transform uncachedTransform {
		get { 
			return base.transform;
		}
	}
	
	public Rigidbody uncachedRigidbody {
		get {
			return base.rigidbody;
		}
	}
	
	public Vector3 ResetPositionOffset {
		get {
			return resetPositionOffset;
		}
		set {
			resetPositionOffset = value;
		}
	}
	
	public Quaternion ResetRotationOffset {
		get {
			return resetRotationOffset;
		}
		set {
			resetRotationOffset = value;
		}
	}
	
	public Vector3 CurrentPositionOffset {
		get {
			return currentPositionOffset;
		}
		set {
			currentPositionOffset = value;
		}
	}
	
	public Quaternion CurrentRotationOffset {
		get {
			return currentRotationOffset;
		}
		set {
			currentRotationOffset = value;
		}
	}
	#endregion
	
	#region functions
	
	public void blockInput(string inputId) {
		// refBlockedInputs is the owner's dictionary, assigned in setup, so a block is visible to
		// every component.
		if(!refBlockedInputs.ContainsKey(inputId)) {
			refBlockedInputs.Add(inputId, new List<WbVehicleComponent>());
		}
		// The list holds each blocking component, and the input stays blocked until all of them
		// call freeInput.
		refBlockedInputs[inputId].AddIfNotContained(this);
	}
	
	public void freeInput(string inputId) {
		if(refBlockedInputs.ContainsKey(inputId)) {
			// Only this component's entry is removed, and a possibly empty list stays in the
			// dictionary, which is why isInputBlocked checks Count.
			refBlockedInputs[inputId].Remove(this);
		}
	}
	
	public bool isInputBlocked(string inputId) {
		if(refBlockedInputs.ContainsKey(inputId)) {
			return refBlockedInputs[inputId].Count > 0;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Clears the shared dictionary, dropping blocks held by every component of the same owner, not
	/// only this one's.
	/// </summary>
	public void clearAllBlockedInputs() {
		if(refBlockedInputs.Count > 0) {
			refBlockedInputs.Clear();
		}
	}
	
	/// <summary>
	/// The owner field matching isVehicle must be assigned before this call, because
	/// preInitComponet binds refBlockedInputs from it before the subclass initComponent runs.
	/// </summary>
	public void setupComponent() {
		preInitComponet();
		initComponent();
		postInitComponent();
		isInit = true;
	}
	
	private void preInitComponet() {
		refBlockedInputs = isVehicle ? vehicle.blockedInputs : trailer.blockedInputs;
	}
	
	private void postInitComponent() {
		if(rigidbody) {
			physicsIterationCount = rigidbody.solverIterationCount;
		}
		
		calculateComponentOffsets(false);
	}
	
	public void activateComponent(bool enable) {
	}
	
	protected void setStaysKinematicFlag(bool stay) {
		// GetComponents includes this component, so the flag is set on it and on every sibling
		// component of the GameObject.
		WbVehicleComponent[] comps = GetComponents<WbVehicleComponent>();
		foreach(WbVehicleComponent comp in comps) {
			comp.staysKinematic = stay;
		}
	}
	
	public void updateToolTip() {
	}
	
	public void remoteActivateComponent(bool enable) {
		// Restores the recorded iteration count and wakes the body before the subclass enable code
		// runs; on disable the count drops to 7 only after the subclass code has run.
		preEnableComponent(enable);
		remoteEnableComponent(enable);
		postEnableComponent(enable);
	}
	
	private void preEnableComponent(bool enable) {
		if(rigidbody) {
			if(enable) {
				rigidbody.solverIterationCount = physicsIterationCount;
				rigidbody.WakeUp();
			}
		}
	}
	
	private void postEnableComponent(bool enable) {
		if(rigidbody) {
			if(!enable && reduceIterationCountOnDisable) {
				rigidbody.solverIterationCount = 7;
			}
		}
	}
	
	public void changeFunctionGroup(bool enable) {
	}
	
	public void calculateComponentOffsets(bool current) {
	}
	
	public void restoreComponentOffsets(bool current) {
		// Without a rigidbody nothing is moved unless forceOffsetRestore is set; a forced restore
		// also skips the kinematic switch.
		if(!rigidbody && !forceOffsetRestore) {
			return;
		}
		
		if(staysKinematic == true) {
			return;
		}
		
		if(!forceOffsetRestore) {
			prepareRigidbody(true);
		}
		
		// current uses the last recorded offsets; otherwise the reset offsets are applied and
		// copied into the current ones. TransformPoint maps the local offset into world space:
		// with the owner at (10,0,0) and unrotated, an offset of (0,1,0) places the part at
		// (10,1,0).
		if(current) {
			if(isVehicle) {
				transform.rotation = vehicle.VehicleTransform.rotation * CurrentRotationOffset;
				transform.position = vehicle.VehicleTransform.TransformPoint(CurrentPositionOffset);
			} else {
				transform.rotation = trailer.VehicleTransform.rotation * CurrentRotationOffset;
				transform.position = trailer.VehicleTransform.TransformPoint(CurrentPositionOffset);
			}
		} else {
			if(isVehicle) {
				transform.rotation = vehicle.VehicleTransform.rotation * ResetRotationOffset;
				transform.position = vehicle.VehicleTransform.TransformPoint(ResetPositionOffset);
			} else {
				transform.rotation = trailer.VehicleTransform.rotation * ResetRotationOffset;
				transform.position = trailer.VehicleTransform.TransformPoint(ResetPositionOffset);
			}
			CurrentPositionOffset = ResetPositionOffset;
			CurrentRotationOffset = ResetRotationOffset;
		}
		
		if(!forceOffsetRestore) {
			prepareRigidbody(false);
		}
	}
	
	public void prepareRigidbody(bool setKinematic) {
		if(rigidbody) {
			if(setKinematic) {
				// Only a body that was not already kinematic is switched and flagged, so the undo
				// below affects only bodies this method changed; velocities are zeroed so no
				// motion carries over.
				if(!rigidbody.isKinematic) {
					rigidbody.angularVelocity = Vector3.zero;
					rigidbody.velocity = Vector3.zero;
					rigidbody.isKinematic = true;
					rigidbody.interpolation = RigidbodyInterpolation.None;
					resetRigidbody = true;
				}
			} else {
				if(resetRigidbody) {
					rigidbody.isKinematic = false;
					rigidbody.interpolation = RigidbodyInterpolation.Interpolate;
					rigidbody.angularVelocity = Vector3.zero;
					rigidbody.velocity = Vector3.zero;
					resetRigidbody = false;
				}
			}
		}
	}
	
	public void getInputDefinitions(string inputGroupName) {
	}
	
	public virtual void initComponent() {
	}
	
	public virtual void updateComponent() {
	}
	
	public virtual void remoteUpdateComponent() {
	}
	
	public virtual void fixedUpdateComponent() {
	}
	
	public virtual void remoteFixedUpdateComponent() {
	}
	
	public virtual void lateUpdateComponent() {
	}
	
	public virtual void remoteLateUpdateComponent() {
	}
	
	public virtual void processAudio() {
	}
	
	public virtual void enableComponent(bool enabled) {
	}
	
	public virtual void remoteEnableComponent(bool enabled) {
	}
	
	public virtual void resetComponent() {
	}
	
	public virtual void remoteResetComponent() {
	}
	
	public virtual void setVehiclePosition(Vector3 position, Quaternion rotation) {
	}
	
	public virtual void switchFunctionGroup(bool enabled) {
	}
	
	public virtual void switchCameraTarget(WbCameraType camType) {
	}
	
	public virtual void onParentComponent(Transform newParent) {
	}
	
	public virtual void onUnparentComponent(Transform newParent) {
	}
	
	public virtual void initInputDefinitions() {
	}
	
	public virtual void setInputDefinitions(string id, WbInputDefinition def) {
		Debug.Log(id);
	}
	#endregion
}
