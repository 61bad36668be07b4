/*
 * Extends the movement component Inspector for WbRotationComponent. When several objects are
 * selected, it draws the default inspector above the base one. With the debug foldout open, and
 * either settings shown or the editor not playing, it draws a blue pie for the allowed angle range
 * (a full circle when limits are off). It also draws a red needle at the current angle plus a
 * label with its value, and repaints continuously in the same cases.
 */
using UnityEngine;

using UnityEditor;

[CustomEditor(typeof(WbRotationComponent))]
[CanEditMultipleObjects]
public class WbRotationComponentEditor : WbMovementComponentEditor
{
    float pieRadius = 20;

    public override  void Awake()
	{
        editorTarget = (WbRotationComponent)target;
    }
	

	public override void OnInspectorGUI()
	{
		if(Selection.objects.Length > 1)
		{
			WbEditorSplitter.Splitter(WbEditorGUIColors.darkGrey);

			DrawDefaultInspector();

		}

		base.OnInspectorGUI();

        if (debugFoldout)
        {
            if (showSettings || !Application.isPlaying)
            {
                EditorGUILayout.Space();
                Rect r = EditorGUILayout.BeginVertical();
                Handles.color = WbEditorGUIColors.blue;
                if (((WbRotationComponent)editorTarget).useLimits)
                {
                    // Angles are shifted by -90 degrees before cos/sin. For example, minLimit 0
                    // gives the start vector (cos -90°, sin -90°) = (0, -1), and the arc sweeps
                    // maxLimit - minLimit degrees from there.
                    Handles.DrawSolidArc(r.center, Vector3.forward, new Vector3(Mathf.Cos(Mathf.Deg2Rad * (editorTarget.minLimit - 90)), Mathf.Sin(Mathf.Deg2Rad * (editorTarget.minLimit - 90)), 0), editorTarget.maxLimit - editorTarget.minLimit, pieRadius);
                }
                else
                {
                    Handles.DrawSolidArc(r.center, Vector3.forward, Vector3.up, 360, pieRadius);
                }

                Handles.color = Color.red;
                Vector3 center = new Vector3(r.center.x, r.center.y, 0);

                Rect l = r;
                l.x = 0; l.y = center.y;
                l.width = Screen.width * .5f;
                EditorGUI.LabelField(l, "Current Angle: " + ((WbRotationComponent)editorTarget).angle);


                // The needle uses the same -90 degree shift as the arc, so it lines up with the
                // pie.
                float multX = Mathf.Cos(Mathf.Deg2Rad * (((WbRotationComponent)editorTarget).angle - 90));
                float multY = Mathf.Sin(Mathf.Deg2Rad * (((WbRotationComponent)editorTarget).angle - 90));

                Handles.DrawAAPolyLine(3, center, center + new Vector3(multX, multY, 0) * pieRadius);



                Handles.color = Color.white;

                // Reserves 50 pixels of height, which gives the rect r room for the pie of radius
                // pieRadius drawn at its center.
                GUILayout.Space(50);

                EditorGUILayout.EndHorizontal();
            }
        }

        // Repainting on every pass keeps the angle display current without waiting for user input.
        if (showSettings || !Application.isPlaying)
        {
            Repaint();
        }
    }


}
