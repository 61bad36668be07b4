using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Locks rigidbodies kinematic while a linked part such as support legs or a ramp is extended.
/// </summary>
public class WbStabilizerComponent : WbVehicleComponent {
  public WbMovementComponent movementComponent;
  private WbVehicleControl vehicleControl;
  public bool isStabilized;

  public List<Rigidbody> setToKinematic = new List<Rigidbody>();
  public bool settingStabilizeTo;

  /// <summary>
  /// Linked state above this value counts as extended.
  /// </summary>
  public float maxState = 0.25f;

  // so only one component message can be
  // shown since different messages are needed
  // for vehicles with more stabilizer components
  public int messageIndex;
  public bool doKinematicStuff;

  [HideInInspector]
  public string[] warningMessages = new string[] { "supportLegsExtended", "rampExtended" };

  public bool showMessage = true;

  public bool loading = false;

  private bool resetting = false;
}
