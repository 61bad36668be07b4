/*
 * Draws the inspector for WbCheckAreaAbove: first the shared base settings, then a framed box with
 * the check-area values. The drawGizmos flag, shown here as "Enable Editmode", controls whether
 * the four range sliders appear. Each control writes straight back to the component.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(WbCheckAreaAbove), true)]
public class WbCheckAreaAboveEditor : WbVehicleComponentBaseEditor
{
    public WbCheckAreaAbove editorTarget;
    public static bool showDefaultInspector = false;

    public override void OnInspectorGUI()
    {
        if (editorTarget == null)
        {
            editorTarget = (WbCheckAreaAbove)target;
        }

        BaseEditorSettings(this.editorTarget, false);

        WbEditorGUI.BeginFrameBox("Check Area Above");
            editorTarget.drawGizmos = EditorGUILayout.Toggle("Enable Editmode", editorTarget.drawGizmos);

            // While edit mode is off, start, end, offset and length keep their stored values but
            // are not shown.
            if (editorTarget.drawGizmos)
            {
                // Start and end share the range -20..20 and are not ordered, so start may be
                // greater than end.
                editorTarget.startPos = EditorGUILayout.Slider("Start", editorTarget.startPos, -20.0f, 20.0f); 
                editorTarget.endPos = EditorGUILayout.Slider("End", editorTarget.endPos, -20.0f, 20.0f);
                editorTarget.yOffset = EditorGUILayout.Slider("Y-Offset", editorTarget.yOffset, 0.0f, 20.0f);
                // The lower bound of 0.1 keeps the check length above zero.
                editorTarget.length = EditorGUILayout.Slider("Check Length", editorTarget.length, 0.1f, 50.0f);
            }
        WbEditorGUI.EndFrameBox();
    }
}
