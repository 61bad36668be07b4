/*
 * Inspector for the vehicle control component. After the shared base settings it draws four
 * collapsible boxes, General, Wheels, Steering and Physics, each writing its edited values
 * straight back to the component. Every box is its own vertical block opened and closed by a using
 * statement, and its contents are drawn only while its static foldout flag is set. Neither the
 * default inspector nor base.OnInspectorGUI is called, so fields drawn neither here nor by
 * BaseEditorSettings do not appear. The private helpers only combine EditorGUILayout.Space with a
 * yellow splitter in different orders.
 */
using UnityEngine;
using UnityEditor;

/// <summary>
/// Editor for WbVehicleControl.cs
/// </summary>
[CustomEditor(typeof(WbVehicleControl), true)]
public class WbVehicleControlEditor : WbVehicleComponentBaseEditor
{

    /// <summary>
    /// Set from target on the first GUI pass and kept afterwards; goTarget is filled from it the
    /// same way.
    /// </summary>
    public WbVehicleControl editorTarget;
    private GameObject goTarget;

    public static bool showDefaultInspector = false;

    /// <summary>
    /// The static foldout flags are shared by every inspector of this type and outlive a single
    /// inspector instance. They all start closed.
    /// </summary>
    private static bool foldoutGeneral = false;

    private static bool foldoutWheel;
    private static bool foldoutSteering;
    private static bool foldoutPhysics;

