/*
 * Holds a message key and inspector values for start, end, vertical offset and length, plus a
 * gizmo toggle.
 */
using UnityEngine;

public class WbCheckAreaAbove : WbVehicleComponent {
	[Space(15)]
	public string message = "notEnoughHeight";
	public float startPos = 1f;
	public float endPos = -1f;
	public float yOffset = 1f;
	public float length = 2f;
	public bool drawGizmos;
}
