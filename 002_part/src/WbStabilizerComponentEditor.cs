/*
 * Draws the Inspector for WbStabilizerComponent. After the shared base settings it shows one box
 * with a maxState slider limited to 0–1, a message toggle, a popup choosing messageIndex and the
 * serialized setToKinematic list.
 */
using UnityEngine;
using System.Collections;
using UnityEditor;

[CustomEditor(typeof(WbStabilizerComponent), true)]
public class WbStabilizerComponentEditor : WbVehicleComponentBaseEditor
{
    public WbStabilizerComponent editorTarget;

    public static bool showDefaultInspector = false;

    public override void OnInspectorGUI()
    {

        if (editorTarget == null)
        {
            editorTarget = (WbStabilizerComponent)target;
        }

        BaseEditorSettings(editorTarget, false);

        WbEditorGUI.BeginFrameBox("Stabilizer");

        editorTarget.maxState = EditorGUILayout.Slider("Maximum State", editorTarget.maxState, 0, 1);
        editorTarget.showMessage = EditorGUILayout.Toggle("Show Message", editorTarget.showMessage);
        // The popup's options are the component's warningMessages array, and messageIndex holds
        // the chosen position in it.
        editorTarget.messageIndex = EditorGUILayout.Popup("Warning Message Key", editorTarget.messageIndex, editorTarget.warningMessages);


        WbEditorGUI.ArrayList(serializedObject, "setToKinematic", true);

        WbEditorGUI.EndFrameBox();

      

        
    }


}