    public override void OnInspectorGUI()
    {
        if (editorTarget == null)
        {
            editorTarget = (WbVehicleControl)target;
        }

        if (goTarget == null)
        {
            goTarget = editorTarget.gameObject;
        }

        Space();

        // Drawn first so the Base Settings box sits above the control-specific boxes.
        BaseEditorSettings(editorTarget);

        // The using block opens a vertical box and closes it when disposed, so the layout stays
        // balanced whether or not the foldout is open.
        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutGeneral = WbEditorGUI.Foldout(foldoutGeneral, "General");
            if (foldoutGeneral)
            {

                // allowSceneObjects is true, so a Transform from the scene hierarchy can be
                // assigned as the center of mass.
                editorTarget.centerOfMass = WbEditorGUI.ObjectField("Center of mass", editorTarget.centerOfMass, typeof(Transform), true) as Transform;
                editorTarget.offroadVehicle = WbEditorGUI.OnOffSwitch("Offroad Vehicle", editorTarget.offroadVehicle);

                editorTarget.maxSpeedForward = WbEditorGUI.FloatField("Max forward speed", editorTarget.maxSpeedForward);
                editorTarget.maxSpeedBackward = WbEditorGUI.FloatField("Max backward speed", editorTarget.maxSpeedBackward);

                editorTarget.tractionMode = (WbTractionMode)EditorGUILayout.EnumPopup("Tractionmode", editorTarget.tractionMode);
                editorTarget.tractionControl = WbEditorGUI.OnOffSwitch("TractionControl", editorTarget.tractionControl);

                editorTarget.abs = WbEditorGUI.OnOffSwitch("ABS", editorTarget.abs);
            }
        }

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutWheel = WbEditorGUI.Foldout(foldoutWheel, "Wheels");
            if (foldoutWheel)
            {

                // Each slot is filtered to WbVehicleWheel. The as-cast turns a null result into a
                // null reference rather than an exception.
                editorTarget.wheelFL = WbEditorGUI.ObjectField("Front Left", editorTarget.wheelFL, typeof(WbVehicleWheel), true) as WbVehicleWheel;
                editorTarget.wheelFR = WbEditorGUI.ObjectField("Front Right", editorTarget.wheelFR, typeof(WbVehicleWheel), true) as WbVehicleWheel;
                editorTarget.wheelRL = WbEditorGUI.ObjectField("Rear Left", editorTarget.wheelRL, typeof(WbVehicleWheel), true) as WbVehicleWheel;
                editorTarget.wheelRR = WbEditorGUI.ObjectField("Rear Right", editorTarget.wheelRR, typeof(WbVehicleWheel), true) as WbVehicleWheel;

                Space();

                // Forward and sideways friction each hold grip, gripRange and drift, edited as
                // plain floats with no range limit.
                editorTarget.forwardWheelFriction.grip = WbEditorGUI.FloatField("Forward Grip", editorTarget.forwardWheelFriction.grip);
                editorTarget.forwardWheelFriction.gripRange = WbEditorGUI.FloatField("Forward Griprange", editorTarget.forwardWheelFriction.gripRange);
                editorTarget.forwardWheelFriction.drift = WbEditorGUI.FloatField("Forward Drift", editorTarget.forwardWheelFriction.drift);

                Space();

                editorTarget.sidewaysWheelFriction.grip = WbEditorGUI.FloatField("Sideway Grip", editorTarget.sidewaysWheelFriction.grip);
                editorTarget.sidewaysWheelFriction.gripRange = WbEditorGUI.FloatField("Sideway Griprange", editorTarget.sidewaysWheelFriction.gripRange);
                editorTarget.sidewaysWheelFriction.drift = WbEditorGUI.FloatField("Sideway Drift", editorTarget.sidewaysWheelFriction.drift);

                Space();
            }
        }

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutSteering = WbEditorGUI.Foldout(foldoutSteering, "Steering");
            if (foldoutSteering)
            {

                // steerAngleMax02 is drawn only while Different Angles is on. Switching it off
                // hides the field but keeps the stored value.
                editorTarget.steerAngleMax01 = WbEditorGUI.FloatField("Steerangle max", editorTarget.steerAngleMax01);
                editorTarget.hasDifferentSteeringAngles = WbEditorGUI.OnOffSwitch("Different Angles", editorTarget.hasDifferentSteeringAngles);
                if (editorTarget.hasDifferentSteeringAngles)
                {
                    editorTarget.steerAngleMax02 = WbEditorGUI.FloatField("Steerangle max 2", editorTarget.steerAngleMax02);
                }
                editorTarget.rearSteering = WbEditorGUI.OnOffSwitch("Rear steering", editorTarget.rearSteering);
                editorTarget.subWheelSteeringAssist = WbEditorGUI.OnOffSwitch("Subwheel Steering Assist", editorTarget.subWheelSteeringAssist);
                // The slider limits the assist factor to -1..1, and the factor stays editable even
                // while Subwheel Steering Assist is off.
                editorTarget.subWheelSteeringAssistFactor = WbEditorGUI.Slider("Subwheel Steering Assist Factor", editorTarget.subWheelSteeringAssistFactor, -1, 1);
                editorTarget.stabilizerFactor = WbEditorGUI.FloatField("Stabilizerfactor", editorTarget.stabilizerFactor);
            }
        }

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutPhysics = WbEditorGUI.Foldout(foldoutPhysics, "Physics");
            if (foldoutPhysics)
            {
                // Motor, drag and friction values are unbounded float fields. In this box only
                // Brake Balance and Sideways Drift Friction are limited, to 0..1 by their sliders.
                editorTarget.motorMax = WbEditorGUI.FloatField("Motor Max", editorTarget.motorMax);
                editorTarget.motorPerformancePeak = WbEditorGUI.FloatField("Motor Performancepeak", editorTarget.motorPerformancePeak);
                editorTarget.motorForceFactor = WbEditorGUI.FloatField("Motor Forcefactor", editorTarget.motorForceFactor);

                editorTarget.brakeForceFactor = WbEditorGUI.FloatField("Brake Forcefactor", editorTarget.brakeForceFactor);
                editorTarget.brakeBalance = WbEditorGUI.Slider("Brake Balance", editorTarget.brakeBalance, 0, 1);

                editorTarget.sidewaysDriftFriction = WbEditorGUI.Slider("Sideways Drift Friction", editorTarget.sidewaysDriftFriction, 0, 1);
                editorTarget.staticFrictionMax = WbEditorGUI.FloatField("Static Friction", editorTarget.staticFrictionMax);

                editorTarget.frontSidewaysGrip = WbEditorGUI.FloatField("Front Sideways Grip", editorTarget.frontSidewaysGrip);
                editorTarget.rearSidewaysGrip = WbEditorGUI.FloatField("Rear Sideways Grip", editorTarget.rearSidewaysGrip);

                editorTarget.airDrag = WbEditorGUI.FloatField("Airdrag", editorTarget.airDrag);
                editorTarget.frictionDrag = WbEditorGUI.FloatField("Frictiondrag", editorTarget.frictionDrag);
                editorTarget.rollingFrictionSlip = WbEditorGUI.FloatField("Rolling Frictionslip", editorTarget.rollingFrictionSlip);
            }
        }
    }

    /// <summary>
    /// Shorthand for one EditorGUILayout.Space, keeping the drawing code compact.
    /// </summary>
    private void Space()
    {
        EditorGUILayout.Space();
    }

    private void Splitter()
    {
        WbEditorSplitter.Splitter(WbEditorGUIColors.yellow);
    }

    /// <summary>
    /// SpaceSplitter adds the gap before the yellow splitter, SplitterSpace after it.
    /// </summary>
    private void SpaceSplitter()
    {
        EditorGUILayout.Space();
        WbEditorSplitter.Splitter(WbEditorGUIColors.yellow);

    }

    private void SplitterSpace()
    {
        WbEditorSplitter.Splitter(WbEditorGUIColors.yellow);
        EditorGUILayout.Space();

    }

}
