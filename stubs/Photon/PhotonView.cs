// Stand-in for Photon's PhotonView (Photon Unity Networking). Photon's scripts compile into the
// game's Assembly-CSharp, as here; no network: the view keeps the components it observes, its
// ownership option and its view id.
using System.Collections.Generic;
using UnityEngine;

public class PhotonView : MonoBehaviour {
	public List<Component> ObservedComponents = new List<Component>();
	public OwnershipOption ownershipTransfer = OwnershipOption.Fixed;
	public int viewID { get; set; }
}
