/*
 * Draws the Inspector for WbRotateWithComponent. When it is enabled outside Play mode, it loads an
 * explanatory picture from the asset database and calls the component's CheckSetup and
 * SetInitialDirection. Inside a foldout it edits points A, B and D, an offset and the flip and
 * axis-lock switches. Any change to them calls SetInitialDirection again. Scene view drawing is
 * handed to the component's DrawGizmos.
 */
using UnityEngine;

using UnityEditor;

[CustomEditor(typeof(WbRotateWithComponent))]
public class WbRotateWithComponentEditor : WbVehicleComponentBaseEditor
{
    /// <summary>
    /// The foldout states are per editor instance, so they start closed each time a new Inspector
    /// is created.
    /// </summary>
    private bool componentSettings;
    private bool advancedSettings;

    private Texture infoTexture;

    WbRotateWithComponent editorTarget;

    public void Awake()
	{
		editorTarget = (WbRotateWithComponent)target;
    }


    /// <summary>
    /// Uses editorTarget as set in Awake.
    /// </summary>
    public void OnEnable()
    {
        // In Play mode neither the picture is loaded nor the setup recomputed.
        if (!Application.isPlaying)
        {
            // If no asset exists at this path, infoTexture stays null and the help box and picture
            // further down are skipped.
            infoTexture = (Texture)AssetDatabase.LoadAssetAtPath("Assets/Editor/WbEditorTools/Resources/RotateWithComponent/RotateWith.jpg", typeof(Texture));
            editorTarget.CheckSetup();
            editorTarget.SetInitialDirection();
        }
    }


    public override void OnInspectorGUI()
    {
        Event e = Event.current;

        BaseEditorSettings(editorTarget, false);
        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            componentSettings = EditorGUILayout.Foldout(componentSettings, "Component Settings");
            if (componentSettings)
            {


                // One change check covers every field, so any edit, including the offset or a lock
                // switch, triggers a single SetInitialDirection call.
                EditorGUI.BeginChangeCheck();
                editorTarget.A = WbEditorGUI.ObjectField<Transform>("Point A", editorTarget.A);
                editorTarget.B = WbEditorGUI.ObjectField<Transform>("Point B", editorTarget.B);
                editorTarget.D = WbEditorGUI.ObjectField<Transform>("Point D", editorTarget.D);
                editorTarget.offset = WbEditorGUI.FloatField("Offset", editorTarget.offset);
                EditorGUILayout.BeginHorizontal(GUILayout.Height(25));
                editorTarget.flipCBRotation = WbEditorGUI.OnOffSwitch("Flip CB Rotation", editorTarget.flipCBRotation);
                WbEditorGUI.HelpIcon(e, "Use this if the rotated trasnform is fliped.");
                EditorGUILayout.EndHorizontal();
                editorTarget.lockYAxis = WbEditorGUI.OnOffSwitch("Lock Y Axis", editorTarget.lockYAxis);
                editorTarget.lockZAxis = WbEditorGUI.OnOffSwitch("Lock Z Axis", editorTarget.lockZAxis);
                if (EditorGUI.EndChangeCheck())
                {
                    editorTarget.SetInitialDirection();
                }


                if (infoTexture != null)
                {
                    EditorGUILayout.HelpBox("Make new GameObject and parent them under the moving objects (e.g. shovel) so they stay in there position when the objects rotate.", MessageType.Info);
                    // The picture is drawn into the vertical block's rect. The GUILayout.Space of
                    // the texture's pixel height is what reserves the layout room, because
                    // DrawPreviewTexture takes none itself.
                    Rect r = EditorGUILayout.BeginVertical();
                    EditorGUI.DrawPreviewTexture(r, infoTexture, null, ScaleMode.ScaleToFit);
                    GUILayout.Space(infoTexture.height);
                    EditorGUILayout.EndVertical();
                }
              
            }
        }


    }

    /// <summary>
    /// The component draws its own Scene view gizmos.
    /// </summary>
    public void OnSceneGUI()
    {
        editorTarget.DrawGizmos();
    }
}
