/*
 * Custom Unity inspector for WbVehicleVisuals and, through the true flag on the attribute, for
 * classes derived from it. After the shared base settings it draws six collapsible boxes: skidmark
 * thresholds, wheel pivots and meshes with the steering wheel, roller drum parts, strut steering,
 * track renderers and speed, and dust particles. Each field reads the current value from the
 * component and writes the edited value straight back to it in the same pass.
 */
using UnityEngine;
using UnityEditor;
using System;

/// <summary>
/// Inspector extension for the <see><cref>WbVehicleVisuals</cref></see> script.
/// </summary>
[UnityEditor.CustomEditor(typeof(WbVehicleVisuals), true)]
public class WbVehicleVisualsEditor : WbVehicleComponentBaseEditor
{
    /// <summary>
    /// Filled lazily on the first inspector pass rather than in Awake.
    /// </summary>
    public WbVehicleVisuals editorTarget;
    private GameObject goTarget;
    /// <summary>
    /// The foldout states are static, so every instance of this editor shares them and they keep
    /// their state when another vehicle is selected; the unassigned ones also start closed, as
    /// bools default to false.
    /// </summary>
    private static bool foldoutGeneral = false;
    private static bool foldoutPivotMesh;
    private static bool foldoutRoller;
    private static bool foldoutStrutSteering;
    private static bool foldoutTrackDrive;
    private static bool foldoutParticles;

    public static bool showDefaultInspector = false;


