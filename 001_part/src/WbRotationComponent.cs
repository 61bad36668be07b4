/*
 * Rotation variant of WbMovementComponent that adds angle, force and global-limit settings.
 * RequireComponent keeps a Rigidbody and a ConfigurableJoint on its GameObject, and
 * ExecuteInEditMode lets its Unity callbacks run in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof (Rigidbody))]
[RequireComponent(typeof (ConfigurableJoint))]
public class WbRotationComponent: WbMovementComponent {
  public bool useLimits;

  public float angle;
  public float initialAngle;
  private bool projectionModeSet = false;
  private bool initilized = false;
  public float forceThreshold = 0.1f;
  public float force = 0f;
  public float maxForce = 0f;
  public float minForce = 0f;
  public int leftRight = 0;
  private Vector3 axisVector = Vector3.zero;
  private Vector3 localangularvelocity;
  public Vector3 targetRotation;

  public float correctAngle;

  /** click-switch mode of the WbRotationComponent
   */
  public bool useGlobalLimits;
  public float minGlobalLimit;
  public float maxGlobalLimit;
  public bool blockInputOnGlobalLimit;

  public bool leftInputPushesToGlobalMaxLimit = true;

  public bool initialCalc = false;
}
