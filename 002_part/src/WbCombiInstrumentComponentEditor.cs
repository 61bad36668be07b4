/*
 * Draws the inspector for WbCombiInstrumentComponent: the shared base settings, an optional debug
 * slider, then a framed box whose fields depend on the chosen movement type. Toggle mode shows one
 * value. Rotation and Translation both edit the same axis, end value and reverse fields. Text mode
 * asks for a TextMesh and shows an error box while none is set. An animation curve field follows
 * unless the linear-curve flag is set.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(WbCombiInstrumentComponent), true)]
public class WbCombiInstrumentComponentEditor : WbVehicleComponentBaseEditor
{
    private WbCombiInstrumentComponent editorTarget;
    private static bool showDefaultInspector = false;

    public override void OnInspectorGUI()
    {
        if (editorTarget == null) { editorTarget = (WbCombiInstrumentComponent)target; }

        BaseEditorSettings(this.editorTarget, false);

        // The input slider is drawn only while debugInputValue is on; it has no label and holds
        // inputValue to 0..200.
        if (editorTarget.debugInputValue)
        {
            editorTarget.inputValue = EditorGUILayout.Slider(editorTarget.inputValue, 0, 200);
        }

        WbEditorGUI.BeginFrameBox("Forklift Loading");
            editorTarget.displayType = (WbDisplayType)EditorGUILayout.EnumPopup("DisplayType", editorTarget.displayType);
            editorTarget.movementType = (WbMovementType)EditorGUILayout.EnumPopup("MovementType", editorTarget.movementType);
            if (editorTarget.movementType == WbMovementType.Toggle)
            {
                editorTarget.toggleValue = EditorGUILayout.FloatField("Toggle Value", editorTarget.toggleValue);
            }
            else if (editorTarget.movementType == WbMovementType.Rotation)
            {
                editorTarget.translationAxis = EditorGUILayout.Vector3Field("RotationAxis", editorTarget.translationAxis);
                editorTarget.endValue = EditorGUILayout.FloatField("End Angle: ", editorTarget.endValue);
                editorTarget.reverse = EditorGUILayout.Toggle("Reverse Rotation", editorTarget.reverse);
            }
            else if (editorTarget.movementType == WbMovementType.Translation)
            {
                // Translation writes the same translationAxis, endValue and reverse fields as
                // Rotation, so switching between the two modes keeps whatever values were entered.
                editorTarget.translationAxis = EditorGUILayout.Vector3Field("RotationAxis", editorTarget.translationAxis);
                editorTarget.endValue = EditorGUILayout.FloatField("End Position: ", editorTarget.endValue);
                editorTarget.reverse = EditorGUILayout.Toggle("Reverse Translation", editorTarget.reverse);
            }
            else if (editorTarget.movementType == WbMovementType.Text)
            {
                editorTarget.textMesh = EditorGUILayout.ObjectField("TextMesh", editorTarget.textMesh, typeof(TextMesh), true) as TextMesh;

                // The error box only warns; a null TextMesh is still stored.
                if (editorTarget.textMesh == null)
                {
                    EditorGUILayout.HelpBox("No TextMesh asigned!", MessageType.Error);
                }
            }

            // The linear-curve toggle is hidden in Text mode. The next line still reads
            // useLinearCurve, so in Text mode whether the curve field shows depends on the value
            // last set in another mode.
            if (editorTarget.movementType != WbMovementType.Text) { editorTarget.useLinearCurve = EditorGUILayout.Toggle("Use Linear AnimationCurve", editorTarget.useLinearCurve); }
            if (!editorTarget.useLinearCurve) { editorTarget.modCurve = EditorGUILayout.CurveField("AnimationCurve", editorTarget.modCurve); }
        WbEditorGUI.EndFrameBox();
	}
}
