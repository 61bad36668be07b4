/*
 * Draws the Inspector for WbTrafficBlocker. It derives directly from Editor, without the shared
 * base settings, and edits front and rear length (0–25) and width (0–50).
 */
using UnityEngine;

using UnityEditor;

[CustomEditor(typeof(WbTrafficBlocker), true)]
public class WbTrafficBlockerEditor : Editor
{
    public WbTrafficBlocker editorTarget;
    GameObject goTarget;

    public static bool showDefaultInspector = false;


    public override void OnInspectorGUI()
    {
        if (editorTarget == null)
        {
            editorTarget = (WbTrafficBlocker)target;
        }

        if (goTarget == null)
        {
            goTarget = editorTarget.gameObject;
        }
        EditorGUILayout.Space();
        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            editorTarget.lengthFront = WbEditorGUI.Slider("Length Front", editorTarget.lengthFront, 0, 25);
            editorTarget.lengthRear = WbEditorGUI.Slider("Length Rear", editorTarget.lengthRear, 0, 25);
            editorTarget.width = WbEditorGUI.Slider("Width", editorTarget.width, 0, 50);
            // vehicleType is set to Large on every Inspector draw, so any other value is
            // overwritten whenever the object is inspected.
            editorTarget.vehicleType = WbTrafficBlocker.VehicleType.Large;
        }
    }

}
