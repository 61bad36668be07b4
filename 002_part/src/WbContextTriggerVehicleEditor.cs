using UnityEditor;
using UnityEngine;

/// <summary>
/// Plain Editor, not the vehicle component base, so no base settings are drawn.
/// </summary>
[CustomEditor(typeof(WbContextTriggerVehicle), true)]
public class WbContextTriggerVehicleEditor : Editor
{
	public WbContextTriggerVehicle editorTarget;
	private GameObject goTarget;

	public static bool showDefaultInspector = false;

	public override void OnInspectorGUI()
	{
		if (editorTarget == null)
		{
			editorTarget = (WbContextTriggerVehicle)target;
		}
		if (goTarget == null)
		{
			goTarget = editorTarget.gameObject;
		}

		EditorGUILayout.Space();

		// Type and priority are overwritten on every repaint, so values set elsewhere do not last
		// while inspected.
		editorTarget.triggerType = WbTriggerType.WbTriggerDrive;
		editorTarget.triggerPriority = WbTriggerPriority.Medium;

		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			editorTarget.lookAtPosition = (Transform)EditorGUILayout.ObjectField("Look At", editorTarget.lookAtPosition, typeof(Transform), allowSceneObjects: true);

			// The vehicle is looked up from the parents on every repaint; a manually assigned one
			// is replaced whenever a parent WbVehicle exists, and kept while none does.
			WbVehicle parentVehicle = editorTarget.GetComponentInParent<WbVehicle>();
			if (parentVehicle != null)
			{
				editorTarget.vehicle = parentVehicle;
			}
			else
			{
				EditorGUILayout.HelpBox("No Vehicle found!", MessageType.Error);

				// Shown only when no parent vehicle is found, letting one be picked by hand.
				editorTarget.vehicle = (WbVehicle)EditorGUILayout.ObjectField("Vehicle", editorTarget.vehicle, typeof(WbVehicle), allowSceneObjects: true);
			}
		}
	}
}
