using UnityEngine;

/// <summary>
/// Declaration of available events.
/// </summary>
public class WbEvents : MonoBehaviour
{
    /// <summary>
    /// Cargo object connected event name.
    /// Triggered when a cargo object is coupled or set down.
    /// </summary>
    public const string CARGO_OBJECT_CONNECTED = "cargoObjectConnected";

    /// <summary>
    /// Cargo object disconnected event name.
    /// Triggered when a cargo is decoupled.
    /// </summary>
    public const string CARGO_OBJECT_DISCONNECTED = "cargoObjectDisconnected";

    /// <summary>
    /// Multiplayer vehicle spawned event name.
    /// Triggered af first instance of a multiplayer vehicle is instantiated in the map.
    /// </summary>
    public const string MULTIPLAYER_VEHICLE_SPAWNED = "multiplayerVehicleSpawned";

    /// <summary>
    /// Mission object connection added event name.
    /// Triggered after a mission object connection was made.
    /// </summary>
    public const string MISSION_OBJECT_CONNECTION_ADDED = "missionObjectConnectionAdded";

    /// <summary>
    /// Ready to start event name.
    /// Triggered if the map data is loaded, the missions are generated and the level data for the vehicle is loaded.
    /// </summary>
    public const string READY_TO_START = "readyToStart";

    /// <summary>
    /// Remote cargo object instantiated event name.
    /// Triggered if a cargo object is instantiated by receiving remote data.
    /// </summary>
    public const string REMOTE_CARGO_OBJECT_INSTANTIATED = "remoteCargoObjectInstantiated";

    /// <summary>
    /// Connect trailer event name.
    /// Triggered on trailer connection.
    /// </summary>
    public const string CONNECT_TRAILER = "connectTrailer";

    /// <summary>
    /// Disconnect trailer event name.
    /// Triggered on trailer disconnection.
    /// </summary>
    public const string DISCONNECT_TRAILER = "disconnectTrailer";

    /// <summary>
    /// Game started event name.
    /// Triggered every time a game is started, regardless of start type.
    /// </summary>
    public const string GAME_STARTED = "gameStarted";

    /// <summary>
    /// Missions generated event name.
    /// Triggered after all missions are generated.
    /// </summary>
    public const string MISSIONS_GENERATED = "missionsGenerated";

    /// <summary>
    /// Sandbox unload event name.
    /// Triggered when the vehicle is unloaded in the sandbox.
    /// </summary>
    public const string SANDBOX_UNLOAD = "sandboxUnload";

    /// <summary>
    /// Vehicle spawned event name.
    /// Triggered whenever a vehicle (cabin and all attached parts) has been spawned.
    /// </summary>
    public const string VEHICLE_SPAWNED = "vehicleSpawned";

    /// <summary>
    /// Trailer spawned event name.
    /// Triggered whenever a trailer (cabin and all attached parts) has been spawned.
    /// </summary>
    public const string TRAILER_SPAWNED = "trailerSpawned";

    /// <summary>
    /// Cargo manager initialized event name.
    /// </summary>
    public const string CARGOMANAGER_INIT = "cargoManangerInit";

    /// <summary>
    /// Register unload bulk for selected cargo in the sandbox environment event name.
    /// </summary>
    public const string REGISTER_UNLOAD_BULK_IN_SANDBOX = "registerUnloadBulkInSandbox";

    /// <summary>
    /// Unregister unload bulk for selected cargo in the sandbox environment event name.
    /// </summary>
    public const string UNREGISTER_UNLOAD_BULK_IN_SANDBOX = "unregisterUnloadBulkInSandbox";

    /// <summary>
    /// Change unloaded bulk vehicle amount in the sandbox environment event name.
    /// </summary>
    public const string CHANGE_UNLOAD_VEHICLE_AMOUNT = "changeUnloadVehicleAmount";

    /// <summary>
    /// Update mapping event name.
    /// </summary>
    public const string UPDATE_MAPPING = "updateInputMapping";

    /// <summary>
    /// New missing mods were added while starting a game event name.
    /// </summary>
    public const string MISSING_MODS_ADDED = "missingModsAdded";

    /// <summary>
    /// Target indication for tanks was enabled event name.
    /// </summary>
    public const string ENABLE_TARGET_INDICATION = "enableTargetIndication";

    /// <summary>
    /// Target indication for tanks was disabled event name.
    /// </summary>
    public const string DISABLE_TARGET_INDICATION = "disableTargetIndication";

    /// <summary>
    /// Drilling pipe connected name.
    /// </summary>
    public const string DRILLING_PIPE_CONNECTED = "drillingPipeConnected";

    /// <summary>
    /// Drilling pipe disconnected name.
    /// </summary>
    public const string DRILLING_PIPE_DISCONNECTED = "drillingPipeDisconnected";

    /// <summary>
    /// Visual helpers enabled name.
    /// </summary>
    public const string ENABLE_VISUAL_HELPERS = "enableVisualHelpers";

    /// <summary>
    /// Visual helpers disabled name.
    /// </summary>
    public const string DISABLE_VISUAL_HELPERS = "disableVisualHelpers";
}
