/*
 * In each physics step, sets the hook's HitGround to true if any component in the parent's chain
 * has an added bottom collision, and to false otherwise.
 */
using UnityEngine;

public class WbHookBlockingComponent : WbVehicleComponent {

    public WbMovementComponent movementParent;
    public WbHookMovementComponent hookMovementComponent;

    public override void fixedUpdateComponent() {
        if (movementParent == null || hookMovementComponent == null) return;
        // An empty chain leaves HitGround unchanged.
        foreach (WbMovementComponent comp in movementParent.componentChain) {
            if (comp.isAddedCollisionBottom) {
                hookMovementComponent.HitGround = true;
                return;
            } else {
                hookMovementComponent.HitGround = false;
            }
        }
    }
}
