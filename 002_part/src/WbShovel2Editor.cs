/*
 * Custom Unity inspector and scene view tools for WbShovel2 components. The inspector edits shovel
 * meshes, colliders, fill plane states, unloader and opening angle settings, and runs the point
 * precalculation. It also lists child vehicle components whose priority is not above the shovel's,
 * with a button to raise them. The scene view draws the new angle system as two draggable
 * direction handles with a shaded arc, colours the shovel's right direction by whether it lies
 * between them, and marks the inside point nearest to a scene object named Tester. getPriorities
 * fills the component list that both the listing and the fix button read.
 */
using UnityEngine;
using UnityEditor;
using System.Collections.Generic;
using WbZBrush;
using static WbMath;
using System;
using Object = UnityEngine.Object;

/// <summary>
/// Inspector extension for the <see><cref>WbShovel2</cref></see> script.
/// </summary>
[UnityEditor.CustomEditor(typeof(WbShovel2))]
public class WbShovel2Editor : WbVehicleComponentBaseEditor
{
    private WbShovel2 editorTarget;

    private bool useOutsideList = true;

    private bool showPoints;

    private bool foldoutShovel;
    private bool foldoutAudio;

    /// <summary>
    /// Snapshot of child components taken by getPriorities; it stays empty until Refresh is
    /// pressed, so no conflicts are listed or fixed before that.
    /// </summary>
    private List<WbVehicleComponent> vehicleComponents = new List<WbVehicleComponent>();

    /// <summary>
    /// Copy of the shovel's priority from the last refresh; the comparisons below use this copy,
    /// not the live value.
    /// </summary>
    private int componentPrio;
    public GameObject tester;

    public void Awake()
    {
        editorTarget = (WbShovel2)target;
        // Looked up by name once; if no object is named Tester, the nearest-point marker in
        // OnSceneGUI is skipped.
        tester = GameObject.Find("Tester");
    }

    private void getPriorities()
    {
        // Cleared first so repeated refreshes do not add duplicates.
        this.vehicleComponents.Clear();

        componentPrio = editorTarget.componentPriority;
        // This local array shadows the field. GetComponentsInChildren also returns components on
        // this object itself, including the shovel, which the later loops exclude by reference.
        WbVehicleComponent[] vehicleComponents = editorTarget.GetComponentsInChildren<WbVehicleComponent>();

        foreach (var component in vehicleComponents)
        {
            this.vehicleComponents.Add(component);
        }
    }

