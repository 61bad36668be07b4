/*
 * Draws the hook collision inspector in one framed box, after the shared base settings. It links
 * the hook movement, movement and hook components and sets a collision distance. Every value is
 * written straight to the target's fields.
 */
using UnityEditor;
using UnityEngine;

/// <summary>
/// Passing true means subclasses of WbHookCollisionComponent are drawn with this editor as well.
/// </summary>
[CustomEditor(typeof(WbHookCollisionComponent), true)]
public class WbHookCollisionComponentEditor : WbVehicleComponentBaseEditor
{
	public WbHookCollisionComponent editorTarget;

	public static bool showDefaultInspector = false;

	public override void OnInspectorGUI()
	{
		// The target is cast on the first draw and then reused.
		if (editorTarget == null)
		{
			editorTarget = (WbHookCollisionComponent)target;
		}

		BaseEditorSettings(editorTarget, overrideTooltipDisplay:false);

		WbEditorGUI.BeginFrameBox("Hook Collision");

		editorTarget.hookMovementComponent = (WbHookMovementComponent)EditorGUILayout.ObjectField("Hook Movement Component", editorTarget.hookMovementComponent, typeof(WbHookMovementComponent), allowSceneObjects: true);
		editorTarget.movementComponent = (WbMovementComponent)EditorGUILayout.ObjectField("Movement Component", editorTarget.movementComponent, typeof(WbMovementComponent), allowSceneObjects: true);
		editorTarget.hookComponent = (WbHookComponent)EditorGUILayout.ObjectField("Hook Component", editorTarget.hookComponent, typeof(WbHookComponent), allowSceneObjects: true);
		// The slider range of 0.05 to 2 means the inspector cannot set a zero or negative
		// collision distance.
		editorTarget.collisionDistance = EditorGUILayout.Slider("Collision Distance", editorTarget.collisionDistance, 0.05f, 2f);

		WbEditorGUI.EndFrameBox(includeSpace: true);
	}
}
