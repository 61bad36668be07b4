/*
 * Declares only state, with no logic, for a vehicle component built around a test ray: its
 * direction, length and origin offset, an indicator prefab with two materials, colliders to
 * ignore, hook joints, the last hit, and an optional layer mask.
 */
using UnityEngine;
using System.Collections.Generic;

public class WbTargetIndicator : WbVehicleComponent {

	public Vector3 direction = Vector3.down;
	public float distanceToTest = 30.0f;
	public float offsetFromTarget = 0.07f;
	public float currentOffset;

	public Vector3 rayOriginOffset = new Vector3(0, 0, 0);
	private Vector3 rayOrigin = Vector3.zero;

	public GameObject indicatorPrefab;
	public Material originalMaterial;
	public Material alternativeMaterial;
	
	private GameObject indicator;
	
	private bool isEnabled;
	
	private RaycastHit raycastHit;
	
	public List<Collider> collidersToIgnore = new List<Collider>();

	public WbHookComponent hookComponent;
	private ConfigurableJoint hookJoint;
	private ConfigurableJoint helperJoint;

	public Collider hitCollider;
	public Vector3 hitPosition;

	public bool customLayerMask;
	public bool concreteIndicator;
	public LayerMask targetLayers;
}
