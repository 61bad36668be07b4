/*
 * Draws a custom inspector for WbInteriorDynamicsComponent that switches its input source: with
 * Manual Input on it edits two input names, and otherwise it links a WbMovementComponent. Movement
 * type, axis, target value and lerp speed are always shown.
 */
using UnityEditor;
using UnityEngine;


[CustomEditor(typeof(WbInteriorDynamicsComponent), true)]
public class WbInteriorDynamicsComponentEditor : WbVehicleComponentBaseEditor
{
    WbInteriorDynamicsComponent editorTarget;
    static bool showDefaultInspector = false;

    /// <summary>
    /// Caches the target once when the editor is created, so OnInspectorGUI does not check it for
    /// null itself.
    /// </summary>
    public virtual void Awake()
    {
        editorTarget = (WbInteriorDynamicsComponent)target;
    }

    static bool showDebugInspector;

    public override void OnInspectorGUI()
    {
        BaseEditorSettings(editorTarget, false);

        editorTarget.manualInput = EditorGUILayout.Toggle("Manual Input", editorTarget.manualInput);
        // Only one input source can be edited at a time; the hidden one keeps its stored value.
        if (editorTarget.manualInput)
        {
            editorTarget.inputOneName = EditorGUILayout.TextField("Input One", editorTarget.inputOneName);
            editorTarget.inputTwoName = EditorGUILayout.TextField("Input Two", editorTarget.inputTwoName);
        }
        else
        {
            editorTarget.movementComponent = EditorGUILayout.ObjectField("MovementComponent",editorTarget.movementComponent, typeof(WbMovementComponent), true) as WbMovementComponent;
        }
        editorTarget.movementType = (WbMovementType)EditorGUILayout.EnumPopup("MovementType",editorTarget.movementType);
        editorTarget.axis = EditorGUILayout.Vector3Field("Axis", editorTarget.axis);
        // Target value and lerp speed are plain float fields with no range applied here.
        editorTarget.transformValue = EditorGUILayout.FloatField("TargetValue", editorTarget.transformValue);
        editorTarget.lerpSpeed = EditorGUILayout.FloatField("LerpSpeed", editorTarget.lerpSpeed);
    }
}
