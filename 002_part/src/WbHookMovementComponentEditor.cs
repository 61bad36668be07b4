/*
 * Draws a custom inspector for WbHookMovementComponent. It shows a colour-coded status box for
 * IsEnabled and HitGround, then collapsible General Setting and Inputs sections. OnInspectorGUI
 * caches the target on first use, calls BaseEditorSettings for the shared header, and writes every
 * control's result straight back to the component. General links the hook, rope start, parent
 * rotation and base rotation component and sets the rope sliders. Inputs holds the descriptor, key
 * strings and icon for rope down and rope up.
 */
using UnityEngine;
using UnityEditor;


[CustomEditor(typeof(WbHookMovementComponent), true)]
public class WbHookMovementComponentEditor : WbVehicleComponentBaseEditor
{

    /// <summary>
    /// Inspected component, taken from target on the first OnInspectorGUI call.
    /// </summary>
    public WbHookMovementComponent editorTarget;

    GameObject goTarget;

    static bool showDefaultInspector = false;
    static bool foldoutGeneral = false;
    static bool foldoutInputs;
    /// <summary>
    /// Holds GUI.color across the status box so the tint can be undone afterwards.
    /// </summary>
    Color savedGuiColor;

    public override void OnInspectorGUI()
    {
        //Assign variables on first EditorGUI rendering
        if (editorTarget == null)
        {
            editorTarget = (WbHookMovementComponent)target;
        }

        if (goTarget == null)
        {
            goTarget = editorTarget.gameObject;
        }

        //Basic editor setup & Header
        BaseEditorSettings(editorTarget, false);

        // The colour is saved before tinting. Without the restore at the end of the box, every
        // later control would be drawn green or red.
        savedGuiColor = GUI.color;
        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            GUI.color = editorTarget.IsEnabled ? Color.green : Color.red;
            EditorGUILayout.LabelField("IsEnabled: " + editorTarget.IsEnabled);

            // The check is inverted compared with IsEnabled: the label is green while HitGround is
            // false and red once it is true.
            GUI.color = !editorTarget.HitGround ? Color.green : Color.red;
            EditorGUILayout.LabelField("HitGround: " + editorTarget.HitGround);
            GUI.color = savedGuiColor;
        }
        //--------------------------------------------------

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutGeneral = WbEditorGUI.Foldout(foldoutGeneral, "General Setting");
            if (foldoutGeneral)
            {
                //General fields
                editorTarget.hook = EditorGUILayout.ObjectField("Hook", editorTarget.hook, typeof(WbHookComponent), true) as WbHookComponent;
                editorTarget.ropeStartPoint = EditorGUILayout.ObjectField("Rope Start", editorTarget.ropeStartPoint, typeof(Transform), true) as Transform;
                editorTarget.parentRotation = EditorGUILayout.ObjectField("Parent Rotation", editorTarget.parentRotation, typeof(Transform), true) as Transform;
                editorTarget.baseComponent = EditorGUILayout.ObjectField("Base Component", editorTarget.baseComponent, typeof(WbRotationComponent), true) as WbRotationComponent;
                // The sliders span 1 to 200 for rope extension, 0.1 to 5 for extension speed and
                // 0.1 to 2 for raycast distance.
                editorTarget.maxRopeExtension = EditorGUILayout.Slider("Max Rope Extension", editorTarget.maxRopeExtension, 1f, 200f);
                editorTarget.extensionSpeed = EditorGUILayout.Slider("Extension Speed", editorTarget.extensionSpeed, 0.1f, 5f);
                editorTarget.raycastDistance = EditorGUILayout.Slider("Raycast Distance", editorTarget.raycastDistance, 0.1f, 2f);
            }
        }

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutInputs = WbEditorGUI.Foldout(foldoutInputs, "Inputs");
            if (foldoutInputs)
            {
                // Two frame boxes follow the same four-field pattern: descriptor, primary key,
                // secondary key and icon.
                WbEditorGUI.BeginFrameBox("Rope Down");
                editorTarget.buttonDownName = EditorGUILayout.TextField("Unique Descriptor", editorTarget.buttonDownName);
                editorTarget.buttonDownDefaultKey = EditorGUILayout.TextField("Primary Key", editorTarget.buttonDownDefaultKey);
                editorTarget.buttonDownDefaultAltKey = EditorGUILayout.TextField("Secondary Key", editorTarget.buttonDownDefaultAltKey);
                editorTarget.inputIconDown = (WbInputHelpIcon)EditorGUILayout.EnumPopup("Icon", editorTarget.inputIconDown);
                WbEditorGUI.EndFrameBox();
                WbEditorGUI.BeginFrameBox("Rope Up");
                editorTarget.buttonUpName = EditorGUILayout.TextField("Unique Descriptor", editorTarget.buttonUpName);
                editorTarget.buttonUpDefaultKey = EditorGUILayout.TextField("Primary Key", editorTarget.buttonUpDefaultKey);
                editorTarget.buttonUpDefaultAltKey = EditorGUILayout.TextField("Secondary Key", editorTarget.buttonUpDefaultAltKey);
                editorTarget.inputIconUp = (WbInputHelpIcon)EditorGUILayout.EnumPopup("Icon", editorTarget.inputIconUp);
                WbEditorGUI.EndFrameBox();
            }
        }
    }
}
