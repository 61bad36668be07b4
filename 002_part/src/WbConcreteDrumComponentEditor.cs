/*
 * Draws the inspector for a concrete drum component. After the shared base settings, it shows two
 * boxed foldout sections. Each GUI pass writes the drum's rotation values, its link to a flow
 * component and its input bindings straight back onto the target's fields. The target is cast only
 * once, in Awake, so OnInspectorGUI depends on Awake having run before the first draw.
 */
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof(WbConcreteDrumComponent))]
public class WbConcreteDrumComponentEditor : WbVehicleComponentBaseEditor
{
	//FOLDOUTS
	public WbConcreteDrumComponent editorTarget;
	
    /// <summary>
    /// These foldout states are static, so they are shared by every drum inspector. A section
    /// opened here stays open across selections until the editor domain reloads.
    /// </summary>
    private static bool foldoutGeneral = false;
    private static bool foldoutInput = false;
    public static bool foldoutDefault;

	public void Awake()
	{
		editorTarget = (WbConcreteDrumComponent)target;
	}

	public override void OnInspectorGUI()
	{
		BaseEditorSettings(editorTarget, overrideTooltipDisplay:false);

		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			foldoutGeneral = WbEditorGUI.Foldout(foldoutGeneral, label: "General");
			if (foldoutGeneral == true)
			{
				editorTarget.rotationAxis = (WbAxis)WbEditorGUI.EnumPopup("Rotation Axis", editorTarget.rotationAxis, null, string.Empty, null, "None");

				editorTarget.rotationSpeed = WbEditorGUI.FloatField("Rotation Speed", editorTarget.rotationSpeed);

				editorTarget.directionChangeSpeed = WbEditorGUI.FloatField("Direction Change Speed", editorTarget.directionChangeSpeed);

				// The slider keeps rotationThreshold between 0 and 1, and any value typed outside
				// that range is clamped.
				editorTarget.rotationThreshold = WbEditorGUI.Slider("Rotation Threshold", editorTarget.rotationThreshold, 0f, 1f);

                // Because scene objects are allowed, the drum can point to a flow component on
                // another object in the open scene.
                editorTarget.concreteFlowComponent = (WbConcreteFlowComponent)WbEditorGUI.ObjectField("Concrete Flow Component", editorTarget.concreteFlowComponent, typeof(WbConcreteFlowComponent), allowSceneObjects: true);
            }
        }

		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			foldoutInput = WbEditorGUI.Foldout(foldoutInput, label: "Input");
			if (foldoutInput == true)
			{
				editorTarget.buttonName = WbEditorGUI.TextField("Unique Descriptor", editorTarget.buttonName);

				editorTarget.buttonDefaultKey = WbEditorGUI.TextField("Primary Key", editorTarget.buttonDefaultKey);
				editorTarget.buttonDefaultAltKey = WbEditorGUI.TextField("Secondary Key", editorTarget.buttonDefaultAltKey);

				// Unlike the other fields, the icon is drawn with Unity's own
				// EditorGUILayout.EnumPopup rather than the WbEditorGUI wrapper.
				editorTarget.inputIcon = (WbInputHelpIcon)EditorGUILayout.EnumPopup("Icon", editorTarget.inputIcon);
			}
		}
	}
}
