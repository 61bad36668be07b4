/*
 * Draws the concrete flow component inspector after the shared base settings. It uses three boxed
 * foldout sections: pouring geometry, input binding and audio loops. On each GUI pass, every shown
 * field is read from the target and the edited value is written straight back. All of this uses
 * the reference that was cast once in Awake.
 */
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof(WbConcreteFlowComponent))]
public class WbConcreteFlowComponentEditor : WbVehicleComponentBaseEditor
{
    /// <summary>
    /// This is set only in Awake. OnInspectorGUI has no null check, so drawing relies on Awake
    /// having run first.
    /// </summary>
    private WbConcreteFlowComponent editorTarget;

    // Foldouts
    private bool componentSettingsFoldout;
	/// <summary>
	/// These foldouts are instance fields, unlike the static ones in the drum editor. Every section
	/// therefore starts collapsed whenever Unity creates a new editor instance for the component.
	/// </summary>
	private bool inputSettingsFoldout;
	private bool audioSettingsFoldout;

    public void Awake()
    {
        editorTarget = (WbConcreteFlowComponent)target;
    }

    public override void OnInspectorGUI()
    {
		// Custom inspector for this component!!

        BaseEditorSettings(editorTarget, false);

		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			componentSettingsFoldout = WbEditorGUI.Foldout(componentSettingsFoldout, label: "Component Settings");
			if (componentSettingsFoldout == true)
			{
				editorTarget.speedUpFactor = WbEditorGUI.FloatField("Speed Up Factor", editorTarget.speedUpFactor);

				editorTarget.heightChange = WbEditorGUI.FloatField("Height Change", editorTarget.heightChange);

				editorTarget.radius = WbEditorGUI.FloatField("Radius", editorTarget.radius);

				editorTarget.maxDistance = WbEditorGUI.FloatField("Max Distance", editorTarget.maxDistance);

				EditorGUILayout.Space();

				// This label is only a heading and edits nothing. The wall radius and wall
				// distance below are separate values stored next to the general radius and
				// maxDistance.
				WbEditorGUI.BoldPrefixLabelField("Wall Pouring Settings");
				editorTarget.radiusWall = WbEditorGUI.FloatField("Radius Wall", editorTarget.radiusWall);

				editorTarget.maxDistanceWall = WbEditorGUI.FloatField("Max Distance Wall", editorTarget.maxDistanceWall);
			}
		}

		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
			inputSettingsFoldout = WbEditorGUI.Foldout(inputSettingsFoldout, label: "Input Settings");
			if (inputSettingsFoldout == true)
			{
				editorTarget.buttonName = WbEditorGUI.TextField("Button Name", editorTarget.buttonName);

				editorTarget.buttonDefaultKey = WbEditorGUI.TextField("Button Default Key", editorTarget.buttonDefaultKey);

				editorTarget.buttonDefaultAltKey = WbEditorGUI.TextField("Button Default Alt Key", editorTarget.buttonDefaultAltKey);

				// The alt-key-is-axis flag is stored next to the three text bindings and is edited
				// here as an on/off switch.
				editorTarget.buttonAltKeyIsAxis = WbEditorGUI.OnOffSwitch("Button Alt Key Is Axis", editorTarget.buttonAltKeyIsAxis, false);
			}
		}

		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			audioSettingsFoldout = WbEditorGUI.Foldout(audioSettingsFoldout, label: "Audio Settings");
			if (audioSettingsFoldout == true)
			{
				// Flow and engine loops are two independent audio source references, so each one
				// is assigned on its own.
				editorTarget.audioLoopFlow = WbEditorGUI.ObjectField<WbVehicleAudioSource>("Audio Loop Flow", editorTarget.audioLoopFlow, true);

				editorTarget.audioLoopEngine = WbEditorGUI.ObjectField<WbVehicleAudioSource>("Audio Loop Engine", editorTarget.audioLoopEngine, true);
			}
		}

	}
}
