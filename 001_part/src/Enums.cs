/*
 * Declares the int-backed enumerations used across the program, each member with its number
 * written out and none with behavior attached. Code that stores or casts these values depends on
 * the numbers rather than on declaration order. Several enums leave gaps or jump to 99 and above,
 * and some start at 1, so their default of 0 has no name. Only WbPhysicsCallback is a bit-flag
 * set; the System import serves its Flags attribute and the Serializable attribute on
 * WbVehicleFunctionCategory.
 */
using System;

public enum LuxLightingModels
{
    BlinnPhong = 0,
    CookTorrence = 1,
}

public enum OnSerializeRigidBody
{
    OnlyVelocity = 0,
    OnlyAngularVelocity = 1,
    /// <summary>
    /// This enum is not a flag set, so All is a value of its own: OnlyVelocity |
    /// OnlyAngularVelocity is 0 | 1 = 1, which reads back as OnlyAngularVelocity, not All.
    /// </summary>
    All = 2,
}

public enum OnSerializeTransform
{
    OnlyPosition = 0,
    OnlyRotation = 1,
    OnlyScale = 2,
    /// <summary>
    /// PositionAndRotation and All are separate values rather than combinations; OnlyPosition |
    /// OnlyRotation gives 0 | 1 = 1, the same as OnlyRotation.
    /// </summary>
    PositionAndRotation = 3,
    All = 4,
}

public enum OwnershipOption
{
    Fixed = 0,
    Takeover = 1,
    Request = 2,
}

public enum TangentDirection
{
    Left = 0,
    Right = 1,
}

public enum TangentMode
{
    Editable = 0,
    Smooth = 1,
    Linear = 2,
    Stepped = 3,
}

public enum ViewSynchronization
{
    Off = 0,
    ReliableDeltaCompressed = 1,
    Unreliable = 2,
    UnreliableOnChange = 3,
}

public enum WbAntiRollMode
{
    Disabled = 0,
    Strict1 = 1,
    Strict2 = 2,
}

public enum WbAudioState
{
    Off = 0,
    Intro = 1,
    FadeIntroMain = 2,
    Main = 3,
    FadeMainOutro = 4,
    Outro = 5,
}

public enum WbAudioType
{
    Music = 0,
    SFX = 1,
    GUI = 2,
    Ambient = 3,
    audioClip = 4,
}

public enum WbAxis
{
    X = 0,
    Y = 1,
    Z = 2,
    /// <summary>
    /// None takes 3, between the positive axes and Neg_X_Axis, so a range test such as value &lt;=
    /// Z selects exactly X, Y and Z, while 3 and 4 fall outside it.
    /// </summary>
    None = 3,
    Neg_X_Axis = 4,
}

public enum WbAxisMapping
{
    zeroToOne = 0,
    negToPos = 1,
    PosToNeg = 2,
    /// <summary>
    /// Block jumps to 99, leaving 3 to 98 unnamed; casting any of those ints gives a value with no
    /// member name.
    /// </summary>
    Block = 99,
}

public enum WbAxisNames
{
    LeftStickLeft = 0,
    LeftStickRight = 1,
    LeftStickUp = 2,
    LeftStickDown = 3,
    TriggerRight = 4,
    TriggerLeft = 5,
    RightStickLeft = 6,
    RightStickRight = 7,
    RightStickUp = 8,
    RightStickDown = 9,
    DPadLeft = 10,
    DPadRight = 11,
    DPadUp = 12,
    DPadDown = 13,
    JoystickUp = 14,
    JoystickDown = 15,
}

public enum WbCameraType
{
    OrbitCamera = 0,
    VehicleCamera = 1,
    CharacterCamera = 2,
    CockpitCamera = 3,
    StaticCamera = 4,
    CutsceneCamera = 5,
    /// <summary>
    /// The last two entries use 99 and 100, so 6 to 98 are unnamed.
    /// </summary>
    DebugOrbitCamera = 99,
    ThirdPerson = 100,
}

