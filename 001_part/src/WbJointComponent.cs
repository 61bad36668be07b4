/*
 * Sets up the ConfigurableJoint that RequireComponent keeps on this GameObject. initComponent
 * looks up the joint if it is not assigned, turns on position-and-rotation projection and applies
 * the configured center of mass. enableComponent applies only the center of mass again, whichever
 * value it is passed.
 */
using UnityEngine;

[RequireComponent(typeof (ConfigurableJoint))]
public class WbJointComponent : WbVehicleComponent {
  public bool debug;

  public Rigidbody connectedRigidbody;
  public WbJointComponentType jointType;

  public bool useVehicleCoM;
  public Vector3 centerOfMass = Vector3.zero;
  public float componentMass = 0.01f;
  public WbAxis hingeAxis;

  public bool autoConfigureConnectedAnchor = true;
  public Vector3 anchor;
  public Vector3 connectedAnchor;

  public float springForce;
  public float bounce;
  public float springDamper;

  public float minLimit = -5f;
  public float maxLimit = 5f;


  public ConfigurableJoint connectingJoint;


  public override void initComponent() {
    if (connectingJoint == null) {
      connectingJoint = GetComponent<ConfigurableJoint>();
    }
    // Projection moves the body back onto the joint's constraint once it drifts more than 0.05
    // units or 0.05 degrees, which limits visible separation from solver error.
    connectingJoint.projectionMode = JointProjectionMode.PositionAndRotation;
    connectingJoint.projectionDistance = 0.05f;
    connectingJoint.projectionAngle = 0.05f;
    rigidbody.centerOfMass = centerOfMass;

  }


  public override void enableComponent(bool enabled) {
    rigidbody.centerOfMass = centerOfMass;

  }
}
