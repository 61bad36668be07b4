/*
 * Custom inspector for WbPlattMakerComponent. It draws the base settings, then a Plattmaker
 * foldout for the collider, roller mesh, vibration audio, point size and check count, with a
 * button that runs findAllPoints. An Input foldout follows for the button descriptor, keys and
 * icon. While showPoints is set, the scene view marks each of outsidePoints with a red sphere.
 */
using UnityEditor;
using UnityEngine;

[CustomEditor(typeof(WbPlattMakerComponent))]
public class WbPlattMakerComponentEditor : WbVehicleComponentBaseEditor
{
    private WbPlattMakerComponent editorTarget;
    /// <summary>
    /// Gates the point drawing in OnSceneGUI; starts false.
    /// </summary>
    private bool showPoints = false;
    /// <summary>
    /// Instance fields, so these foldouts start closed for each new inspector, unlike the static
    /// foldouts of the other editors.
    /// </summary>
    private bool foldoutPlatt;
    private bool foldoutInput;

    public void Awake()
    {
        editorTarget = (WbPlattMakerComponent)target;
    }

    public override void OnInspectorGUI()
    {
        BaseEditorSettings(editorTarget, true);
        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutPlatt = WbEditorGUI.Foldout(foldoutPlatt, "Plattmaker Settings");
            if (foldoutPlatt)
            {
                editorTarget.outsideCollider = WbEditorGUI.ObjectField<Collider>("Outside Collider", editorTarget.outsideCollider);
              
                editorTarget.rollerMeshFilter = WbEditorGUI.ObjectField<MeshFilter>("Roller Mesh Filter", editorTarget.rollerMeshFilter);
                editorTarget.rollerMeshRenderer = WbEditorGUI.ObjectField<MeshRenderer>("Roller Mesh Renderer", editorTarget.rollerMeshRenderer);
                editorTarget.audioVibration = WbEditorGUI.ObjectField<WbVehicleAudioSource>("Audio Vibration", editorTarget.audioVibration);

                editorTarget.pointSize = WbEditorGUI.FloatField("Point Size", editorTarget.pointSize);
                editorTarget.checkCount = WbEditorGUI.IntField("Check Count", editorTarget.checkCount);

                // Green tints only the button; the colour is set back to white so later controls
                // are drawn untinted.
                GUI.color = Color.green;
                if (GUILayout.Button("Do Precalculation"))
                {
                    editorTarget.findAllPoints();
                }
                GUI.color = Color.white;
            }
            
        }

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutInput = WbEditorGUI.Foldout(foldoutInput, "Input Settings");
            if (foldoutInput)
            {
                // Keys are free text, stored as typed.
                editorTarget.buttonName = EditorGUILayout.TextField("Unique Descriptor", editorTarget.buttonName);
                editorTarget.buttonDefaultKey = EditorGUILayout.TextField("Primary Key", editorTarget.buttonDefaultKey);
                editorTarget.buttonDefaultAltKey = EditorGUILayout.TextField("Secondary Key", editorTarget.buttonDefaultAltKey);
                editorTarget.inputIcon = (WbInputHelpIcon)EditorGUILayout.EnumPopup("Icon", editorTarget.inputIcon);
            }
        }
         
    }


    public void OnSceneGUI()
    {
        if (showPoints)
        {
            //DrawPoints 
            foreach (Vector3 point in editorTarget.outsidePoints)
            {
                // Points are stored in the object's local space, so TransformPoint moves them with
                // its position, rotation and scale; each sphere's radius is pointSize.
                WbDebugDraw.Sphere(editorTarget.transform.TransformPoint(point), editorTarget.pointSize, Color.red);
            }
        }
    }
}
