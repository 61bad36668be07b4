/*
 * Draws the Inspector for WbSwingComponent, editing its target transform and two impact curves in
 * one box.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(WbSwingComponent), true)]
public class WbSwingComponentEditor : WbVehicleComponentBaseEditor
{
    public WbSwingComponent editorTarget;

    public static bool showDefaultInspector = false;

    public void OnEnable()
    {
        if (editorTarget == null)
        {
            editorTarget = (WbSwingComponent)target;
        }

        // Each missing curve is replaced with a linear ramp with keys at (0,0) and (1,1), so the
        // CurveFields below never receive null.
        if(editorTarget.heightImpact == null)
        {
            editorTarget.heightImpact = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        }
      
        if (editorTarget.rotationImpact == null)
        {
            editorTarget.rotationImpact = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        }
    }

    public override void OnInspectorGUI()
    {
        // Relies on OnEnable having set editorTarget, since this method does not repeat the cast.
        BaseEditorSettings(editorTarget, false);

        WbEditorGUI.BeginFrameBox("Swing Component");

        editorTarget.target = EditorGUILayout.ObjectField("Target", editorTarget.target, typeof(Transform), true) as Transform;
        editorTarget.heightImpact = EditorGUILayout.CurveField("Height Impact", editorTarget.heightImpact);
        editorTarget.rotationImpact = EditorGUILayout.CurveField("Rotation Impact", editorTarget.rotationImpact);

       
        WbEditorGUI.EndFrameBox();         
    }

    


}
