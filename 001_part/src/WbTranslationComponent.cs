/*
 * Translation variant of WbMovementComponent. It requires a Rigidbody and a ConfigurableJoint on
 * its GameObject and also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof (Rigidbody))]
[RequireComponent(typeof (ConfigurableJoint))]
public class WbTranslationComponent : WbMovementComponent {
  private bool projectionModeSet = false;
  private bool initialized = false;
  public float forceThreshold = 0.1f;
  private Vector3 axisVector = Vector3.zero;

  public Vector3 startTranslation = Vector3.zero;
}
