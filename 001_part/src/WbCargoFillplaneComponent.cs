/*
 * Holds a cargo object's fill-plane settings: a 0–1 fill state, per-axis scale curves and y/z
 * position bounds. It also runs in edit mode.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
public class WbCargoFillplaneComponent : MonoBehaviour
{
	[Range(0, 1)]
	public float fillState;
	
	public WbCargoObject cargoObj;
	
	public AnimationCurve scaleXCurve, scaleYCurve, scaleZCurve;
	public Vector2 yPosBorders;
	public Vector2 zPosBorders;
	
	private Vector3 scale;
	
	bool isInit;
}
