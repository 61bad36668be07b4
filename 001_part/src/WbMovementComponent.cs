/*
 * Base class for a vehicle's movable parts, holding their settings and shared state: audio ranges,
 * two input bindings, joint values, movement state, collision blocking and a parent/children
 * hierarchy. WbRotationComponent and WbTranslationComponent derive from it. Other components read
 * its realInternalState to switch colliders or drive curves. The logic here clears collision state
 * up the parent chain and builds the right and left input definitions.
 */
using System.Collections.Generic;
using UnityEngine;

[WbVehicleEditorNotIncluded]
[ExecuteInEditMode]
public class WbMovementComponent: WbVehicleComponent {
  /** Vehicle Audio **/
  public WbVehicleAudioSourceType audioType = WbVehicleAudioSourceType.LOOP_CURVE;

  // loop or pitch
  public List<WbVehicleAudioSource> audioLoopsRight = new List<WbVehicleAudioSource>();
  public List<WbVehicleAudioSource> audioLoopsLeft = new List<WbVehicleAudioSource>();

  // wall borders
  // one for each direction
  public WbVehicleAudioClip minimumLimitReachedClip;
  public float audioMinimumLimitValue;

  public WbVehicleAudioClip maximumLimitReachedClip;
  public float audioMaximumLimitValue = 1f;

  // set audio range for the input values
  public float audioRightMinValue;
  public float audioRightMaxValue =1f;

  public float audioLeftMinValue;
  public float audioLeftMaxValue = 1f;

  // input values after AnimationCurve has been applied
  protected float audioRightValue = 0f;
  /// <summary>
  /// The audio properties pass values straight through without clamping, so a value outside the
  /// min/max ranges above is stored as is.
  /// </summary>
  public float AudioRightValue { get {return audioRightValue;} set {audioRightValue = value;} }

  protected float audioLeftValue = 0f;
  public float AudioLeftValue { get {return audioLeftValue;} set {audioLeftValue = value;} }

  // used to simulate hydaulic pressure in audio
  // how fast it reaches end state
  public float audioPressureLerpSpeed = 1f;
  protected float audioPressureValue = 0f;
  public float AudioPressureValue { get {return audioPressureValue;} set {audioPressureValue = value;} }



  /** INPUT **/
  public WbInputHelpIcon inputIconRight = WbInputHelpIcon.Undefined;
  public string buttonRightName = string.Empty;
  public string buttonRightDefaultKey = string.Empty;
  public string buttonRightDefaultAltKey = string.Empty;
  public bool buttonRightAltKeyIsAxis = false;

  public WbInputHelpIcon inputIconLeft = WbInputHelpIcon.Undefined;
  public string buttonLeftName = string.Empty;
  public string buttonLeftDefaultKey = string.Empty;
  public string buttonLeftDefaultAltKey = string.Empty;
  public bool buttonLeftAltKeyIsAxis = false;    
  
  [HideInInspector]
  public float leftInput;
  [HideInInspector]
  public float rightInput;


  /* Joint */
  public ConfigurableJoint joint;
  public Vector3 centerOfMass = Vector3.zero;
  public float jointSpring = 9999f;
  public float jointDamper = 50f;
  public float jointForce = 10f;
  public int solverCount = 10;





  /** Movement **/


  public WbAxis axis;
  // normal movement speed
  public float speed = 0.1f;
  // used in case of state machine of the movement speed reduced
  public float realSpeed = 0.1f;
  // speed is lessen by the slowDownImpact factor.
  public float slowDownImpact = 1f;

  public float direction = 1f;
  public Vector2 borderValues = new Vector2(0f, 1f);

  public float minLimit;
  public float maxLimit;

  public bool reversedInput;
  public bool reversedStateValues;


