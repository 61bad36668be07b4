/*
 * Holds the settings and runtime state of a vehicle's cargo area: the size of the loading volume
 * and how many steps sample it, rope and chain rendering for tie-downs, and separate lists for
 * cargo objects and vehicles, both those present and those fixated. The properties shown hand out
 * the internal cargo lists and a fixation flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class WbCargoLoadingComponent : WbVehicleComponent, IWbCargoArea
{
	public int cargoPriority;

	public WbSpawnArea spawnArea;

	public WbBlendshapeComponent blendshapeComponent;

	public WbContextTriggerFixateCargo fixateTrigger;

	public Rigidbody cargoFixationRigidbody;

	public Vector3 cargoBoundsCenter;

	public Vector3 cargoBoundsSize;

	/// <summary>
	/// Cargo currently tracked in the area; fixatedCargos below holds the ones that are tied down.
	/// </summary>
	private List<WbCargoObject> cargoObjects = new List<WbCargoObject>();

	private List<WbCargoObject> fixatedCargos = new List<WbCargoObject>();

	private bool cargoFixated;

	private bool vehiclesFixated;

	private bool initialized;

	public bool canLoadVehicles;

	private List<WbVehicle> vehicleObjects = new List<WbVehicle>();

	/// <summary>
	/// Unlike vehicleObjects, this list is public and can be changed from outside.
	/// </summary>
	public List<WbVehicle> fixatedVehicles = new List<WbVehicle>();

	public bool canLoadCargo = true;

	public float loadingHeight = 3f;

	public float loadingLength = 3f;

	public float loadingWidth = 2f;

	public int stepsHeight = 10;

	public int stepsLength = 5;

	private float yOffsetToRaycastHit = 0.03f;

	private WheelHit hit;

	private WbCargoLoadingComponent otherCargoLoading;

	private WbVehicleExtension parentExtension;

	private bool isOnVehicleExtension;

	public bool drawGizmos;

	public float ropeWidth = 0.06f;

	public Color ropeColor = Color.white;

	private Color gizmoColor = new Color(0.98f, 0.53f, 0.09f, 0.5f);

	private float lengthDistance;

	private float heightDistance;

	public float forceFactor = 1f;

	private string returnString = string.Empty;

	public Transform fixpointRoot;

	private bool fixpointsInit;

	private Vector3[] startPoints;

	private Vector3[] endPoints;

	public Vector3[] vehicleFixPoints;

	private LineRenderer[] ropes;

	private LineRenderer[] chains;

	public Material ropeMaterial;

	public Material chainMaterial;

	private BoxCollider cargoLoadingTrigger;

	private WbCargoObject testCargoObject;

	private WbVehicle testVehicleObject;

	private WbVehicle ignoreVehicle;

	private float inputValue;

	/// <summary>
	/// Always reports true, whatever the component's state.
	/// </summary>
	public bool canBeFixed
	{
		get
		{
			return true;
		}
	}

	/// <summary>
	/// Returns the list itself rather than a copy, so a caller that adds or removes entries changes
	/// this component's state.
	/// </summary>
	public List<WbCargoObject> CargoObjects
	{
		get
		{
			return cargoObjects;
		}
	}

	public List<WbCargoObject> FixatedObjects
	{
		get
		{
			return fixatedCargos;
		}
	}

	public bool CargoFixated
	{
		get
		{
			return cargoFixated;
		}
		set
		{
			// The backing field is updated whatever isVehicle is, so the getter returns exactly
			// the last value set.
			cargoFixated = value;
			if (!isVehicle)
			{
			}
		}
	}
}
