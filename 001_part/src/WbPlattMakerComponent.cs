/*
 * Prepares point data for a vehicle component with a single button. findAllPoints samples
 * outsideCollider into a grid of local-space points. createKdTree then builds a spatial index from
 * a snapshot of those points. initInputDefinitions exposes one input binding built from the button
 * fields. Run createKdTree after every findAllPoints, since the tree is not rebuilt when
 * outsidePoints changes.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbPlattMakerComponent : WbVehicleComponent
{
    [HideInInspector]
    public List<Vector3> outsidePoints;
    public WbInputHelpIcon inputIcon = WbInputHelpIcon.Undefined;
    public string buttonName = string.Empty;
    public string buttonDefaultKey = string.Empty;
    public string buttonDefaultAltKey = string.Empty;
    public bool buttonAltKeyIsAxis;
    public Collider outsideCollider;
    private int earthLayer;
    public float pointSize = 0.2f;
    [HideInInspector]
    public float halfPointSize = 0.1f;
    public MeshFilter rollerMeshFilter;
    public MeshRenderer rollerMeshRenderer;
    private Bounds meshBounds;
    public WbVehicleAudioSource audioVibration;
    private int currentCheckCount = 0;
    public int checkCount = 2;
    [HideInInspector]
    public WbKDTree3D outsidePointsKd;
    private RaycastHit hit;
    private bool currentlyHitting;
    [HideInInspector]
    public bool isEnabled;
    [HideInInspector]
    public bool showRayCast;

    /// <summary>
    /// Checks that a collider is assigned and that it is on ShovelLayer. If either check fails, an
    /// error is logged and the existing points are kept.
    /// </summary>
    public void findAllPoints()
    {
        if (outsideCollider == null)
        {
            Debug.LogError("No Collider added!");
            return;
        }

        int shovelLayer = LayerMask.NameToLayer("ShovelLayer");
        if (outsideCollider.gameObject.layer != shovelLayer)
        {
            Debug.LogError("Layer of Collider must be 'ShovelLayer'!");
            return;
        }

        // outsidePoints is cleared before being replaced, so it must already be a non-null list.
        outsidePoints.Clear();
        // CheckSphere ignores disabled colliders, so sampling needs this collider enabled. It
        // stays enabled afterwards.
        outsideCollider.enabled = true;

        outsidePoints = findPointsOfCollider(outsideCollider, pointSize, shovelLayer);

        outsideCollider.enabled = true;
    }

    /// <summary>
    /// Grid sampling of the collider's bounding box, tested by spheres of radius pointSize on the
    /// given layer. With extents 0.35 on an axis and pointSize 0.2, ceil(0.7 / 0.2) gives 4
    /// centers: -0.25, -0.05, 0.15 and 0.35 from the center. The last one lands on the box edge,
    /// because the size is not a whole number of cells.
    /// </summary>
    public List<Vector3> findPointsOfCollider(Collider collider, float pointSize, int layer)
    {
        List<Vector3> points = new List<Vector3>();
        Vector3 colliderCenter = collider.bounds.center;
        Vector3 extents = collider.bounds.extents;
        Vector3 dimensions = collider.bounds.size;
        float halfPointSize = pointSize * 0.5f;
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
                    if (Physics.CheckSphere(pointPosition, pointSize, 1 << layer))
                    {
                        points.Add(transform.InverseTransformPoint(pointPosition));
                    }
                }
            }
        }
        return points;
    }
    /// <summary>
    /// Built from a ToArray copy, so later edits to outsidePoints are not reflected until this runs
    /// again.
    /// </summary>
    public void createKdTree()
    {
        outsidePointsKd = WbKDTree3D.makeFromPoints(outsidePoints.ToArray());
    }

    /// <summary>
    /// Replaces inputDefinitions with a single-entry array built from the button fields.
    /// </summary>
    public override void initInputDefinitions()
    {
        inputDefinitions = new WbInputDefinition[1];
        inputDefinitions[0] = new WbInputDefinition();
        inputDefinitions[0].descriptionID = buttonName;
        inputDefinitions[0].defaultKeyCodeP = buttonDefaultKey;
        inputDefinitions[0].defaultKeyCodeS = buttonDefaultAltKey;
        inputDefinitions[0].inputHelpIcon = inputIcon;
        return;
    }
}
