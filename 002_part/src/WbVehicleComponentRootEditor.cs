/*
 * Inspector for the vehicle component root that draws no fields and sets its function group to
 * components whenever it is drawn.
 */
using UnityEngine;
using UnityEditor;

/// <summary>
/// Editor for WbVehicleComponentRoot.cs
/// </summary>

[CustomEditor(typeof(WbVehicleComponentRoot))]
public class WbVehicleComponentRootEditor : Editor {

    public override void OnInspectorGUI()
    {
        WbVehicleComponentRoot vehicleRootTarget = (WbVehicleComponentRoot)target;
        vehicleRootTarget.functionGroup = WbVehicleFunctionGroup.components;
    }
}
