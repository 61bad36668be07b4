/*
 * Holds the settings and references for one cargo item: what kind of cargo it is, how it is
 * transported and which hook categories may pick it up. It also keeps its snap point and joint,
 * its triggers and connection points, its fill values and its owning vehicle or trailer. The only
 * logic here is isCompatible, which answers whether a given hook category accepts the item.
 * CargoID and CargoGUID are plain accessors over the cargoId and cargoObjectUID fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class WbCargoObject : MonoBehaviour
{
    public Vector3 centerOfMass;

	[HideInInspector]
	public string prefabPath = string.Empty;
	
	public WbCargoObjectType cargoObjectType = WbCargoObjectType.Undefined;
	public WbCargoTransportType transportType = WbCargoTransportType.Undefined;
	/// <summary>
	/// Consulted by isCompatible. An empty list still accepts the Any category.
	/// </summary>
	public List<WbVehicleFunctionSubCategory> compatibleHooks = new List<WbVehicleFunctionSubCategory>();
                
    public Transform snapPoint;
    public FixedJoint fixedJoint;

    private IWbCargoArea owningCargoArea;
    public WbTrafficBlocker trafficBlocker;
    public GameObject groupCollider;
    public BoxCollider cargoTrigger;
    public BoxCollider hookTrigger;
    private GameObject helperObject;
    private Material indicatorMaterialActive;
    private Material indicatorMaterialInactive;
    private GameObject indicatorObject;
    private bool indicatorInit = false;
    public WbCargoConnectionPoints connectionPoints;

    /// <summary>
    /// Starts as an empty string and is read and written only through CargoGUID.
    /// </summary>
    private string cargoObjectUID = string.Empty;
    public string cargoId;
    public bool isCombined;
    public bool skipStore;
    public bool ignoreLoading;
    public bool isReset;
    
    private bool connected;
    private bool fixated;
    private bool onFork;
    private bool onLoading;

    public Vector3 drillStartPosition = Vector3.zero;
    public Vector3 concreteFlowPosition = Vector3.zero;
    private float dragFactor = 1f;

    public bool isLocal;
    public bool isDrilled;
    public WbVehicle owningVehicle;
    public WbTrailer owningTrailer;
    private Vector3 resetPositionOffset;
    private Quaternion resetRotationOffset;
    private bool resetRigidbody;
    private WbTrailer parentTrailer;
    private bool initialized = false;
    public WbCargoBulkType bulkType;
    public float fillState;
    public float fillAmount;

    private Transform _transform;
    private List<Collider> rigidColliders = new List<Collider>();
    private Rigidbody _rigidbody;
    private bool objectsCached = false;
    public Vector3 indicatorOffset = Vector3.zero;

    private Vector3 testBoxSize;
    private Vector3 testPoint;

    public bool hasSpecialCollider;
    public bool isSymmetrical;
    private Vector3 colNormal = Vector3.zero;
    public bool ignoreRotationOnSetObject;

    /// <summary>
    /// Reads and writes the public cargoId field directly, so setting either one changes both.
    /// </summary>
    public string CargoID
    {
        get
        {
            return cargoId;
        }
        set
        {
            cargoId = value;
        }
    }

    public string CargoGUID
    {
        get
        {
            return cargoObjectUID;
        }
        set
        {
            cargoObjectUID = value;
        }
    }

    /// <summary>
    /// Any always matches. Otherwise Contains scans the list linearly, and duplicate entries do no
    /// harm. Example: with compatibleHooks empty, only Any returns true.
    /// </summary>
    public bool isCompatible(WbVehicleFunctionSubCategory hookSubRank)
    {
        return hookSubRank == WbVehicleFunctionSubCategory.Any || compatibleHooks.Contains(hookSubRank);
    }
}