  // InternalState between 0 and 1. but after animation curve has been applied
  public float state = 0f;
  public float internalState = 0f;
  /// <summary>
  /// Other components poll realInternalState. WbSwitchColliderComponent compares it with
  /// switchValue (default 0.1), WbRampColliderComponent compares it with 0.9, and WbLookAtComponent
  /// feeds it into an AnimationCurve, so changing its range moves all three thresholds.
  /// </summary>
  public float realInternalState = 0f;
  public float groupState = 0f;


  public float correctState = 0f;
  public float correctInternalState = 0f;
  public float correctRealInternalState = 0f;
  public float correctGroupState = 0f;


  public WbStabilizerComponent stabilizerComponent;
  public bool hasStabilizer;

  public float stabilizedState;
  public float stabilizedDelta = 0.25f;

  protected bool inputJustHappened = false;

  /*** Collision ***/
  [HideInInspector]
  public bool isColliding;
  protected int collisionLayer = 0;
  protected int collisionLayerToIgnore = 0;
  public List<Vector3> childCollisions = new List<Vector3>();
  [HideInInspector]
  public bool isOnBottom;


  protected float savedMass;

  protected float savedDrag;
  protected float savedAngularDrag;



  /*** Hierarchical structure ***/
  public WbMovementComponent parent;
  /// <summary>
  /// removeAllCollisionsToParent follows parent upward. It never walks children or componentChain.
  /// </summary>
  public List<WbMovementComponent> children = new List<WbMovementComponent>();
  public List<WbMovementComponent> componentChain = new List<WbMovementComponent>();


  /*** Animation Values ***/
  private AnimationCurve animationCurve = new AnimationCurve();
  // default is linear
  private List<Keyframe> keyFrames = new List<Keyframe>() {
    new Keyframe(0f, 0f, 0f, 0f),
    new Keyframe(1f, 1f, 0f, 0f)
  };
  /// <summary>
  /// The keyFrames list above has zero tangents at both keys, so a curve built from it follows
  /// 3t²−2t³: 0.25 maps to about 0.156 and 0.5 to 0.5. This reverse curve is static and shared by
  /// every instance.
  /// </summary>
  private static AnimationCurve animationCurveReverse = new AnimationCurve();

  [HideInInspector]
  public float easeInOut = 0.1f;
  [HideInInspector]
  public float startSpeed = 0.2f;

  public float inputLerpSpeed = 3f;


  /*** Blockings ***/
  public bool blockInputs;
  public bool blockOnBothInputs;
  public bool leftInputBlocked;
  public bool rightInputBlocked;

  public Vector3 addedCollision = Vector3.zero;

  [HideInInspector]
  public bool showBlocking = false;
  public Vector3 addedCollisionFront = Vector3.zero;
  public Vector3 addedCollisionBack = Vector3.zero;
  public Vector3 addedCollisionLeft = Vector3.zero;
  public Vector3 addedCollisionRight = Vector3.zero;
  public Vector3 addedCollisionTop = Vector3.zero;
  public Vector3 addedCollisionBottom = Vector3.zero;

  /// <summary>
  /// removeAllCollisionsToParent resets these six side flags but leaves the matching addedCollision
  /// vectors and the collisionDirection fields unchanged.
  /// </summary>
  public bool isAddedCollisionFront = false;
  public bool isAddedCollisionBack = false;
  public bool isAddedCollisionLeft = false;
  public bool isAddedCollisionRight = false;
  public bool isAddedCollisionTop = false;
  public bool isAddedCollisionBottom = false;

  // list of collider in collision
  public List<Collider> collisionCollider = new List<Collider>();
  // list of guid that cause collisions
  public List<System.Guid> collisionGuid = new List<System.Guid>();
  /// <summary>
  /// collisionCollider, collisionGuid and collisionNormal are always cleared together, along with
  /// isColliding.
  /// </summary>
  public List<Vector3> collisionNormal = new List<Vector3>();


  /// <summary>
  /// removeAllCollisionsToParent does not touch ownCollisionGuid, so it survives a collision reset.
  /// </summary>
  public List<System.Guid> ownCollisionGuid = new List<System.Guid>();

