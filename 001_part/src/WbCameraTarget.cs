using UnityEngine;

/// <summary>
/// Obdatec camera target.
/// </summary>
public class WbCameraTarget : MonoBehaviour 
{
    #region Public Variables
    // the camera name for the selector UI
    public string cameraName = ""; 

    // the field of view
    public float fieldOfView = 60;

    // the rotation speed (horizontal)
    public float rotationSpeed = 5.0f;

    // the mimimum zoom distance
    public float minZoomDistance = 2; 

    // the maximum zoom distance
    public float maxZoomDistance = 20; 

    // the start zoom distance
    public float startZoomDistance = 7.5f; 

    // the zoom input factor
    public float zoomInputFactor = 1.0f; 

    // the minimum tilt angle
    public float minTilt = -25;

    // the maximum tilt angle
    public float maxTilt = 80;  

    // the start tilt angle
    public float startTilt = 15;

    // the minimum speed needed to start moving the camera
    public float cameraFollowMinSpeed = 3.5f;

    // the zoom factor that is responsible for adding zoom when driving fast
    public float vehicleSpeedZoomFactor = 1.5f;

    // the minimum vehicle speed needed to start the speed zoom
    public float vehicleSpeedZoomMinSpeed = 10.0f;

    // cockpit virtual joystick angle left
    public float cockpitSteerAngleLeft = 45.0f;

    // cockpit virtual joystick angle right
    public float cockpitSteerAngleRight = 45.0f;

    // The minimal speed to start the speed zoom
    [HideInInspector]
    public float speedZoomMinValue = 5.0f;

    // The maximum speed for the speed zoom
    [HideInInspector]
    public float speedZoomMaxValue = 12.0f;

    // cockpit virtual joystick angle speed factor
    public float lerpedSteerAngleFactor = 1.0f;

    // the focal depth of field value for this camera
    public float depthOfField = -1.0f;
    #endregion

    /// <summary>
    /// Damping applied when the camera follows movement.
    /// </summary>
    public float moveDamping;
    // activates the speed zoom
    public bool vehicleSpeedZoomActive;

    /// <summary>
    /// Upper vehicle speed for the speed zoom; vehicleSpeedZoomMinSpeed is the lower one.
    /// </summary>
    public float vehicleSpeedZoomMaxSpeed;

    // camera type
    public WbCameraType cameraType;

    // camera function group
    public WbVehicleFunctionGroup functionGroup;

    // starts the game with this camera
    public bool defaultTargetForFunctionGroup;

    // is a camera for the trailer
    public bool trailerCam;

    // starts the trailer with this camera
    public bool defaultTrailerCam;

    // the trailer counterpart (use for normal camera view)
    public WbCameraTarget trailerEquivalent;

    // the counterpart (trailer) for this camera target
    private WbCameraTarget vehicleEquivalent;

    public Transform focalTarget;
    /// <summary>
    /// Camera position stored for this target.
    /// </summary>
    public Vector3 camPosition;

    // the parent vehicle of this camera rig
    private WbVehicle vehicle;

    // is the parent vehicle a dynamic vehicle
    private bool isDynamicVehicle;

    // the parent character of this camera rig
    private WbCharacter character;

    // Initializes the camera rig.
    private bool initialized;

    // the lerped steering angle that is syncronised with the virtual cockpit joystick
    private float lerpedSteerAngle = 0;

    // the collider to check if vehicle is going to spawn out of map
    public BoxCollider vehiclePreCheckCollider;

    // is the camera target the active camera of the input manager
    private bool isSelected;

    // ignore colliders when zooming in. Helps against clipping errors for first person intern
    private Collider[] ignoreColliders = new Collider[0];

    // has been changed during the game (instead of reseting after every selection)
    private bool valuesStored = false;
    /// <summary>
    /// Look angle stored relative to the transform's yaw, so it turns with the vehicle. Example:
    /// set 100 while yaw is 30, stored 70; after the vehicle turns to yaw 50, the getter returns
    /// 120.
    /// </summary>
    private float storedLookAngle = 0;
    private float storedTiltAngle = 0;
    private float storedZoomDistance = 0;
    private float initialLookAngle = 0;

    // the corresponding transform object
    private Transform _transform;
    // is the corresponding transform objec cached
    bool objectsCached;
    #region Public Properties
    /// <summary>
    /// Gets the vehicle counterpart of this camera target.
    /// </summary>
    /// <value>The vehicle equivalent.</value>
    public WbCameraTarget VehicleEquivalent {
        get {
            return this.vehicleEquivalent;
        }
    }

    /// <summary>
    /// The transform of this instance. Is cached to avoid redundant requests.
    /// </summary>
    public Transform transform {
        get {
            if (!this.objectsCached) {
                // Caches base.transform once; this hides Component.transform, so callers typed as
                // Component still go through the uncached engine property.
                this._transform = base.transform;
                this.objectsCached = true;
            }

            return this._transform;
        }
    }

