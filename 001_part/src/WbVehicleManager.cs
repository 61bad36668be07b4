using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The VehicleManager holds all the data of the vehicles currently in a scene.
/// </summary>
public class WbVehicleManager : WbRestorableObject
{
    /// <summary>
    /// Key under which the crawler crane is looked up; it must match the vehicle ID used when the
    /// crane is registered.
    /// </summary>
    public const string CRAWLER_CRANE_ID = "wbCrawlerCrane";

    public const string SEMI_LOWLOADER_ID = "wbSemiLowLoaderDX";

    /// <summary>
    /// Fixed world position used for the crawler crane; changing it moves the crane in every scene
    /// that reads this static.
    /// </summary>
    public static Vector3 CrawlerCranePosition = new Vector3(1562f, 33.65f, -1450.6f);

    public static Vector3 CrawlerCraneRotation = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// Single static instance; CurrentVehicle reads and writes through it, so it must be set before
    /// that property is used.
    /// </summary>
    public static WbVehicleManager instance;

    public bool crawlerCraneDisabled;
    public bool crawlerCarriageSet;
    public bool crawlerTreadLeftSet;
    public bool crawlerTreadRightSet;

    // list of game objects linked to the start vehicles
    public string[] startVehicles;

    // list of game objects linked to the start trailers
    public string[] startTrailers;

    // the available vehicles for the multiplayer
    private static Dictionary<string, WbVehicle> availableVehicles;
    /// <summary>
    /// The cached map of available vehicles in the scene.
    /// </summary>
    /// <value>The available vehicles.</value>
    public static Dictionary<string, WbVehicle> AvailableVehicles
    {
        get
        {
            return availableVehicles;
        }
    }

    // the available trailers for the multiplayer
    private static Dictionary<string, WbTrailer> availableTrailers;
    /// <summary>
    /// The cached map of available trailers in the scene.
    /// </summary>
    /// <value>The available trailers.</value>
    public static Dictionary<string, WbTrailer> AvailableTrailers
    {
        get
        {
            return availableTrailers;
        }
    }

    /// <summary>
    /// Guards against adding the start vehicles more than once.
    /// </summary>
    private bool initialVehiclesAdded;

    // the available game objects for the multiplayer
    private static Dictionary<string, WbVehicleData> availableVehiclesData;
    /// <summary>
    /// The cached map of available serialized vehicle data of the scene.
    /// </summary>
    /// <value>The available vehicles data.</value>
    public static Dictionary<string, WbVehicleData> AvailableVehiclesData
    {
        get
        {
            return availableVehiclesData;
        }
    }

    // the available game objects for the multiplayer
    private static Dictionary<string, WbVehicleData> availableTrailersData;
    /// <summary>
    /// The cached map of available serialized trailer data of the scene.
    /// </summary>
    /// <value>The available trailers data.</value>
    public static Dictionary<string, WbVehicleData> AvailableTrailersData
    {
        get
        {
            return availableTrailersData;
        }
    }

    // the available mod game objects for the multiplayer
    private static Dictionary<string, WbVehicleData> availableModVehiclesData;

    public Transform vehicleParent;
    private WbVehicle currentVehicle;
    /// <summary>
    /// The current vehicle of the game.
    /// </summary>
    /// <value>The <see cref="WbVehicle"/> of the player.</value>
    public static WbVehicle CurrentVehicle
    {
        // Throws a NullReferenceException if no manager instance exists yet.
        get
        {
            return instance.currentVehicle;
        }
        set
        {
            instance.currentVehicle = value;
        }
    }
    private WbVehicle nextVehicle;

    /// <summary>
    /// The GUID and ID lists of each pair are parallel: index i in one list belongs to index i in
    /// the other, so add and remove on both together.
    /// </summary>
    private List<string> restorableVehicleGUIDs = new List<string>();
    private List<string> restorableVehicleIDs = new List<string>();

    private List<string> restorableTrailerGUIDs = new List<string>();
    private List<string> restorableTrailerIDs = new List<string>();

    private List<string> restorableModVehicleGUIDs = new List<string>();
    private List<string> restorableModVehicleIDs = new List<string>();

    /// <summary>
    /// Storage lists are parallel by index; GUID, ID, fill state and start-vehicle flag at the same
    /// index describe one stored vehicle.
    /// </summary>
    public List<string> storageVehicleGUIDs = new List<string>();
    public List<string> storageVehicleIDs = new List<string>();
    private List<float> storageVehicleFillStates = new List<float>();
    private List<bool> storageVehicleStartVehicle = new List<bool>();

    /// <summary>
    /// Same parallel-index rule as the vehicle storage lists, applied to trailers.
    /// </summary>
    public List<string> storageTrailerGUIDs = new List<string>();
    public List<string> storageTrailerIDs = new List<string>();
    private List<float> storageTrailerFillStates = new List<float>();
    private List<bool> storageTrailerStartVehicle = new List<bool>();

    public bool initialized = false;
    public bool firstPartInitialized = false;

    public string testCourseStartVehicles = string.Empty;

    private int lastMpVehicleIndex = 0;
    private int lastMpTrailerIndex = 0;

    /// <summary>
    /// Delay and cost buffer for the new-vehicle message; the units follow from the code that reads
    /// them.
    /// </summary>
    float newVehicleMessageDelay = 1200f;
    int newVehicleMessageCostBuffer = 15000;
    float newVehicleMessageTime;
    bool newVehicleMessageActive;
}
