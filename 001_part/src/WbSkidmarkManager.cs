/*
 * Keeps a static instance reference and a static map from each vehicle's skidmarks component to a
 * GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class WbSkidmarkManager : MonoBehaviour
{
	public static WbSkidmarkManager instance;
	
	private static Dictionary<WbVehicleSkidmarks, GameObject> skidmarks = new Dictionary<WbVehicleSkidmarks, GameObject>();
}
