/*
 * Custom inspector for WbLookAtComponent. With no target it shows only a red Target field. Once a
 * target is set, it offers to put a matching component on the target that points back at this
 * object, and to select the target. It also edits the look-at settings, either curve-driven or
 * target-driven with per-axis rotation blocking. The Debug foldout runs DebugUpdate once on demand
 * or steadily through EditorApplication.update, also updating the target's own look-at component,
 * which is held in targetLookAt between draws. The scene view draws a green line to the target,
 * and the steady callback is removed when the inspector is destroyed.
 */
using System;

using UnityEditor;
using UnityEngine;

[CustomEditor (typeof (WbLookAtComponent))]
[CanEditMultipleObjects]
public class WbLookAtComponentEditor : WbVehicleComponentBaseEditor
{
    /// <summary>
    /// Set once in Awake from target; OnSceneGUI, OnInspectorGUI and DebugLookAt all read this one
    /// object.
    /// </summary>
    private WbLookAtComponent editorTarget;

    #region Foldouts
    private static bool foldoutLookAt = false;
    private static bool foldoutDebug;
    #endregion

    private static bool showDefaultInspector;

    /// <summary>
    /// Working copies of the block switches, rebuilt from blockAxis on every draw and written back
    /// to it.
    /// </summary>
    bool blockX = false;
    bool blockY = false;
    bool blockZ = false;

    /// <summary>
    /// The look-at component on the target, set when the button adds one or looked up by the debug
    /// updates, and kept between draws.
    /// </summary>
    WbLookAtComponent targetLookAt = null;


    public  void Awake ()
    {
        editorTarget = (WbLookAtComponent) target;
    }

