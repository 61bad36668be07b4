/*
 * Inspector for vehicle couplings that draws the shared base settings, then one box with Audio,
 * Input and Coupling sections, writing edited values straight back to the component.
 */
using UnityEngine;
using UnityEditor;

/// <summary>
/// Editor for WbVehicleCoupling.cs
/// </summary>
[CustomEditor(typeof(WbVehicleCoupling), true)]
public class WbVehicleCouplingEditor : WbVehicleComponentBaseEditor
{
    public static bool showDefaultInspector = false;

    public WbVehicleCoupling editorTarget;
    private GameObject goTarget;

    /// <summary>
    /// Runs when the inspector is enabled, before any drawing. It fetches the target itself because
    /// the lazy fetch in OnInspectorGUI has not run yet.
    /// </summary>
    public void OnEnable()
    {
        if (editorTarget == null)
        {
            editorTarget = (WbVehicleCoupling)target;
        }

        // An _invalid input icon is replaced by action_executeAction, so opening the inspector
        // gives a coupling a usable icon by default; any other value is kept.
        if (editorTarget.inputIcon == WbInputHelpIcon._invalid) { editorTarget.inputIcon = WbInputHelpIcon.action_executeAction; }
    }

    public override void OnInspectorGUI()
    {
        if (editorTarget == null) { editorTarget = (WbVehicleCoupling)target; }

        if (goTarget == null) { goTarget = editorTarget.gameObject; }

        EditorGUILayout.Space();

        BaseEditorSettings(editorTarget);

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            WbEditorGUI.BoldPrefixLabelField("Audio");
            // Both sound slots accept only WbVehicleAudioClip components, including ones from the
            // scene.
            editorTarget.audioCouple = EditorGUILayout.ObjectField("Couple Sound", editorTarget.audioCouple, typeof(WbVehicleAudioClip), true) as WbVehicleAudioClip;
            editorTarget.audioDecouple = EditorGUILayout.ObjectField("Decouple Sound", editorTarget.audioDecouple, typeof(WbVehicleAudioClip), true) as WbVehicleAudioClip;
            EditorGUILayout.Space();
            WbEditorGUI.BoldPrefixLabelField("Input");
            // Nothing here checks that the name is unique or that the key strings name real keys;
            // they are stored as typed.
            editorTarget.buttonName = EditorGUILayout.TextField("Unique Name", editorTarget.buttonName);
            editorTarget.buttonDefaultKey = EditorGUILayout.TextField("Default Key", editorTarget.buttonDefaultKey);
            editorTarget.buttonDefaultAltKey = EditorGUILayout.TextField("Alternative Key", editorTarget.buttonDefaultAltKey);
            editorTarget.buttonAltKeyIsAxis = EditorGUILayout.ToggleLeft("Alt Is Axis", editorTarget.buttonAltKeyIsAxis, GUILayout.ExpandWidth(false));
            editorTarget.inputIcon = WbEditorGUI.EnumPopup<WbInputHelpIcon>("Input Icon", editorTarget.inputIcon);
            EditorGUILayout.Space();
            WbEditorGUI.BoldPrefixLabelField("Coupling");
            editorTarget.couplingType = (WbVehicleCouplingType)EditorGUILayout.EnumPopup("Type", editorTarget.couplingType);
            editorTarget.couplingPosition = EditorGUILayout.Vector3Field("Coupling Position", editorTarget.couplingPosition);
        }
    }
}
