/*
 * Links a collider to a WbStabilizerComponent, and declares only these two references.
 */
using UnityEngine;

public class WbSupportlegsColliderComponent : WbVehicleComponent {
  public Collider collider;
  public WbStabilizerComponent stabilizer;
}