public enum WbCargoAreaType
{
    CargoFrame = 0,
    CargoLoading = 1,
}

public enum WbCargoBulkType
{
    None = 0,
    Earth = 1,
    Concrete = 2,
}

public enum WbCargoObjectType
{
    Standard = 0,
    Wall = 1,
    SteelRoof = 2,
    /// <summary>
    /// WoodRoof is 4, so 3 has no member in this enum and Enum.IsDefined returns false for it.
    /// </summary>
    WoodRoof = 4,
    CrawlerCranePart = 5,
    MissionObject = 6,
    Undefined = 99,
    Custom = 100,
}

public enum WbCargoTransportType
{
    /// <summary>
    /// Numbering starts at 1, so an unset field of this type holds 0, which matches no member and
    /// prints as "0".
    /// </summary>
    None = 1,
    Trailer = 2,
    TrailerFrame = 3,
    Undefined = 99,
}

public enum WbCharacterState
{
    OnFoot = 0,
    InCar = 1,
    Passenger = 2,
    Always = 3,
    Debug = 4,
}

public enum WbCollisonDirection
{
    None = 0,
    Left = 1,
    Right = 2,
    Top = 3,
    Bottom = 4,
    Front = 5,
    Back = 6,
}

public enum WbDisplayType
{
    VehicleSpeed = 0,
    vehicleRPM = 1,
    VehicleFillstate = 2,
    VehicleGear = 3,
    None = 4,
}

public enum WbEarthUnloadType
{
    /// <summary>
    /// As in WbCargoTransportType, 0 is unnamed here, so a default-initialized value is neither
    /// unload type.
    /// </summary>
    ExternalUnloadCall = 1,
    RotationComponentRelated = 2,
}

public enum WbFillStateDisplayType
{
    Off = 0,
    Percent = 1,
    CubicMeter = 2,
}

public enum WbInputControlType
{
    Keyboard = 0,
    Controller = 1,
}

public enum WbInputHelpIcon
{
    ConcretePump = 0,
    ConnectHook = 1,
    Coupling = 2,
    HookUp = 3,
    HookDown = 4,
    HookLeft = 5,
    HookRight = 6,
    LegsUp = 7,
    LegsDown = 8,
    MoveForward = 9,
    MoveBackward = 10,
    RotateUp = 11,
    RotateDown = 12,
    RotateLeft = 13,
    RotateRight = 14,
    ShovelOpen = 15,
    ShovelClose = 16,
    Compress = 17,
    ToggleLock = 18,
    MoveUp = 19,
    MoveDown = 20,
    DrillLeft = 21,
    DrillRight = 22,
    /// <summary>
    /// Undefined sits at 99 while later members use 70 to 86, so numeric order differs from
    /// declaration order. Values 23 to 69 and 79 have no name.
    /// </summary>
    Undefined = 99,
    Accelerate = 70,
    Brake = 71,
    SteerLeft = 72,
    SteerRight = 73,
    Handbrake = 74,
    ChainLeftForward = 75,
    ChainLeftBackward = 76,
    ChainRightForward = 77,
    ChainRightBackward = 78,
    ChangeCamera = 80,
    ExitVehicle = 81,
    Reset = 82,
    SwitchFunctionGroup = 83,
    VehicleHorn = 84,
    _invalid = 85,
    action_executeAction = 86,
}

public enum WbInputType
{
    Default = 0,
    Camera = 1,
    Menu = 2,
    Character = 3,
    Vehicle = 4,
    Trailer = 5,
    Debug = 6,
}

public enum WbJointComponentType
{
    Fixed = 0,
    Hinge = 1,
}

public enum WbKeyType
{
    none = 0,
    primary = 1,
    secondary = 2,
}

public enum WbMirror
{
    None = 0,
    Both = 1,
    Left = 2,
    Right = 3,
}

public enum WbMoneyColorMode
{
    Disabled = 0,
    Auto = 1,
    Positive = 2,
    Negative = 3,
}

