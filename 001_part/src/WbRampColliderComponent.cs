/*
 * With setTrigger on, the ramp collider stays a trigger until the linked rotation component's
 * realInternalState rises above 0.9, and is solid after that. The check runs on every local and
 * remote fixed step.
 */
using UnityEngine;

[WbVehicleEditorNotIncluded]
public class WbRampColliderComponent : WbVehicleComponent {
  public Collider collider;
  public WbRotationComponent rotaComp;
  public bool setTrigger = false;


  public override void initComponent() {
    collider.enabled = true;
    if (setTrigger) collider.isTrigger = true;
  }

  public override void fixedUpdateComponent() {

    if (setTrigger) {
      if (rotaComp.realInternalState > 0.9f) {
        if (collider.isTrigger) collider.isTrigger = false;
      } else {
        if (!collider.isTrigger) collider.isTrigger = true;
      }
    }
  }

  public override void remoteFixedUpdateComponent() {
    fixedUpdateComponent();
  }
}
