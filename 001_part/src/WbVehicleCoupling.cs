/*
 * Coupling point on a vehicle body with a Rigidbody. It holds coupling and decoupling audio clips,
 * the linked trailer coupling, a connection flag and one input binding, which initInputDefinitions
 * builds from the button fields.
 */
using UnityEngine;

[RequireComponent(typeof (Rigidbody))]
public class WbVehicleCoupling : WbVehicleComponent {

  public WbVehicleCouplingType couplingType = WbVehicleCouplingType.Big;

  public WbVehicleAudioClip audioCouple;
  public WbVehicleAudioClip audioDecouple;
  public WbInputHelpIcon inputIcon = WbInputHelpIcon.Coupling; 
  public string buttonName = string.Empty;
  public string buttonDefaultKey = string.Empty;
  public string buttonDefaultAltKey = string.Empty;
  public bool buttonAltKeyIsAxis = false;


  // helper
  public Vector3 couplingPosition;

  public WbTrailerCoupling connectedTrailerCoupling;
  public bool isConnected = false;
  private int collisionLayerToTrigger;
  
  private bool trailerMode = false;



  /// <summary>
  /// This builds a single entry that replaces any earlier array. Unlike WbMovementComponent's
  /// definitions, it assigns no functionGroup.
  /// </summary>
  public override void initInputDefinitions() {
    inputDefinitions = new WbInputDefinition[1];
    inputDefinitions[0] = new WbInputDefinition();
    inputDefinitions[0].descriptionID = buttonName;
    inputDefinitions[0].defaultKeyCodeP = buttonDefaultKey;
    inputDefinitions[0].defaultKeyCodeS = buttonDefaultAltKey;
    inputDefinitions[0].inputHelpIcon = inputIcon;
  }
}
