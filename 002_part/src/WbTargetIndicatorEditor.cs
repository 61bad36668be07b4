/*
 * Draws the Inspector for WbTargetIndicator. It edits the ray direction and origin offset, a
 * target offset slider (0–0.5), a max distance slider (1–100), the indicator object and the hook
 * component. If the indicator field is changed to an object that PrefabUtility reports as a prefab
 * asset, the field is cleared and a dialog asks for an object under the vehicle's root instead.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(WbTargetIndicator), true)]
public class WbTargetIndicatorEditor : WbVehicleComponentBaseEditor
{
    public WbTargetIndicator editorTarget;

    public static bool showDefaultInspector = false;

    public override void OnInspectorGUI()
    {
        if (editorTarget == null)
        {
            editorTarget = (WbTargetIndicator) target;
        }
        BaseEditorSettings(editorTarget, false);

        WbEditorGUI.BeginFrameBox("Target Indicator");

     

        editorTarget.direction = EditorGUILayout.Vector3Field("Direction", editorTarget.direction);
        editorTarget.rayOriginOffset = EditorGUILayout.Vector3Field("Raycast Offset", editorTarget.rayOriginOffset);
        editorTarget.offsetFromTarget = EditorGUILayout.Slider("Offset from Target", editorTarget.offsetFromTarget,0, 0.5f);
        editorTarget.distanceToTest = EditorGUILayout.Slider("Max Distance", editorTarget.distanceToTest, 1, 100);


        EditorGUILayout.Space();

        // The prefab test runs only on the pass where this field is edited, so an indicator
        // assigned by other means is not rechecked here.
        EditorGUI.BeginChangeCheck();
        editorTarget.indicatorPrefab = EditorGUILayout.ObjectField("Indicator", editorTarget.indicatorPrefab, typeof(GameObject), true) as GameObject;
        if(EditorGUI.EndChangeCheck())
        {
            if(editorTarget.indicatorPrefab != null)
            {
                // PrefabType.Prefab identifies the asset itself. An instance placed in the scene
                // reports a different type and is accepted.
                if(PrefabUtility.GetPrefabType(editorTarget.indicatorPrefab) == PrefabType.Prefab)
                {
                    editorTarget.indicatorPrefab = null;
                    EditorUtility.DisplayDialog("No Prefabs", "Please don't use prefabs here!\nThis object has to be anywhere under the vehicles root gameobject in the hierarchy.", "Ok");
                }
            }
        }
        EditorGUILayout.HelpBox("Gameobject that is used as target indicator. This object has to be anywhere under the vehicles root gameobject in the hierarchy.", MessageType.Info);

        EditorGUILayout.Space();
        editorTarget.hookComponent = EditorGUILayout.ObjectField("Hook", editorTarget.hookComponent, typeof(WbHookComponent), true) as WbHookComponent;

        WbEditorGUI.EndFrameBox();
    }


}
