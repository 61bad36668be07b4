/*
 * Declares the references and settings for a hook collision check: a collision distance of 1 along
 * world up, and an option to use the movement component as a blocker.
 */
using UnityEngine;

public class WbHookCollisionComponent : WbVehicleComponent {

	public WbHookMovementComponent hookMovementComponent;
	public WbMovementComponent movementComponent;
    public WbHookComponent hookComponent;


    public float collisionDistance = 1f;
	public Vector3 collisionDirection = Vector3.up;
    private float dynamicCollisionDistance = 1f;

	public bool useMovementComponentAsBlocker = false;
	
	LayerMask collisionMask;
	RaycastHit rcHit;
	Collider savedCollider;
}
