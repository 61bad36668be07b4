/*
 * Declares loading data for a vehicle component: a fill quantity hidden in the inspector, hinge
 * lock components to test, a message key and two timing fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class WbLoadComponent : WbVehicleComponent {
  [HideInInspector]
  public float fillingQuantity = 0f;
  private Rigidbody newRigidbody;
  public List <WbHingeLockComponent> hingeLockComponentsToTest = new List<WbHingeLockComponent>();

  private float secondsToWait = 5f;
  private float lastMessageShown = 0f;
  public string messageToShow = "closeHingeDoors";
}
