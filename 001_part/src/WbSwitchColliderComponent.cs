/*
 * Swaps two collider sets when a movement component's realInternalState crosses switchValue. At or
 * below the threshold stateOne is enabled and stateTwo disabled; above it, the reverse.
 * initComponent applies the above-threshold layout first and then checks the real state. Local and
 * remote fixed steps repeat the check.
 */
using UnityEngine;

public class WbSwitchColliderComponent : WbVehicleComponent {
  public Collider[] stateOne;
  public Collider[] stateTwo;
  public WbMovementComponent component;
  public float switchValue = 0.1f;

  /// <summary>
  /// true means the above-threshold layout is active. Colliders are rewritten only when the state
  /// crosses the threshold: with the default 0.1, going from 0.2 to 0.05 flips them once.
  /// </summary>
  private bool toggle = true;


  public override void initComponent() {
    foreach (Collider col in this.stateOne) {
      col.enabled = false;
    }
    foreach (Collider col in this.stateTwo) {
      col.enabled = true;
    }
    CheckColliderState();
  }

  public override void fixedUpdateComponent() {
    CheckColliderState();
  }

  public override void remoteFixedUpdateComponent() {
    CheckColliderState();
  }

  private void CheckColliderState() {
    if (component.realInternalState <= switchValue) {
      if (this.toggle) {
        this.toggle = false;
        foreach (Collider col in this.stateOne) {
          col.enabled = true;
        }
        foreach (Collider col in this.stateTwo) {
          col.enabled = false;
        }
      }
    } else {
      if (!this.toggle) {
        this.toggle = true;
        foreach (Collider col in this.stateOne) {
          col.enabled = false;
        }
        foreach (Collider col in this.stateTwo) {
          col.enabled = true;
        }
      }
    }
  }
}