    public void OnSceneGUI ()
    {
        if (!editorTarget.target)
        {
            return;
        }
        Handles.color = Color.green;
        Handles.DrawLine(editorTarget.transform.position, editorTarget.target.position);
    }
    public override void OnInspectorGUI ()
  {

        Color standardColor = GUI.color;
        // With several objects selected only the default inspector is drawn, since the fields
        // below edit this single editorTarget.
        if (Selection.objects.Length > 1)
        {
            EditorGUILayout.Space();
            DrawDefaultInspector();
            return;
        }

        BaseEditorSettings(editorTarget);
        // Until a target is set only the Target field is shown, tinted red; the colour is restored
        // afterwards so the rest of the inspector is not tinted.
        if (editorTarget.target == null)
        {
            GUI.color = Color.red;
            editorTarget.target = EditorGUILayout.ObjectField("Target", editorTarget.target, typeof (Transform), true) as Transform;
            GUI.color = standardColor;
        }
        else
        {
            EditorGUILayout.Space();

            //Do auto setup for LookAtComponent on target and source

            if(editorTarget.target.gameObject.GetComponent<WbLookAtComponent>() == null)
            {
                if (GUILayout.Button("Add Look Component on Target"))
                {
                    targetLookAt = editorTarget.target.gameObject.AddComponent<WbLookAtComponent>();
                    targetLookAt.target = editorTarget.transform;
                    targetLookAt.functionGroup = editorTarget.functionGroup;
                }
            }
            if (GUILayout.Button("Switch to Target"))
            {
                Selection.activeGameObject = editorTarget.target.gameObject;
            }

            //LookAt
            using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
            {
                foldoutLookAt = WbEditorGUI.Foldout(foldoutLookAt, "Look At");
                if (foldoutLookAt)
                {
                    editorTarget.useCurve    = WbEditorGUI.OnOffSwitch("Use Curve", editorTarget.useCurve);
                    //use curve?
                    if (editorTarget.useCurve)
                    {
                        editorTarget.targetComponent    = EditorGUILayout.ObjectField("Target Component", editorTarget.targetComponent, typeof(WbMovementComponent), true) as WbMovementComponent;
                        editorTarget.aniCurve           = EditorGUILayout.CurveField("Curve", editorTarget.aniCurve);
                        editorTarget.horizontal         = WbEditorGUI.OnOffSwitch("Horizontal", editorTarget.horizontal);

                    } else {

                        editorTarget.target = EditorGUILayout.ObjectField("Target", editorTarget.target, typeof (Transform), true) as Transform;

                        // In blockAxis, 0 means blocked and 1 free: blockAxis (1,0,1) shows only Y
                        // blocked, and switching X on writes 0 to x. Any nonzero value reads as
                        // free and is saved back as 1.
                        blockX = (editorTarget.blockAxis.x == 0) ? true : false;
                        blockY = (editorTarget.blockAxis.y == 0) ? true : false;
                        blockZ = (editorTarget.blockAxis.z == 0) ? true : false;
                      
                        blockX = WbEditorGUI.OnOffSwitch("Block X Rotation", blockX);
                        blockY = WbEditorGUI.OnOffSwitch("Block Y Rotation", blockY);
                        blockZ = WbEditorGUI.OnOffSwitch("Block Z Rotation", blockZ);

                        editorTarget.blockAxis.x = (blockX) ? 0 : 1; 
                        editorTarget.blockAxis.y = (blockY) ? 0 : 1; 
                        editorTarget.blockAxis.z = (blockZ) ? 0 : 1; 
                        

                    }

                    editorTarget.useOffset = WbEditorGUI.OnOffSwitch("Use Offset", editorTarget.useOffset);
                    if (editorTarget.useOffset)
                    {
                        editorTarget.offset = EditorGUILayout.Vector3Field("Offset", editorTarget.offset);
                    }
                }
            }

            using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
            {
                foldoutDebug = WbEditorGUI.Foldout(foldoutDebug, "Debug");
                if (foldoutDebug)
                {
                    // The test state is offered only in curve mode.
                    if (editorTarget.useCurve)
                    {
                        editorTarget.useTestState      = WbEditorGUI.OnOffSwitch("Use Teststate", editorTarget.useTestState);
                    }
                   
                    if (GUILayout.Button("Single Debug Update"))
                    {
                  
                        // This component is updated first, then the target's, whether or not curve
                        // mode is on.
                        editorTarget.DebugUpdate();
                        //also update the target component
                        if (targetLookAt != null && targetLookAt.transform == editorTarget.target)
                        {
                            targetLookAt.DebugUpdate();
                        }
                        else
                        {
                            // If the target component was not added through this editor, or the
                            // target changed, it is looked up on the target and kept for later
                            // updates.
                            targetLookAt = editorTarget.target.GetComponent<WbLookAtComponent>();
                            if (targetLookAt != null)
                            {
                                targetLookAt.DebugUpdate();
                            }
                        }
                    }

                    editorTarget.debugComponent = WbEditorGUI.OnOffSwitch("Steady Debug Update", editorTarget.debugComponent);
                    if (editorTarget.debugComponent)
                    {
                        // Only this callback is added, once, beside the other editor update
                        // callbacks; turning the switch off removes it again.
                        EditorApplication.update -= DebugLookAt;
                        EditorApplication.update += DebugLookAt;
                    }
                    else
                    {
                        EditorApplication.update -= DebugLookAt;
                    }
                }
            }
        }
                
    }

    private void DebugLookAt()
    {
        // Nothing runs in play mode, though the callback stays registered.
        if (Application.isPlaying)
        {
            return;
        }

        // The switch is read on each editor tick, so turning it off stops the updates here as
        // well.
        if (editorTarget.debugComponent)
        {
            editorTarget.DebugUpdate();
            // In curve mode only this component is updated. When the cached component does not
            // belong to the current target, it is looked up and stored, and it is updated from the
            // next tick on.
            if (!editorTarget.useCurve)
            {
                if (targetLookAt != null && targetLookAt.transform == editorTarget.target)
                {
                    targetLookAt.DebugUpdate();
                }
                else if (editorTarget.target != null)
                {
                    targetLookAt = editorTarget.target.GetComponent<WbLookAtComponent>();
                }
            }
        }

    }

    /// <summary>
    /// The steady debug callback is removed when this inspector is destroyed, for example when
    /// the object is deselected.
    /// </summary>
    public void OnDestroy()
    {
        EditorApplication.update -= DebugLookAt;
    }
}