  private WbOnCollision onCollisionComponent;

  public bool moving = false;
  public bool ignoreBlocking = false;
  public bool allowPushup = false;

  public WbCollisonDirection collisionDirectionHorizontal = WbCollisonDirection.None;
  public WbCollisonDirection collisionDirectionVertical = WbCollisonDirection.None;
  public WbCollisonDirection collisionDirectionDepth = WbCollisonDirection.None;

  private int collisionDelayCounter = 0;

  [HideInInspector]
  public Vector3 forward = Vector3.forward;
  [HideInInspector]
  public Vector3 right = Vector3.right;
  [HideInInspector]
  public Vector3 up = Vector3.up;

  public Vector3 setForward = Vector3.forward;
  public Vector3 setRight = Vector3.right;
  public Vector3 setUp = Vector3.up;

  [HideInInspector]
  public Vector3 forwardRotation = Vector3.forward;
  [HideInInspector]
  public Vector3 rightRotation = Vector3.right;
  [HideInInspector]
  public Vector3 upRotation = Vector3.up;

  public Vector3 setForwardRotation = Vector3.forward;
  public Vector3 setRightRotation = Vector3.right;
  public Vector3 setUpRotation = Vector3.up;



  /** Reset Workaround in Multiplayer **/
  private Vector3 correctPos = Vector3.zero;
  public Vector3 CorrectPos {
    get {return correctPos; }
    set { correctPos = value; }
  }
  private Quaternion correctRot = Quaternion.identity;
  public Quaternion CorrectRot {
    get {return correctRot; }
    set { correctRot = value; }
  }



  /*** Original Values ***/
  public Vector3 startLocalPosition;
  public Quaternion startLocalRotation;

  private int playerID = 0;

  public bool debug = false;
  public bool debugVelocity = false;

  private List<Collider> colliderList = new List<Collider>();
  
  /// <summary>
  /// Resets this component's side flags, collision lists and isColliding, then repeats the same
  /// reset on parent. A reset on a child therefore clears every ancestor up to the root, where
  /// parent is null. Children are not reset, and the parent links must not loop back, or the
  /// recursion never ends.
  /// </summary>
  public void removeAllCollisionsToParent() {

    isAddedCollisionBack = false;
    isAddedCollisionFront = false;
    isAddedCollisionLeft = false;
    isAddedCollisionRight = false;
    isAddedCollisionTop = false;
    isAddedCollisionBottom = false;
    collisionCollider.Clear();
    collisionNormal.Clear();
    collisionGuid.Clear();
    isColliding = false;
    if (parent != null) {
      parent.removeAllCollisionsToParent();
    }
  }

  /** Helper Methods **/



  public override void initInputDefinitions() {
    // Each call replaces any earlier array with a new two-entry one. Index 0 always holds the
    // right button and index 1 the left, so code that reads inputDefinitions by index depends on
    // this order. Both entries share the component's functionGroup.
    inputDefinitions = new WbInputDefinition [2];
    inputDefinitions[0] = new WbInputDefinition();
    inputDefinitions[0].descriptionID = buttonRightName;
    inputDefinitions[0].defaultKeyCodeP = buttonRightDefaultKey;
    inputDefinitions[0].defaultKeyCodeS = buttonRightDefaultAltKey;
    inputDefinitions[0].inputHelpIcon = inputIconRight;
    inputDefinitions[0].functionGroup = functionGroup;

    inputDefinitions[1] = new WbInputDefinition();
    inputDefinitions[1].descriptionID = buttonLeftName;
    inputDefinitions[1].defaultKeyCodeP = buttonLeftDefaultKey;
    inputDefinitions[1].defaultKeyCodeS = buttonLeftDefaultAltKey;
    inputDefinitions[1].inputHelpIcon = inputIconLeft;
    inputDefinitions[1].functionGroup = functionGroup;
  }
}