public enum WbMovementType
{
    Translation = 0,
    Rotation = 1,
    Toggle = 2,
    Digital = 3,
    Text = 4,
}

/// <summary>
/// Members are powers of two, so they combine: Enter | Exit is 1 | 4 = 5, and testing 5 for Stay
/// (bit value 2) is false. No member is 0, so the empty set has no name.
/// </summary>
[Flags]
public enum WbPhysicsCallback
{
    Enter = 1,
    Stay = 2,
    Exit = 4,
}

public enum WbSerializeMethod
{
    Text = 0,
    Binary = 1,
    /// <summary>
    /// Both is the value 2, not Text | Binary; that expression is 0 | 1 = 1, which equals Binary.
    /// </summary>
    Both = 2,
}

public enum WbSpawnAreaSize
{
    Small = 0,
    Medium = 1,
    Large = 2,
    Vehicle = 3,
}

public enum WbTractionMode
{
    FrontWheel = 0,
    RearWheel = 1,
    FourWheel = 2,
    ChainDrive = 3,
}

public enum WbTrailerFrameType
{
    None = 0,
    Walls = 1,
}

public enum WbTrailerType
{
    LowLoader = 0,
    Halfpipe = 1,
    Prop = 2,
    Undefined = 99,
}

public enum WbTriggerPriority
{
    Low = 0,
    Medium = 1,
    High = 2,
}

public enum WbTriggerType
{
    Vehicle = 0,
    Location = 1,
    FixateCargo = 2,
    NPC_Dialogue = 3,
    ResetCargo = 4,
    CraneArea = 5,
    WbTriggerDrive = 6,
}

public enum WbVehicleAudioSourceType
{
    InputBased = 0,
    PressureBased = 1,
    LOOP_CURVE = 2,
}

public enum WbVehicleBulkType
{
    None = 0,
    Earth = 1,
    Concrete = 2,
}

public enum WbVehicleCouplingType
{
    Small = 0,
    Big = 1,
}

[Serializable]
public enum WbVehicleFunctionCategory
{
    None = 0,
    ConcretePump = 1,
    ConcreteMixer = 2,
    TransportGoods = 3,
    TransportBulk = 4,
    Excavator = 5,
    Hook = 6,
    Roller = 7,
    Drilling = 8,
    Escort = 9,
    Basic = 10,
    ShovelLoader = 11,
    DumpTruck = 12,
    PlatformCrane = 13,
    CargoLoader = 14,
}

public enum WbVehicleFunctionGroup
{
    Undefined = 0,
    Drive = 1,
    Function = 2,
    Always = 3,
    DriveAndSound = 4,
    Sound = 5,
    components = 6,
}

public enum WbVehicleFunctionSubCategory
{
    TransportGoods_Rank1 = 1,
    TransportGoods_Rank2 = 2,
    TransportGoods_Rank3 = 3,
    Excavator_Rank1 = 7,
    Excavator_Rank2 = 8,
    Excavator_Rank3 = 9,
    Hook_Rank1 = 10,
    Hook_Rank2 = 11,
    Hook_Rank3 = 12,
    Hook_Container = 13,
    Hook_Rank4 = 14,
    Any = 99,
    /// <summary>
    /// None is listed last but holds 0, so a default value of this type reads as None; Any sits at
    /// 99, and 4 to 6 are unnamed.
    /// </summary>
    None = 0,
}

public enum WbVehicleSpawnType
{
    Normal = 0,
    Rental = 1,
    Mod = 2,
    MASTER_ROOM = 3,
    Item = 4,
    UserMade = 5,
}

public enum WbVehicleType
{
    Truck = 0,
    HingeJoint = 1,
    TrackDrive = 2,
    Static = 3,
}

public enum WbWheelPosition
{
    /// <summary>
    /// Values run from 0 to 3 without gaps, so each named position, cast to int, is a valid index
    /// into a four-element array.
    /// </summary>
    FrontLeft = 0,
    FrontRight = 1,
    RearLeft = 2,
    RearRight = 3,
}
