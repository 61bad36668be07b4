/*
 * Keeps references to a dynamic elements group and rear mirrors, with private flags for their
 * presence and interior state.
 */
using UnityEngine;

public class WbVehicleInterior : WbVehicleComponent {
	private bool closedHelp;
	private bool hasDynamicElementsGroup;
	private bool hasRearMirrorGroup;
	private bool isInteriorActive;

	public GameObject dynamicElementsGroup;
	public WbRearMirrors rearMirrorGroup;
}
