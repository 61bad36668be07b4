/*
 * Rotates this transform on every late update, local or remote, and when the vehicle position is
 * set. It works in one of two modes: it faces a target Transform, with optional Euler-axis masking
 * and an offset, or it uses an angle from an AnimationCurve of a movement component's
 * realInternalState. Init schedules one more re-apply after 10 seconds, and reset after 3 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static WbMath;

[ExecuteInEditMode]
public class WbLookAtComponent : WbVehicleComponent {
  private Vector3 tmpRotation = Vector3.zero;
  /// <summary>
  /// This is multiplied per component with the local Euler angles, so (0,1,0) keeps only yaw and
  /// turns (30,45,0) into (0,45,0). The default (1,1,1) skips masking.
  /// </summary>
  public Vector3 blockAxis = Vector3.one;
  public AnimationCurve aniCurve;

  public WbMovementComponent targetComponent;
  public bool useCurve;
  public bool showState;
  public bool useTestState;
  public float testState;
  public bool horizontal;

  public Transform target;
  public bool useOffset;
  public Vector3 offset;

  public bool debugComponent;

  public override void setVehiclePosition(Vector3 position, Quaternion rotation) {
    setRotation();
  }

	public override void initComponent () {
    StartCoroutine(initWait(10f));
  }

  public override void lateUpdateComponent() {
    setRotation();
  }

  public override void remoteLateUpdateComponent() {
    setRotation();  
  }

   public override void resetComponent() {
     StartCoroutine(initWait(3f));
   }

  public override void remoteResetComponent() {
     StartCoroutine(initWait(3f));

  }

   private IEnumerator initWait(float time) {
    yield return new WaitForSeconds(time);
     setRotation();
  }


private void setRotation () {
    if (!useCurve) {
      if (target == null) {
        return;
      }

      // Clearing the world rotation first makes transform.up equal world up. LookAt therefore
      // always uses world up, whatever rotation the previous frame left.
      transform.rotation = Quaternion.identity;
      transform.LookAt(target,transform.up);

      if (blockAxis != Vector3.one) {
        transform.localRotation = Quaternion.Euler(Vector3Math.Multiply(blockAxis, transform.localRotation.eulerAngles));
      }
      if (useOffset) {
        transform.localRotation *= Quaternion.Euler(offset);
      }

    } else {
        if (targetComponent == null) {
        return;
      }
    
      if (horizontal) {
        // The curve output is used directly as degrees. Only one component of tmpRotation is
        // written per call, so the other keeps whatever it last held.
        tmpRotation.y = aniCurve.Evaluate(targetComponent.realInternalState);
      } else {
        tmpRotation.x = aniCurve.Evaluate(targetComponent.realInternalState);
      }
      transform.localRotation = Quaternion.Euler(tmpRotation);
    }
  }
  private void ManualLookAt() {
    // When both positions are equal the direction is zero and cannot be normalized into a basis,
    // so the method returns.
    if (target.position == transform.position) return;

    Vector3 direction = (target.position - transform.position).normalized;
    Vector3 verticalPlane = Vector3.up - Vector3.Project(direction, Vector3.up);
    verticalPlane.Normalize();
    Vector3 right = Vector3.Cross(verticalPlane, direction);
    
    transform.right = right;
    transform.up = verticalPlane;
    transform.forward = direction;
  }

  public void DebugUpdate() {
    setRotation();
  }

}
