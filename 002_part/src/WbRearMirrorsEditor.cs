/*
 * Draws the Inspector for WbRearMirrors. After the shared base settings it edits the function
 * group, the single-mirror switch and the inactive material, then shows one framed box of fields
 * per mirror: camera target, visibility component, active material and render texture. A button
 * walks up the transform parents to the nearest WbVehicle and caches its vehicleInterior in the
 * vehicleInterior field. It then points that interior's rearMirrorGroup at this component. Once an
 * interior is cached, that reference is also shown as an editable field.
 */
using UnityEngine;
using System;
using UnityEditor;

[CustomEditor(typeof(WbRearMirrors), true)]
public class WbRearMirrorsEditor : WbVehicleComponentBaseEditor
{
    private WbRearMirrors editorTarget;

    public WbVehicleInterior vehicleInterior;

    public static bool showDefaultInspector = false;

    public virtual  void Awake()
    {
        // The cast is cached so the GUI code below can write straight into the component's fields.
        editorTarget = (WbRearMirrors)target;
    }

    public override void OnInspectorGUI()
    {

        // Awake may not have filled the cache by the time the Inspector first draws, so the cast
        // is repeated here before any field is read.
        if (editorTarget == null)
        {
            editorTarget = (WbRearMirrors)target;
        }

        EditorGUILayout.Space();

        BaseEditorSettings(editorTarget, false);

        //Editor
        EditorGUILayout.Space();
        WbEditorSplitter.Splitter(WbEditorGUIColors.orange, 1);
        editorTarget.functionGroup = (WbVehicleFunctionGroup)EditorGUILayout.EnumPopup("Function Group", editorTarget.functionGroup);
        editorTarget.isSingleMirror = WbEditorGUI.OnOffSwitch("Single Mirror", editorTarget.isSingleMirror);
        editorTarget.inactiveTexture = EditorGUILayout.ObjectField("Inactive Material", editorTarget.inactiveTexture, typeof(Material), true) as Material;
        //vehicle interior reference
        if (WbEditorGUI.ButtonUnexpanded("Register in WbVehicleInterior"))
        {
            // The search only runs while nothing is cached, so later clicks reuse the first
            // interior found, even after the hierarchy changes.
            if (vehicleInterior == null)
            {
                Transform candidate = editorTarget.transform;
                // Walks upward from the mirror's own transform. Setting candidate to null on a
                // match stops the loop at the closest WbVehicle, and reaching the root without a
                // match leaves vehicleInterior null.
                while (candidate != null)
                {
                    if (candidate.GetComponent<WbVehicle>())
                    {
                        vehicleInterior = candidate.GetComponent<WbVehicle>().vehicleInterior;
                        candidate = null;
                    }
                    else candidate = candidate.parent;
                }
            }

            // This branch is also taken when a WbVehicle was found but its vehicleInterior is
            // unassigned.
            if (vehicleInterior == null)
            {
                Debug.Log("No WbVehicleInterior Component found!!");
            }
            else vehicleInterior.rearMirrorGroup = editorTarget;
        }
        // Lets the interior's mirror reference be reassigned or cleared by hand without pressing
        // the button again.
        if (vehicleInterior != null)
            vehicleInterior.rearMirrorGroup = (WbRearMirrors)EditorGUILayout.ObjectField("VehicleInterior Reference", vehicleInterior.rearMirrorGroup, typeof(WbRearMirrors), true);
        EditorGUILayout.Space();
        WbEditorGUI.BeginFrameBox("Left Mirror");

        editorTarget.leftCameraTarget = EditorGUILayout.ObjectField("Camera Target", editorTarget.leftCameraTarget, typeof(Transform), true) as Transform;
        editorTarget.leftVisible = EditorGUILayout.ObjectField("Mirror Mesh Visible", editorTarget.leftVisible, typeof(WbIsObjectVisible), true) as WbIsObjectVisible;
        editorTarget.activeTextureLeft = EditorGUILayout.ObjectField("Active Material", editorTarget.activeTextureLeft, typeof(Material), true) as Material;
        editorTarget.renderTargetLeft = EditorGUILayout.ObjectField("RenderTexture", editorTarget.renderTargetLeft, typeof(RenderTexture), true) as RenderTexture;
        
        WbEditorGUI.EndFrameBox();

        EditorGUILayout.Space();

        // With a single mirror the right-side fields are hidden, but their stored values are kept
        // unchanged.
        if (!editorTarget.isSingleMirror)
        {
            WbEditorGUI.BeginFrameBox("Right Mirror");
            editorTarget.rightCameraTarget = EditorGUILayout.ObjectField("Camera Target", editorTarget.rightCameraTarget, typeof(Transform), true) as Transform;
            editorTarget.rightVisible = EditorGUILayout.ObjectField("Mirror Mesh Visible", editorTarget.rightVisible, typeof(WbIsObjectVisible), true) as WbIsObjectVisible;
            editorTarget.activeTextureRight = EditorGUILayout.ObjectField("Active Material", editorTarget.activeTextureRight, typeof(Material), true) as Material;
            editorTarget.renderTargetRight = EditorGUILayout.ObjectField("RenderTexture", editorTarget.renderTargetRight, typeof(RenderTexture), true) as RenderTexture;
            WbEditorGUI.EndFrameBox();
            EditorGUILayout.Space();
        }
    }


}