    /// <summary>
    /// customInspector
    /// </summary>
    public override void OnInspectorGUI()
    {
        // The attribute attaches this editor only to WbVehicleVisuals or its subclasses, so this
        // cast matches target's type.
        if (editorTarget == null)
            editorTarget = (WbVehicleVisuals)target;

        if (goTarget == null)
            goTarget = editorTarget.gameObject;

        Space();

        // The base settings are drawn first, above every foldout box.
        BaseEditorSettings(editorTarget);

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutGeneral = WbEditorGUI.Foldout(foldoutGeneral, "General");
            if (foldoutGeneral)
            {
                editorTarget.forwardSkidmarksBegin = EditorGUILayout.FloatField("Forward Skidmark Begin", editorTarget.forwardSkidmarksBegin);
                editorTarget.sidewaysSkidmarksBegin = EditorGUILayout.FloatField("Sideway Skidmark Begin", editorTarget.sidewaysSkidmarksBegin);
                editorTarget.forwardSkidmarksRange = EditorGUILayout.FloatField("Forward Skidmark Range", editorTarget.forwardSkidmarksRange);
                editorTarget.sidewaysSkidmarksRange = EditorGUILayout.FloatField("Sideway Skidmark Range", editorTarget.sidewaysSkidmarksRange);
            }
        }

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutPivotMesh = WbEditorGUI.Foldout(foldoutPivotMesh, "Wheels");
            if (foldoutPivotMesh)
            {
                // Passing true allows scene objects to be assigned, and the as-cast turns the
                // returned Object back into a Transform, null when the field is cleared.
                editorTarget.wheelsParent = EditorGUILayout.ObjectField("Wheels Parent", editorTarget.wheelsParent, typeof(Transform), true) as Transform;

                Space();

                editorTarget.pivotFL = EditorGUILayout.ObjectField("Pivot Front Left", editorTarget.pivotFL, typeof(Transform), true) as Transform;
                editorTarget.pivotFR = EditorGUILayout.ObjectField("Pivot Front Right", editorTarget.pivotFR, typeof(Transform), true) as Transform;
                editorTarget.pivotRL = EditorGUILayout.ObjectField("Pivot Rear Left", editorTarget.pivotRL, typeof(Transform), true) as Transform;
                editorTarget.pivotRR = EditorGUILayout.ObjectField("Pivot Rear Right", editorTarget.pivotRR, typeof(Transform), true) as Transform;

                Space();

                editorTarget.meshFL = EditorGUILayout.ObjectField("Mesh Front Left", editorTarget.meshFL, typeof(Transform), true) as Transform;
                editorTarget.meshFR = EditorGUILayout.ObjectField("Mesh Front Right", editorTarget.meshFR, typeof(Transform), true) as Transform;
                editorTarget.meshRL = EditorGUILayout.ObjectField("Mesh Rear Left", editorTarget.meshRL, typeof(Transform), true) as Transform;
                editorTarget.meshRR = EditorGUILayout.ObjectField("Mesh Rear Right", editorTarget.meshRR, typeof(Transform), true) as Transform;

                Space();

                editorTarget.wheelGroundedBias = EditorGUILayout.FloatField("Groud Bias", editorTarget.wheelGroundedBias);

                Space();

                editorTarget.steeringWheel = EditorGUILayout.ObjectField("Steering Wheel", editorTarget.steeringWheel, typeof(Transform), true) as Transform;
                // A plain float field, so no range is enforced here.
                editorTarget.steeringWheelMax = EditorGUILayout.FloatField("Steering Wheel Max Rotation", editorTarget.steeringWheelMax);
            }
        }

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutRoller = WbEditorGUI.Foldout(foldoutRoller, "Roller Extras");
            if (foldoutRoller)
            {
                editorTarget.rollerDrum = EditorGUILayout.ObjectField("Drum", editorTarget.rollerDrum, typeof(Transform), true) as Transform;
                // The drum wheels take WheelCollider references, unlike the Transform fields
                // above.
                editorTarget.drumWheelColFL = EditorGUILayout.ObjectField("Drumwheel Front Left", editorTarget.drumWheelColFL, typeof(WheelCollider), true) as WheelCollider;
                editorTarget.drumWheelColFR = EditorGUILayout.ObjectField("Drumwheel Front Right", editorTarget.drumWheelColFR, typeof(WheelCollider), true) as WheelCollider;
                editorTarget.drumSkidmarksWidth = EditorGUILayout.FloatField("Skidmark Width", editorTarget.drumSkidmarksWidth);
            }
        }

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutStrutSteering = WbEditorGUI.Foldout(foldoutStrutSteering, "Strutsteering");
            if (foldoutStrutSteering)
            {
                // The strut transforms below stay editable while the switch is off.
                editorTarget.strutSteering = WbEditorGUI.OnOffSwitch("Strutsteering", editorTarget.strutSteering, true);

                editorTarget.steeringStrutL = EditorGUILayout.ObjectField("Steeringstrut Left", editorTarget.steeringStrutL, typeof(Transform), true) as Transform;
                editorTarget.steeringStrutR = EditorGUILayout.ObjectField("Steeringstrut Right", editorTarget.steeringStrutR, typeof(Transform), true) as Transform;
            }
        }

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutTrackDrive = WbEditorGUI.Foldout(foldoutTrackDrive, "Trackdrive");
            if (foldoutTrackDrive)
            {
                editorTarget.trackDriveLeftRenderer = EditorGUILayout.ObjectField("Left Renderer", editorTarget.trackDriveLeftRenderer, typeof(Renderer), true) as Renderer;
                editorTarget.trackDriveRightRenderer = EditorGUILayout.ObjectField("Right Renderer", editorTarget.trackDriveRightRenderer, typeof(Renderer), true) as Renderer;
                // One Vector2 value serves both track renderers above.
                editorTarget.trackDriveMovementSpeed = EditorGUILayout.Vector2Field("Speed", editorTarget.trackDriveMovementSpeed);
            }
        }


        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutParticles = WbEditorGUI.Foldout(foldoutParticles, "Particles");
            if (foldoutParticles)
            {
                // The dust section holds the particle system reference plus the minimum speed and
                // lifetime multiplier values.
                editorTarget.dustParticles = EditorGUILayout.ObjectField("Particle System", editorTarget.dustParticles, typeof(ParticleSystem), true) as ParticleSystem;

                editorTarget.dustMinSpeed = EditorGUILayout.FloatField("Min Speed", editorTarget.dustMinSpeed);
                editorTarget.dustLifetimeMultiplier = EditorGUILayout.FloatField("Multiplier", editorTarget.dustLifetimeMultiplier);
            }
        }
    }

    //spacing methods
    void Space() { EditorGUILayout.Space(); }

    void Splitter() { WbEditorSplitter.Splitter(WbEditorGUIColors.yellow); }

    /// <summary>
    /// Adds space before the splitter, while SplitterSpace below uses the reverse order.
    /// </summary>
    void SpaceSplitter()
    {
        EditorGUILayout.Space();
        WbEditorSplitter.Splitter(WbEditorGUIColors.yellow);
    }

    void SplitterSpace()
    {
        WbEditorSplitter.Splitter(WbEditorGUIColors.yellow);
        EditorGUILayout.Space();
    }
}
