/*
 * Holds settings for following a target Transform along one axis, Y by default, within border
 * values 0 to 1.
 */
using UnityEngine;

public class WbMoveToComponent : WbVehicleComponent {
  public WbMovementComponent movementComponent;
  
  public Transform target;
  public Vector3 offset;
  public float maxDistance;
  private float curDistance;

  public Vector2 borderValues = new Vector2(0f, 1f);
  public WbAxis axis = WbAxis.Y;
    
  public bool initialDistanceIsOffset = true;
}
