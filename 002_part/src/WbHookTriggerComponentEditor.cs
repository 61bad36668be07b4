/*
 * Draws a minimal inspector for WbHookTriggerComponent: after the shared header from
 * BaseEditorSettings, one framed object field links the WbHookComponent it refers to and writes
 * that reference straight back to the component.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(WbHookTriggerComponent), true)]
public class WbHookTriggerComponentEditor : WbVehicleComponentBaseEditor
{

    public WbHookTriggerComponent editorTarget;

    public static bool showDefaultInspector = false;

    public override void OnInspectorGUI()
    {
        //Assign variables on first EditorGUI rendering
        if (editorTarget == null)
        {
            // The target is cached on first use; the cast throws for any target that is not a
            // WbHookTriggerComponent or a subclass.
            editorTarget = (WbHookTriggerComponent)target;
        }
        //Basic editor setup & Header
        BaseEditorSettings(editorTarget, false);
        WbEditorGUI.BeginFrameBox("Hook Trigger");
        //--------------------------------------------------
        //Custom editor fields
        editorTarget.hookComponent = EditorGUILayout.ObjectField("Hook", editorTarget.hookComponent, typeof(WbHookComponent), true) as WbHookComponent;
        WbEditorGUI.EndFrameBox();
        //--------------------------------------------------
    }
}
