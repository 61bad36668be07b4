/*
 * Custom Unity inspector for WbVehicleWheel and its subclasses. After the shared base settings it
 * shows one General foldout with two skidmark sliders and writes their values straight back to the
 * component, caching the target lazily on the first pass.
 */
using UnityEngine;
using UnityEditor;

/// <summary>
/// Inspector extension for the <see><cref>WbVehicleWheel</cref></see> script.
/// </summary>
[UnityEditor.CustomEditor(typeof(WbVehicleWheel), true)]
public class WbVehicleWheelEditor : WbVehicleComponentBaseEditor
{
    public WbVehicleWheel editorTarget;
    private GameObject goTarget;
    /// <summary>
    /// Static, so every wheel inspector shares the open state.
    /// </summary>
    private static bool foldoutGeneral = false;

    public static bool showDefaultInspector = false;

    /// <summary>
    /// customInspector
    /// </summary>
    public override void OnInspectorGUI()
    {
        if (editorTarget == null)
            editorTarget = (WbVehicleWheel)target;

        if (goTarget == null)
            goTarget = editorTarget.gameObject;

        Space();

        BaseEditorSettings(editorTarget);

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutGeneral = WbEditorGUI.Foldout(foldoutGeneral, "General");
            if (foldoutGeneral)
            {
                // Both skidmark values are edited through sliders with a 0 to 5 range.
                editorTarget.skidmarksWidth = WbEditorGUI.Slider("Skidmark Width", editorTarget.skidmarksWidth, 0, 5);
                editorTarget.skidmarksOffset = WbEditorGUI.Slider("Skidmark Offset", editorTarget.skidmarksOffset, 0, 5);
            }
        }
    }

    //spacing methods
    void Space() { EditorGUILayout.Space(); }
}
