/*
 * Declares the settings and state of a swing component: an on/off flag, a reset-on-function-switch
 * flag, a target transform, height and rotation curves, the saved start pose behind plain get/set
 * properties, and public corrected positions and rotations for the target and for the component.
 */
using UnityEngine;

public class WbSwingComponent : WbVehicleComponent {
	public bool swingActive = true;
	public bool resetOnFunctionSwitch = true;

	public Transform target;
	public AnimationCurve heightImpact;
	public AnimationCurve rotationImpact;
	
	private Vector3 startLocalPosition;
	private Quaternion startLocalRotation;
	
	private Transform hookParentTransform;
	
	public Vector3 correctTargetPosition;
	public Quaternion correctTargetRotation;
	public Vector3 correctPosition;
	public Quaternion correctRotation;

    Vector3 forceVector = Vector3.zero;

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
}
