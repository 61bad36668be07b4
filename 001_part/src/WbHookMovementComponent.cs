/*
 * Holds the configuration and state for moving a hook rope: input bindings for a down action and
 * an up action, rope limits, audio settings and the saved start pose. Its one method,
 * initInputDefinitions, turns the two sets of button fields into input definitions. The HitGround
 * flag is written from outside, by WbHookBlockingComponent in each physics step, and the start
 * pose is read and written through properties.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbHookMovementComponent : WbVehicleComponent {
    public LayerMask bottomHitMask;
    public bool buttonDownAltKeyIsAxis;
	public bool buttonUpAltKeyIsAxis;
    public WbHookComponent hook;
    public Transform ropeStartPoint;
    public Transform parentRotation;

    public bool useAnimationCurve = false;
    private float speedCounter = 0f;

    public WbVehicleAudioSourceType audioType;

    public WbVehicleAudioClip limitReachedClip;
    public float audioUpMinValue = 0f;
    public float audioDownMinValue = 0f;
    public float audioUpValue = 0f;
    public float audioDownValue = 0f;
    protected float audioPressureValue = 0f;

    private Vector3 startLocalPosition;
    private Quaternion startLocalRotation;
    /// <summary>
    /// Backing field for HitGround; WbHookBlockingComponent sets it to whether its movement chain
    /// reports a bottom collision.
    /// </summary>
    private bool hitGround = false;

    public WbMovementComponent baseComponent;

    private bool collisionAdded = false;
    public WbTargetIndicator indicator;
    private bool indicatorOnlyOnInput = false;

    /// <summary>
    /// Every button field defaults to an empty string and both icons default to Undefined, so
    /// bindings that are never set reach the definitions as empty strings.
    /// </summary>
    public WbInputHelpIcon inputIconDown = WbInputHelpIcon.Undefined;
    public string buttonDownName="";
	public string buttonDownDefaultKey = "";
    public string buttonDownDefaultAltKey = "";

    public WbInputHelpIcon inputIconUp = WbInputHelpIcon.Undefined;
    public string buttonUpName = "";
	public string buttonUpDefaultKey = "";
    public string buttonUpDefaultAltKey = "";

    public float maxRopeExtension = 20f;
    public float extensionSpeed = 0.2f;
	float cargoFactor = 1f;

    public AnimationCurve speedImpact = new AnimationCurve();

    public List<WbVehicleAudioSource> audioLoopsUp = new List<WbVehicleAudioSource>();
    public List<WbVehicleAudioSource> audioLoopsDown = new List<WbVehicleAudioSource>();

    public float audioUpMaxValue =1.0f;
    public float audioDownMaxValue =1.0f;

    public float audioPressureLerpSpeed = 1f;

    private WbRaycast raycast = new WbRaycast();
    public float raycastDistance = 0.2f;
	
	/// <summary>
	/// Starts true, and IsEnabled has no setter, so outside code can only read it.
	/// </summary>
	bool isEnabled = true;

    public bool resetOnFunctionSwitch = true;

    public float distanceOffsetToStartPoint = 0.5f;

    public bool IsEnabled{ 
		get { return isEnabled; }
	}

    public bool HitGround {
        get {
            return hitGround;
        } set {
            hitGround = value;
        }
    }

    public Vector3 StartLocalPosition {
        get {
            return startLocalPosition;
        } set {
            startLocalPosition = value;
        }
    }

    public Quaternion StartLocalRotation {
        get {
            return startLocalRotation;
        } set {
            startLocalRotation = value;
        }
    }

    /// <summary>
    /// Builds exactly two definitions in a fixed order: index 0 takes the down button fields and
    /// index 1 the up button fields, each with a primary key, a secondary key and a help icon. Code
    /// that reads the definitions by index relies on this order.
    /// </summary>
    public override void initInputDefinitions()
    {
        inputDefinitions = new WbInputDefinition[2];

        inputDefinitions[0] = new WbInputDefinition();
        inputDefinitions[0].descriptionID = buttonDownName;
        inputDefinitions[0].defaultKeyCodeP = buttonDownDefaultKey;
        inputDefinitions[0].defaultKeyCodeS = buttonDownDefaultAltKey;
        inputDefinitions[0].inputHelpIcon = inputIconDown;

        inputDefinitions[1] = new WbInputDefinition();
        inputDefinitions[1].descriptionID = buttonUpName;
		inputDefinitions[1].defaultKeyCodeP = buttonUpDefaultKey;
        inputDefinitions[1].defaultKeyCodeS = buttonUpDefaultAltKey;
        inputDefinitions[1].inputHelpIcon = inputIconUp;
	}
}
