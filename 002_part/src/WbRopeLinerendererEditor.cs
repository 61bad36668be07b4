/*
 * Provides the Inspector and Scene view tools for WbRopeLinerenderer. The Inspector edits the
 * LineRenderer reference and the serialized ropePoints list. OnSceneGUI draws red segments between
 * consecutive points, a yellow sphere on each point and a position handle that moves each point's
 * transform.
 */
using UnityEngine;
using System.Collections;
using UnityEditor;

[CustomEditor(typeof(WbRopeLinerenderer), true)]
public class WbRopeLinerendererEditor : WbVehicleComponentBaseEditor
{
    public WbRopeLinerenderer editorTarget;

    public static bool showDefaultInspector = false;

	public  void Awake()
	{
        // OnSceneGUI reads editorTarget directly, so it has to be set when the editor is created.
        if(editorTarget == null) editorTarget = (WbRopeLinerenderer)target;
	}

    public override void OnInspectorGUI()
    {
        BaseEditorSettings(editorTarget, false);

        WbEditorGUI.BeginFrameBox("Rope Renderer");
        editorTarget.lineRenderer = EditorGUILayout.ObjectField("Linerenderer", editorTarget.lineRenderer, typeof(LineRenderer), true) as LineRenderer;
        WbEditorGUI.ArrayList(serializedObject, "ropePoints", true);
        WbEditorGUI.EndFrameBox();
    }

    public void OnSceneGUI()
    {
        // Nothing is drawn when the array is null or empty.
        if(editorTarget.ropePoints == null || editorTarget.ropePoints.Length < 1) return;
        Handles.color = Color.red;
        // Starts at 1 so each segment joins point i-1 to point i. A null entry skips both segments
        // touching it, which leaves a gap instead of bridging it.
        for (int i = 1; i < editorTarget.ropePoints.Length; i++)
        {
            if (editorTarget.ropePoints[i - 1] == null || editorTarget.ropePoints[i] == null) continue;
            Handles.DrawLine(editorTarget.ropePoints[i - 1].position, editorTarget.ropePoints[i].position);
        }

        for (int i = 0; i < editorTarget.ropePoints.Length; i++)
        {
            if (editorTarget.ropePoints[i] == null) continue;
            Handles.color = Color.yellow;
            Handles.SphereCap(i, editorTarget.ropePoints[i].position, Quaternion.identity, 0.05f);
            Handles.color = Color.white;
            // The handle's result is written back to the transform on every pass, so dragging
            // moves the rope point itself. The rotation argument only orients the handle.
            editorTarget.ropePoints[i].position = Handles.PositionHandle(editorTarget.ropePoints[i].position, editorTarget.ropePoints[i].rotation);
        }

    }

}
