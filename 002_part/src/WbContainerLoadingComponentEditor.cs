/*
 * Draws the container loading inspector inside one framed box, after the shared base settings. The
 * hook, connected body and speed limit are written directly to the target's fields. The list of
 * movement components is drawn through serializedObject instead, and it is looked up by its field
 * name.
 */
using UnityEditor;
using UnityEngine;

/// <summary>
/// Passing true here makes this editor also serve classes derived from WbContainerLoadingComponent.
/// </summary>
[CustomEditor(typeof(WbContainerLoadingComponent), true)]
public class WbContainerLoadingComponentEditor : WbVehicleComponentBaseEditor
{
	public WbContainerLoadingComponent editorTarget;

	public static bool showDefaultInspector = false;

	public override void OnInspectorGUI()
	{
		if (editorTarget == null)
		{
			editorTarget = (WbContainerLoadingComponent)target;
		}

		BaseEditorSettings(editorTarget, overrideTooltipDisplay:false);

		WbEditorGUI.BeginFrameBox("Container Loading");

		editorTarget.hookComponent = (WbHookComponent)EditorGUILayout.ObjectField("Hook", editorTarget.hookComponent, typeof(WbHookComponent), allowSceneObjects: true);
		editorTarget.connectedBody = (Rigidbody)EditorGUILayout.ObjectField("Connected Body", editorTarget.connectedBody, typeof(Rigidbody), allowSceneObjects: true);
		// The field labelled Max Speed is blockSpeed, and the slider clamps it to the range 0 to
		// 50.
		editorTarget.blockSpeed = EditorGUILayout.Slider("Max Speed", editorTarget.blockSpeed, 0.0f, 50.0f);
		// This draws the list through serializedObject by the string name "movementComponents".
		// Renaming that field on the component would break this lookup.
		WbEditorGUI.ArrayList(serializedObject, "movementComponents", true);

		WbEditorGUI.EndFrameBox(includeSpace: true);
	}
}
