/*
 * Declares the fields of a vehicle component that holds a LineRenderer: a material, start, end and
 * hook target objects with an offset, a resolution of 20 with a saved value, a stiffness of 0.45,
 * and cached vectors.
 */
using UnityEngine;

public class WbLineRendererComponent : WbVehicleComponent {
	
	public Material material;
	public GameObject startPosition;
	public GameObject endPosition;
	public GameObject hookTarget;

	public Vector3 hookTargetOffset = Vector3.zero;
	
	public bool showLines;
	
	public int resolution = 20;
	private int restoreResolution;
	
	public float ropeStiffness = 0.45f;
	
    [HideInInspector]
	public LineRenderer lineRenderer;
	
	private Vector3 directionHook;
	private Quaternion lookRotationHook;
	private float tBezier;
	
	Vector3 pos = Vector3.zero;
	Vector3 pos1 = Vector3.zero;
	Vector3 pos2 = Vector3.zero;
	Vector3 pos3 = Vector3.zero;
}
