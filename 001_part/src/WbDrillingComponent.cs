/*
 * Sets up a drilling vehicle component. findAllPoints samples pointsCollider on a regular grid and
 * stores the hits in points, in this transform's local space. initInputDefinitions builds three
 * input bindings, for right, left and connect pipe, from the serialized button fields.
 * setInputDefinitions copies edited right or left bindings back into those fields, so they take
 * effect on the next initInputDefinitions. The remaining fields hold pipe, movement blocking,
 * audio and particle settings.
 */
using System.Collections.Generic;
using UnityEngine;

[WbVehicleEditorNotIncluded]
public class WbDrillingComponent : WbVehicleComponent
{
    [HideInInspector]
    public WbKDTree3D kdTree;
    [HideInInspector]
    public List<Vector3> points;
    public Collider pointsCollider;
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
    public WbInputHelpIcon inputIconConnectPipe = WbInputHelpIcon.Undefined;
    public string buttonConnectPipeName = string.Empty;
    public string buttonConnectPipeDefaultKey = string.Empty;
    public string buttonConnectPipeDefaultAltKey = string.Empty;
    public bool buttonConnectPipeAltKeyIsAxis = false;
    public bool disableDrilling = false;
    public Transform connectedRotationTransform;
    public WbCargoObject connectedPipe;
    public WbCargoObject connectedPipe2;
    public GameObject pipeTrigger;
    public GameObject pipe2Trigger;
    public bool pipeConnected = false;
    public bool cargoTriggerEntered;
    private bool connectMessageShown = false;
    private bool unloadMessageShown = false;
    public float speed = 1f;
    public float width = 1f;
    public float length = 1f;
    public float raycastLength = 20f;
    public float pointSize = 0.2f;
    private float halfPointSize = 0.1f;
    public Vector3 pipePosition;
    public Quaternion pipeRotation;
    public Vector3 pipeCenter;
    public Vector3 localPipeCenter;
    public Vector3 pipe2Position;
    public Quaternion pipe2Rotation;
    public WbTargetIndicator targetindicator;
    private LayerMask cargoLayer;
    private bool changedIndicatorMaterial = false;
    public System.Guid blockDownGuid = System.Guid.Empty;
    public System.Guid blockLeftGuid = System.Guid.Empty;
    public System.Guid blockRightGuid = System.Guid.Empty;
    public System.Guid blockUpGuid = System.Guid.Empty;
    public System.Guid blockConnectedMovement = System.Guid.Empty;
    public System.Guid blockbackwardPlateDownGuid = System.Guid.Empty;
    public System.Guid blockbackwardPlateUpGuid = System.Guid.Empty;
    public List<WbMovementComponent> movementComponentsToBlock;
    public Transform blockDirectionTransform;
    public WbMovementComponent connectedMovementComponent;
    public WbMovementComponent backwardPlate;
    public WbMovementComponent leftRightBlockComponent;
    private bool leftRightBlockedByMe = false;
    public List<WbVehicleAudioSource> audioLoopsRight = new List<WbVehicleAudioSource>();
    public List<WbVehicleAudioSource> audioLoopsLeft = new List<WbVehicleAudioSource>();
    public float audioRightMaxValue = 1f;
    public float audioRightMinValue = 0f;
    public float audioLeftMaxValue = 1f;
    public float audioLeftMinValue = 0f;
    protected float audioRightValue = 0f;
    protected float audioLeftValue = 0f;
    public ParticleSystem drillingParticles;
    public int particlesAmount = 5;
    /// <summary>
    /// The collider must sit on the layer named ShovelLayer. If it does not, an error is logged and
    /// points is left untouched.
    /// </summary>
    public void findAllPoints()
    {
        int shovelLayer = LayerMask.NameToLayer("ShovelLayer");
        if (pointsCollider.gameObject.layer != shovelLayer)
        {
            Debug.LogError("Layer of Colliders must be 'ShovelLayer'!");
            return;
        }

        points.Clear();
        // Physics.CheckSphere only detects enabled colliders, so the collider is switched on
        // before sampling.
        pointsCollider.enabled = true;
        points = findPointsOfCollider(pointsCollider, pointSize, shovelLayer);
    }