    public override void OnInspectorGUI()
    {
        BaseEditorSettings(editorTarget, true);

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutShovel = WbEditorGUI.Foldout(foldoutShovel, "Shovel Settings");
            if (foldoutShovel)
            {
                editorTarget.isFrontloader = WbEditorGUI.OnOffSwitch("Is Frontloader", editorTarget.isFrontloader, false);
                editorTarget.shovelMeshFilter = WbEditorGUI.ObjectField<MeshFilter>("Shovel Mesh Filter", editorTarget.shovelMeshFilter, true);
                editorTarget.shovelMeshRenderer = WbEditorGUI.ObjectField<MeshRenderer>("Shovel Mesh Renderer", editorTarget.shovelMeshRenderer, true);
                editorTarget.outsideCollider = WbEditorGUI.ObjectField<Collider>("Outside Collider", editorTarget.outsideCollider, true);
                editorTarget.insideCollider = WbEditorGUI.ObjectField<Collider>("Inside Collider", editorTarget.insideCollider, true);
                editorTarget.pointSize = WbEditorGUI.FloatField("Point Size", editorTarget.pointSize);
                editorTarget.checkCount = WbEditorGUI.IntField("Check Count", editorTarget.checkCount);

                EditorGUILayout.Space();

                editorTarget.fillPlane = WbEditorGUI.TransformField("Fill Plane", editorTarget.fillPlane, true);
                editorTarget.startFillStatePosition = EditorGUILayout.Vector3Field("Start Fill State Position", editorTarget.startFillStatePosition);
                editorTarget.endFillStatePosition = EditorGUILayout.Vector3Field("End Fill State Position", editorTarget.endFillStatePosition);
                editorTarget.startFillStateScale = EditorGUILayout.Vector3Field("Start Fill State Scale", editorTarget.startFillStateScale);
                editorTarget.endFillStateScale = EditorGUILayout.Vector3Field("End Fill State Scale", editorTarget.endFillStateScale);

                EditorGUILayout.Space();

                editorTarget.unloader = WbEditorGUI.ObjectField<WbEarthUnload>("Unloader", editorTarget.unloader, true);
                editorTarget.unloadHeight = WbEditorGUI.FloatField("Unload Height", editorTarget.unloadHeight);

                EditorGUILayout.Space();

                // Toggling the switch below hides these scalar fields only from the next GUI pass,
                // but shows the vector fields in the same pass, because the check after it reads
                // the new value.
                if(!editorTarget.newAngleSystem)
                {
                    editorTarget.startOpendAngle = WbEditorGUI.FloatField("Start Opend Angle", editorTarget.startOpendAngle);
                    editorTarget.endOpendAngle = WbEditorGUI.FloatField("End Opend Angle", editorTarget.endOpendAngle);
                }

                editorTarget.newAngleSystem = WbEditorGUI.OnOffSwitch("New Angle System", editorTarget.newAngleSystem, false);

                if (editorTarget.newAngleSystem)
                {
                    editorTarget.degreeFix = WbEditorGUI.OnOffSwitch("Degree Fix", editorTarget.degreeFix, false);

                    editorTarget.startOpendAngleVector = EditorGUILayout.Vector3Field("Start Opend Angle Vector", editorTarget.startOpendAngleVector);
                    editorTarget.endOpendAngleVector = EditorGUILayout.Vector3Field("End Opend Angle Vector", editorTarget.endOpendAngleVector);
                }

                editorTarget.useForwardForAngle = WbEditorGUI.OnOffSwitch("Use forward angle", editorTarget.useForwardForAngle, false);

                EditorGUILayout.Space();

                // Movement components and audio lists go through serializedObject, so each is
                // applied right after it is drawn.
                SerializedProperty movementComponentsProp = serializedObject.FindProperty("movementComponents");
                EditorGUILayout.PropertyField(movementComponentsProp, new GUIContent("Movement Components"), true);
                serializedObject.ApplyModifiedProperties();

                EditorGUILayout.Space(); 

                editorTarget.earthTriggerCorrection = EditorGUILayout.Vector3Field("Earth Trigger Correction", editorTarget.earthTriggerCorrection);
                editorTarget.earthTriggerSize = EditorGUILayout.Vector3Field("Earth Trigger Size", editorTarget.earthTriggerSize);
                editorTarget.earthTriggerMirror = EditorGUILayout.Vector3Field("Earth Trigger Mirror", editorTarget.earthTriggerMirror);

                EditorGUILayout.Space();

                GUI.color = Color.green;

                // Calls the point search before the tree build, in that order; the scene view's
                // nearest-point marker needs insidePointsKd to be non-null.
                if (GUILayout.Button("Do Precalculation"))
                {
                    editorTarget.findAllPoints();
                    editorTarget.createKdTree();
                }

                GUI.color = Color.white;
                // Conflict labels are drawn in orange, and the colour is set back to white after
                // the loop.
                GUI.color = WbEditorGUIColors.orange;

                foreach (WbVehicleComponent component in vehicleComponents)
                {
                    // A component conflicts when its priority is equal to or below the cached
                    // shovel priority, and the shovel itself is excluded by reference. With
                    // componentPrio 3, components at 1, 2 or 3 are listed and one at 4 is not.
                    if (component.componentPriority <= componentPrio && component != editorTarget)
                    {
                        EditorGUILayout.LabelField(component.name + " (" + component.GetType().ToString() + ") with Priority " + component.componentPriority.ToString() + " found!");
                    }
                }
                GUI.color = Color.white;

                using (new WbEditorGUIHorizontalBlock(GUI.skin.box))
                {
                    if (GUILayout.Button("Fix Priorities", GUILayout.Height(20)))
                    {
                        foreach (WbVehicleComponent component in vehicleComponents)
                        {
                            if (component.componentPriority <= componentPrio && component != editorTarget)
                            {
                                // Every conflicting component gets the same value, componentPrio +
                                // 1; with componentPrio 3 they all become 4 and so no longer match
                                // the condition above, even without a refresh.
                                component.componentPriority = componentPrio + 1;
                                Debug.Log("Component Priority of " + component.name + " (" + component.GetType().ToString() + ") set to " + (componentPrio + 1).ToString());
                            }
                        }
                    }

                    if (GUILayout.Button("Refresh", GUILayout.Height(20)))
                    {
                        getPriorities();
                    }
                }
            }
        }

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutAudio = WbEditorGUI.Foldout(foldoutAudio, "Audio Settings");
            if (foldoutAudio)
            {
                SerializedProperty audioFillShovelSoundsProp = serializedObject.FindProperty("audioFillShovelSounds");
                EditorGUILayout.PropertyField(audioFillShovelSoundsProp, new GUIContent("Audio Fill Shovel Sounds"), true);

                SerializedProperty audioLoopsEmptyShovelProp = serializedObject.FindProperty("audioLoopsEmptyShovel");
                EditorGUILayout.PropertyField(audioLoopsEmptyShovelProp, new GUIContent("Audio Loops Empty Shovel"), true);

                // One apply covers both audio list properties drawn above.
                serializedObject.ApplyModifiedProperties();
            }
        }

        // Requesting a repaint on every pass keeps the inspector redrawing continuously.
        Repaint();
    }

    public void OnSceneGUI()
    {
        Vector3 vectorWorldCenter = editorTarget.transform.position;
        // Only the shovel's yaw is applied, so the stored angle vectors turn with the heading but
        // ignore pitch and roll.
        Quaternion rotOffset = Quaternion.Euler(new Vector3(0.0f, editorTarget.transform.rotation.eulerAngles.y, 0.0f));
        Vector3 startOpendAngleVector = rotOffset * editorTarget.startOpendAngleVector;
        Vector3 endOpendAngleVector = rotOffset * editorTarget.endOpendAngleVector;
        // The rotated vectors and their normal are computed before the drag handles run, so they
        // hold the values from before any drag in this pass.
        Vector3 normalVector = Vector3.Cross(startOpendAngleVector, endOpendAngleVector);

        if (editorTarget.newAngleSystem)
        {
            // The handles sit at the pivot plus the stored, unrotated vectors, while the arc below
            // starts from the rotated start vector.
            editorTarget.startOpendAngleVector = doDragHandle(vectorWorldCenter, editorTarget.startOpendAngleVector, Color.yellow, "Start Opend Angle");
            editorTarget.endOpendAngleVector = doDragHandle(vectorWorldCenter, editorTarget.endOpendAngleVector, Color.black, "End Opend Angle");

            // Both vectors would be turned by the same yaw, so the angle between the unrotated
            // pair equals the angle between the rotated pair.
            float angle = Vector3.Angle(editorTarget.startOpendAngleVector, editorTarget.endOpendAngleVector);

            Color handleColor = Color.green;
            handleColor.a = 0.1f;
            Handles.color = handleColor;
            // The arc starts at the rotated start vector, in the plane of the rotated pair.
            Handles.DrawSolidArc(vectorWorldCenter, -normalVector, startOpendAngleVector, -angle, 1.0f);
            Handles.color = Color.white;

            // Negative local up is used as the shovel's right direction; it is projected onto the
            // plane of the two angle vectors before the angles are compared.
            Vector3 shovelRight = -editorTarget.transform.up;
            Vector3 shovelRightProject = WbMath.Vector3Math.ProjectOnPlane(shovelRight, normalVector);

            float angleComplete = Vector3.Angle(startOpendAngleVector, endOpendAngleVector);
            float angleShovelRightStart = Vector3.Angle(shovelRightProject, startOpendAngleVector);
            float angleShovelRightEnd = Vector3.Angle(shovelRightProject, endOpendAngleVector);
            float angleSum = angleShovelRightStart + angleShovelRightEnd;

            // The projected direction lies between the two vectors exactly when its angles to each
            // of them sum to the angle between them. With start and end 90° apart, a direction 30°
            // from start and 60° from end sums to 90 and draws green; one 30° outside the start
            // gives 30 + 120 = 150 and draws red. Mathf.Approximately absorbs float error in the
            // equal case.
            if (angleSum <= angleComplete || Mathf.Approximately(angleSum, angleComplete))
            {
                Debug.DrawLine(vectorWorldCenter, vectorWorldCenter + shovelRight, Color.green);
            }
            else
            {
                Debug.DrawLine(vectorWorldCenter, vectorWorldCenter + shovelRight, Color.red);
            }
        }

        if (tester != null && editorTarget.insidePointsKd != null)
        {
            // The tester position is converted into the shovel's local space, the space
            // insidePoints are stored in, and the index found is mapped back to world space for
            // drawing.
            int nearest = editorTarget.insidePointsKd.findNearest(editorTarget.transform.InverseTransformPoint(tester.transform.position));

            // -1 is no result (an empty tree).
            if (nearest >= 0)
            {
                WbDebugDraw.Sphere(editorTarget.transform.TransformPoint(editorTarget.insidePoints[nearest]), 0.1f, Color.red);
            }
        }

        if (showPoints)
        {

            // Draws either the outside or the inside point list converted to world space, red for
            // outside and yellow for inside, with pointSize passed as the sphere size.
            foreach (Vector3 point in useOutsideList ? editorTarget.outsidePoints : editorTarget.insidePoints)
            {
                WbDebugDraw.Sphere(editorTarget.transform.TransformPoint(point), editorTarget.pointSize, useOutsideList ? Color.red : Color.yellow);
            }
        }
    }

    /// <summary>
    /// Draws a line from the pivot to the tip of angleVector, with a sphere drag handle at the tip
    /// and an optional label just above it. Returns a new direction only when the handle reports a
    /// left-mouse drag and otherwise returns the input vector, so callers can assign the result on
    /// every pass.
    /// </summary>
    public Vector3 doDragHandle(Vector3 transformPosition, Vector3 angleVector, Color color, string labelText = "")
    {
        Handles.color = color;
        Handles.DrawLine(transformPosition, transformPosition + angleVector);
        WbEditorDragHandleResult result;
        Vector3 newAngleVector = WbEditorDragHandle.DragHandle(transformPosition + angleVector, 0.03f, Handles.SphereCap, Color.red, out result);

        if(labelText.Length > 0)
        {
            GUI.color = color;
            Handles.Label(transformPosition + angleVector + new Vector3(0.0f, 0.1f, 0.0f), labelText);
            GUI.color = Color.white;
        }

        switch (result)
        {
            case WbEditorDragHandleResult.LMBDrag:
                // The dragged point is made relative to the pivot, passed through xCleared and
                // normalized, so the stored vector is a direction rather than the drag distance.
                return (newAngleVector - transformPosition).xCleared().normalized;
        }

        Handles.color = Color.white;
        return angleVector;
    }
}
