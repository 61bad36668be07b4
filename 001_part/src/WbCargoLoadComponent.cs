/*
 * Gives its GameObject a kinematic, gravity-free Rigidbody with a mass of 0.0001 on Awake and
 * copies the cargo object's fill amount once. It then reports the cargo's bulk type, or None when
 * no cargo object is set.
 */
using UnityEngine;

public class WbCargoLoadComponent : MonoBehaviour {
  [HideInInspector]
  public float fillQuantity = 0f;
  public WbCargoObject cargoObj;
  private Rigidbody newRigidbody;
  public bool canLoadBulk = true;

  public WbCargoBulkType CargoBulkType {
    get {
      if (cargoObj != null) {
        return cargoObj.bulkType;
      } else {
        Debug.LogError ("Cargo Object of WbCargoLoadComponent not set!");
        return  WbCargoBulkType.None;
      }
    }
  }


  void Awake () {
    if (newRigidbody == null) {
      // newRigidbody is private and not serialized, so it is null on every Awake and this branch
      // always runs.
      newRigidbody = gameObject.AddComponent<Rigidbody>();
      newRigidbody.isKinematic = true;
      newRigidbody.useGravity = false;
      newRigidbody.mass = 0.0001f;
    }
    if (cargoObj != null) {
      fillQuantity = cargoObj.fillAmount;
    } else {
      Debug.LogError("Cargo Object not connected!");
    }
  }

  public bool canLoad() {
    return canLoadBulk;
  }
}