    /// <summary>
    /// The transform of this instance. Is not cached. Future use is discouraged.
    /// </summary>
    public Transform uncachedTransform {
        get {
            return base.transform;
        }
    }

    /// <summary>
    /// Gets the rotation.
    /// </summary>
    public float Rotation {
        get {
            return this.transform.eulerAngles.y;
        }
    }

    /// <summary>
    /// Gets the initial rotation.
    /// </summary>
    public float InitialRotation {
        get {
            return this.initialLookAngle;
        }
    }

    /// <summary>
    /// Gets the tilt.
    /// </summary>
    public float Tilt {
        get {
            return this.transform.eulerAngles.x;
        }
    }

    /// <summary>
    /// Gets the roll.
    /// </summary>
    public float Roll {
        get {
            return this.transform.eulerAngles.z;
        }
    }

    /// <summary>
    /// Is the cameratarget situated in a single seat vehicle.
    /// </summary>
    /// <value><c>true</c> if the vehicle the camera rig is assigned to is a single seat; otherwise, <c>false</c>.</value>
    public bool SingleSeat
    {
        get
        {
            // Throws if no vehicle has been assigned to this target.
            return this.vehicle.isSingleSeat;
        }
    }

    /// <summary>
    /// Gets the current steering angle input.
    /// </summary>
    /// <value>The steer angle.</value>
    public float SteerAngle
    {
        get
        {
            // Non-dynamic vehicles always report zero steering.
            if (this.isDynamicVehicle)
            {
                if (this.vehicle.vehicleControl.SteerInput < 0)
                {
                    return this.vehicle.vehicleControl.SteerL;
                }
                else if (this.vehicle.vehicleControl.SteerInput > 0)
                {
                    return this.vehicle.vehicleControl.SteerR;
                }
                else
                {
                    return 0;
                }
            }

            return 0;
        }
    }

    /// <summary>
    /// Gets the lerped steering angle (mainly for virtual cockpit).
    /// </summary>
    /// <value>The lerped steer angle.</value>
    public float LerpedSteerAngle
    {
        get
        {
            if (this.isDynamicVehicle)
            {
                float steerAngle = this.vehicle.vehicleControl.SteerInput;

                if (this.vehicle.vehicleControl.SteerInput < 0)
                {
                    // Scales input by the angle for its side. Example: input -0.5 and 45 degrees
                    // gives -22.5.
                    steerAngle *= this.cockpitSteerAngleLeft;
                }
                else if (this.vehicle.vehicleControl.SteerInput > 0)
                {
                    steerAngle *= this.cockpitSteerAngleRight;
                }
                else
                {
                    steerAngle *= 0;
                }

                // Moves toward the target by factor times deltaTime each read, so it advances only
                // when the getter is called and, with a factor of 1, approaches the target over
                // roughly a second.
                this.lerpedSteerAngle = Mathf.Lerp(this.lerpedSteerAngle, steerAngle, this.lerpedSteerAngleFactor * Time.deltaTime);

                return this.lerpedSteerAngle;
            }

            return 0;
        }
    }

    /// <summary>
    /// Gets the speed.
    /// </summary>
    public float Speed
    {
        get
        {
            // Always zero.
            return 0;
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is selected.
    /// </summary>
    /// <value><c>true</c> if this instance is selected; otherwise, <c>false</c>.</value>
    public bool IsSelected {
        get {
            return isSelected;
        }
        set {
            isSelected = value;
        }
    }

    /// <summary>
    /// Gets the stored look angle.
    /// Resets if not set once.
    /// </summary>
    public float StoredLookAngle {
        get {
            // Until a value has been stored, the getter returns the current yaw with no offset.
            if (this.valuesStored)
            {
                return this.transform.eulerAngles.y + this.storedLookAngle;
            }
            else
            {
                return this.transform.eulerAngles.y;
            }
        }
        set {
            this.storedLookAngle = value - this.transform.eulerAngles.y;
            // Setting any one stored value flags all three as stored, so the other two then return
            // their stored fields, which default to 0, instead of the start values.
            this.valuesStored = true;
        }
    }

    /// <summary>
    /// Gets the stored tilt angle.
    /// Resets if not set once.
    /// </summary>
    public float StoredTiltAngle {
        get {
            if (this.valuesStored)
            {
                return this.storedTiltAngle;
            }
            else
            {
                // Falls back to the inspector start tilt until something has been stored.
                return this.startTilt;
            }
        }
        set {
            this.storedTiltAngle = value;
            this.valuesStored = true;
        }
    }

    /// <summary>
    /// Gets the stored zoom distance.
    /// Resets if not set once.
    /// </summary>
    public float StoredZoomDistance {
        get {
            if (this.valuesStored)
            {
                return this.storedZoomDistance;
            }
            else
            {
                return this.startZoomDistance;
            }
        }
        set {
            this.storedZoomDistance = value;
            this.valuesStored = true;
        }
    }
    #endregion
}
