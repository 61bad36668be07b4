/*
 * Holds the point data and settings for a vehicle component with separate inside and outside
 * colliders. findAllPoints samples each collider on its own into a list of local-space points and
 * records the list sizes. createKdTree then builds one spatial index per list, so it must run
 * after findAllPoints. The other fields configure fill plane interpolation between start and end
 * positions and scales, a WbEarthUnload link, opening angles, movement components, audio, and
 * earth trigger size and placement.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbShovel2 : WbVehicleComponent
{
    public bool isFrontloader = false;
    [HideInInspector]
    public List<Vector3> insidePoints;
    [HideInInspector]
    public List<Vector3> outsidePoints;
    public MeshFilter shovelMeshFilter;
    public MeshRenderer shovelMeshRenderer;
    private Bounds meshBounds;
    public Collider outsideCollider;
    public Collider insideCollider;
    [HideInInspector]
    private bool smoothOnDigging = false;
    public float pointSize = 0.2f;
    private float halfPointSize = 0.1f;
    public List<WbVehicleAudioClip> audioFillShovelSounds = new List<WbVehicleAudioClip>();
    public List<WbVehicleAudioSource> audioLoopsEmptyShovel = new List<WbVehicleAudioSource>();
    private int currentCheckCount = 0;
    public int checkCount = 2;
    [HideInInspector]
    public int nbInsidePoints;
    [HideInInspector]
    public int nbOutsidePoints;
    public Transform fillPlane;
    public Vector3 startFillStatePosition;
    public Vector3 endFillStatePosition;
    public Vector3 startFillStateScale;
    public Vector3 endFillStateScale;
    private Vector3 currentHitPoint = Vector3.zero;
    public float unloadHeight = 1f;
    [HideInInspector]
    public bool unload;
    [HideInInspector]
    public WbKDTree3D insidePointsKd;
    [HideInInspector]
    public WbKDTree3D outsidePointsKd;
    private RaycastHit hit;
    private bool currentlyHitting;
    public WbEarthUnload unloader;
    [HideInInspector]
    public float currentAngle;
    public bool newAngleSystem = false;
    public float startOpendAngle = 238f;
    public float endOpendAngle = 343f;
    public bool degreeFix = true;
    public Vector3 startOpendAngleVector = Vector3.zero;
    public Vector3 endOpendAngleVector = Vector3.zero;
    public List<WbMovementComponent> movementComponents;
    private List<WbMovementComponent> movementComponentChain = new List<WbMovementComponent>();
    private System.Guid leftBlock = System.Guid.Empty;
    private System.Guid rightBlock = System.Guid.Empty;
    private Collider earthTriggerLeft;
    private Collider earthTriggerRight;
    public Vector3 earthTriggerCorrection = Vector3.zero;
    public Vector3 earthTriggerSize = new Vector3(0.15f, 0.91f, 1.4f);
    public Vector3 earthTriggerMirror = new Vector3(-1f, 1f, 1f);
    [HideInInspector]
    public bool verticesOnShovel;
    private bool isEnabled = true;
    public bool useForwardForAngle;
    [HideInInspector]
    public WbMovementComponent cacheMovementComponent;
    /// <summary>
    /// Both colliders must be on ShovelLayer. If either is not, an error is logged and nothing
    /// changes.
    /// </summary>
    public void findAllPoints()
    {
        int shovelLayer = LayerMask.NameToLayer("ShovelLayer");
        if (outsideCollider.gameObject.layer != shovelLayer || insideCollider.gameObject.layer != shovelLayer)
        {
            Debug.LogError("Layer of Shovel Colliders must be 'ShovelLayer'!");
            return;
        }

        outsidePoints.Clear();
        // Only one collider is enabled during each pass. CheckSphere tests the whole layer, so
        // with both enabled, cells near the other collider would leak into this list.
        outsideCollider.enabled = true;
        insideCollider.enabled = false;

        outsidePoints = findPointsOfCollider(outsideCollider, pointSize, shovelLayer);
        nbOutsidePoints = outsidePoints.Count;

        // Cleared before being replaced, so insidePoints must already be a non-null list.
        insidePoints.Clear();
        insideCollider.enabled = true;
        outsideCollider.enabled = false;

        insidePoints = findPointsOfCollider(insideCollider, pointSize, shovelLayer);
        nbInsidePoints = insidePoints.Count;

        // Both colliders are left enabled after sampling, whatever their state was before the
        // call.
        insideCollider.enabled = true;
        outsideCollider.enabled = true;
    }

    /// <summary>
    /// Same grid sampling as the other point-baking methods. Example: bounds of 0.5 × 0.9 × 0.3
    /// with pointSize 0.2 give ceil counts of 3 × 5 × 2 = 30 candidate centers. Each one is kept
    /// only if a sphere of radius pointSize there overlaps an enabled collider on the layer.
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
    /// Each tree is built from a ToArray snapshot, so both must be rebuilt after the point lists
    /// change.
    /// </summary>
    public void createKdTree()
    {
        insidePointsKd = WbKDTree3D.makeFromPoints(insidePoints.ToArray());
        outsidePointsKd = WbKDTree3D.makeFromPoints(outsidePoints.ToArray());
    }
}
