/*
 * Draws the inspector for WbClampVehicleSpeed: the shared base settings, then a framed box with a
 * max state, a max speed and the WbMovementComponent they belong to. Each control writes straight
 * back to the component.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(WbClampVehicleSpeed), true)]
public class WbClampVehicleSpeedEditor : WbVehicleComponentBaseEditor
{
    public WbClampVehicleSpeed editorTarget;
    public static bool showDefaultInspector = false;

    public override void OnInspectorGUI()
    {
        if (editorTarget == null)
        {
            editorTarget = (WbClampVehicleSpeed)target;
        }

        BaseEditorSettings(this.editorTarget, false);

        WbEditorGUI.BeginFrameBox("Clamp Vehicle Speed");
            // Max state is held to 0.01..1, so it can never be zero, and max speed is held to
            // 0..100.
            editorTarget.maxState = EditorGUILayout.Slider("Max State", editorTarget.maxState, 0.01f, 1f);
            editorTarget.maxSpeed = EditorGUILayout.Slider("Max Speed", editorTarget.maxSpeed, 0f, 100f);
            // The final argument true allows a WbMovementComponent from the scene to be assigned.
            editorTarget.componentGroup = EditorGUILayout.ObjectField("Component", editorTarget.componentGroup, typeof(WbMovementComponent), true)as WbMovementComponent;
        WbEditorGUI.EndFrameBox();
    }
}