    /// <summary>
    /// Walks a grid over the collider's world-space bounding box and keeps each cell center whose
    /// test sphere touches any collider on the layer. Other colliders on that layer count too. The
    /// count per axis is ceil(size / pointSize). For bounds of 1.1 × 0.5 × 0.3 and pointSize 0.2
    /// that gives 6 × 3 × 2 = 36 candidates. Kept points are stored relative to this component's
    /// transform.
    /// </summary>
    public List<Vector3> findPointsOfCollider(Collider collider, float pointSize, int layer)
    {
        List<Vector3> points = new List<Vector3>();
        Vector3 colliderCenter = collider.bounds.center;
        Vector3 extents = collider.bounds.extents;
        Vector3 dimensions = collider.bounds.size;
        float halfPointSize = pointSize * 0.5f;
        // Places the first cell center half a cell in from the box's minimum corner on every axis.
        Vector3 startingPoint = colliderCenter + new Vector3(-extents.x + halfPointSize, -extents.y + halfPointSize, -extents.z + halfPointSize);
        int numPointsX = Mathf.CeilToInt(dimensions.x / pointSize);
        int numPointsY = Mathf.CeilToInt(dimensions.y / pointSize);
        int numPointsZ = Mathf.CeilToInt(dimensions.z / pointSize);

        for (int x = 0; x < numPointsX; x++)
        {
            for (int y = 0; y < numPointsY; y++)
            {
                for (int z = 0; z < numPointsZ; z++)
                {
                    Vector3 pointPosition = startingPoint + new Vector3(x * pointSize, y * pointSize, z * pointSize);
                    // The sphere radius is the full pointSize, not half of it. Points lying
                    // outside the collider but within pointSize of it are therefore kept as well.
                    if (Physics.CheckSphere(pointPosition, pointSize, 1 << layer))
                    {
                        // Stored in local space, so the baked points follow the object when it
                        // moves or rotates.
                        points.Add(transform.InverseTransformPoint(pointPosition));
                    }
                }
            }
        }
        return points;
    }

    /// <summary>
    /// Creates a fresh array on each call: index 0 is right, 1 is left, 2 is connect pipe, and all
    /// share this component's functionGroup. setInputDefinitions relies on these indices.
    /// </summary>
    public override void initInputDefinitions()
    {
        inputDefinitions = new WbInputDefinition[3];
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
        inputDefinitions[2] = new WbInputDefinition();
        inputDefinitions[2].descriptionID = buttonConnectPipeName;
        inputDefinitions[2].defaultKeyCodeP = buttonConnectPipeDefaultKey;
        inputDefinitions[2].defaultKeyCodeS = buttonConnectPipeDefaultAltKey;
        inputDefinitions[2].inputHelpIcon = inputIconConnectPipe;
        inputDefinitions[2].functionGroup = functionGroup;

    }

    /// <summary>
    /// Needs initInputDefinitions to have run first. The id is matched against the current
    /// description IDs, and right wins if both are equal. Only right and left are written back, so
    /// the pipe id or an unknown id changes nothing. The definition's default keys are stored as the
    /// new defaults for the next initInputDefinitions.
    /// </summary>
    public override void setInputDefinitions(string id, WbInputDefinition def)
    {
        if (inputDefinitions[0].descriptionID == id)
        {
            // inputDefinitions itself is not updated. If def carries a new descriptionID, later
            // lookups by that name only match after initInputDefinitions runs again.
            buttonRightName = def.descriptionID;
            buttonRightDefaultKey = def.defaultKeyCodeP;
            buttonRightDefaultAltKey = def.defaultKeyCodeS;
            inputIconRight = def.inputHelpIcon;
        }
        else if (inputDefinitions[1].descriptionID == id)
        {
            buttonLeftName = def.descriptionID;
            buttonLeftDefaultKey = def.defaultKeyCodeP;
            buttonLeftDefaultAltKey = def.defaultKeyCodeS;
            inputIconLeft = def.inputHelpIcon;
        }
    }
}
