/*
 * Draws a custom Unity inspector for WbHookComponent, grouping its fields into collapsible
 * General, Concrete Flow DLC1, Inputs, Sound and Physics boxes. On each repaint, OnInspectorGUI
 * caches the inspected component and calls BaseEditorSettings for the shared header. It then draws
 * the sections in order and writes each control's returned value straight back to the component
 * field. Some controls depend on other fields: the concrete flow input box appears only while a
 * concrete flow component is assigned, and the rotation and force-position controls depend on the
 * hook switches. Foldout states are static, so every inspector of this type shares them.
 */
using UnityEngine;
using UnityEditor;
using System;

/// <summary>
/// With the second argument true, this editor also handles subclasses of WbHookComponent, so the
/// cast in OnInspectorGUI succeeds for them too.
/// </summary>
[CustomEditor(typeof(WbHookComponent), true)]

//Editor for the Hook
public class WbHookComponentEditor : WbVehicleComponentBaseEditor
{
    /// <summary>
    /// Inspected component, filled from target on the first OnInspectorGUI call and reused after
    /// that.
    /// </summary>
    public WbHookComponent editorTarget;

    /// <summary>
    /// GameObject of the inspected component, cached alongside editorTarget on the first call.
    /// </summary>
    GameObject goTarget;

    /// <summary>
    /// Foldout flags are static, so their open or closed state is shared by every instance of this
    /// editor and survives reselecting objects until the scripting domain reloads.
    /// </summary>
    static bool foldoutGeneral = false;
    static bool foldoutDLC1;
    static bool foldoutInputs;
    static bool foldoutPhysics;
    static bool foldoutSound;
    public static bool showDefaultInspector = false;

    /// <summary>
    /// Runs on every inspector repaint and GUI event. Each control returns either the old value or
    /// the user's edit, and that value is assigned back to the component at once.
    /// </summary>
    public override void OnInspectorGUI()
    {
        //Assign variables on first EditorGUI rendering
        if (editorTarget == null)
        {
            // A direct cast rather than as: a target that is not a WbHookComponent or a subclass
            // throws here instead of leaving editorTarget null.
            editorTarget = (WbHookComponent)target;
        }

        if (goTarget == null)
        {
            goTarget = editorTarget.gameObject;
        }
        Space();
        //Basic editor setup & Header
        BaseEditorSettings(editorTarget, false);

        //--------------------------------------------------
        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            // The foldout result is stored back into the static flag so that a click persists to
            // the next repaint.
            foldoutGeneral = WbEditorGUI.Foldout(foldoutGeneral, "General");
            if (foldoutGeneral)
            {
                //General fields
                editorTarget.cargoConnectionPoint = EditorGUILayout.ObjectField("Cargo Connectionpoint", editorTarget.cargoConnectionPoint, typeof(Transform), true) as Transform;
                editorTarget.helperParent = EditorGUILayout.ObjectField("Helper Object", editorTarget.helperParent, typeof(Transform), true) as Transform;
            }
        }
        //--------------------------------------------------
        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            // The Inputs section reads this reference later in the same pass, so assigning a
            // component here shows the concrete flow key box on the same repaint.
            foldoutDLC1 = WbEditorGUI.Foldout(foldoutDLC1, "Concrete Flow DLC1");
            if (foldoutDLC1)
            {
                //DLC1 fields
                editorTarget.concreteFlowComponent = WbEditorGUI.ObjectField<WbConcreteFlowComponent>("Concrete Flow Component", editorTarget.concreteFlowComponent, true);
            }
        }

        //--------------------------------------------------
        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            // Each action gets a frame box with a descriptor name, primary and secondary default
            // key strings and a help icon, always in this four-field order.
            foldoutInputs = WbEditorGUI.Foldout(foldoutInputs, "Inputs");
            if (foldoutInputs)
            {
                //--------------------------------------------------
                WbEditorGUI.BeginFrameBox("Connect Cargo");
                // Text is stored as typed; nothing here checks that descriptors are unique or that
                // the key strings are valid.
                editorTarget.buttonHookName = EditorGUILayout.TextField("Unique Descriptor", editorTarget.buttonHookName);
                editorTarget.buttonHookDefaultKey = EditorGUILayout.TextField("Primary Key", editorTarget.buttonHookDefaultKey);
                editorTarget.buttonHookDefaultAltKey = EditorGUILayout.TextField("Secondary Key", editorTarget.buttonHookDefaultAltKey);
                editorTarget.inputIconHook = (WbInputHelpIcon)EditorGUILayout.EnumPopup("Icon", editorTarget.inputIconHook);
                WbEditorGUI.EndFrameBox();
                //--------------------------------------------------
                WbEditorGUI.BeginFrameBox("Rotate Cargo Left");
                editorTarget.buttonTurnLeftName = EditorGUILayout.TextField("Unique Descriptor", editorTarget.buttonTurnLeftName);
                editorTarget.buttonTurnLeftDefaultKey = EditorGUILayout.TextField("Primary Key", editorTarget.buttonTurnLeftDefaultKey);
                editorTarget.buttonTurnLeftDefaultAltKey = EditorGUILayout.TextField("Secondary Key", editorTarget.buttonTurnLeftDefaultAltKey);
                editorTarget.inputIconTurnLeft = (WbInputHelpIcon)EditorGUILayout.EnumPopup("Icon", editorTarget.inputIconTurnLeft);
                WbEditorGUI.EndFrameBox();
                //--------------------------------------------------
                WbEditorGUI.BeginFrameBox("Rotate Cargo Right");
                editorTarget.buttonTurnRightName = EditorGUILayout.TextField("Unique Descriptor", editorTarget.buttonTurnRightName);
                editorTarget.buttonTurnRightDefaultKey = EditorGUILayout.TextField("Primary Key", editorTarget.buttonTurnRightDefaultKey);
                editorTarget.buttonTurnRightDefaultAltKey = EditorGUILayout.TextField("Secondary Key", editorTarget.buttonTurnRightDefaultAltKey);
                editorTarget.inputIconTurnRight = (WbInputHelpIcon)EditorGUILayout.EnumPopup("Icon", editorTarget.inputIconTurnRight);
                WbEditorGUI.EndFrameBox();
                //--------------------------------------------------
                //The following is optional for DLC1
                if (editorTarget.concreteFlowComponent != null)
                {
                    WbEditorGUI.BeginFrameBox("Concrete Flow (DLC1)");
                    editorTarget.buttonConcreteFlowName = EditorGUILayout.TextField("Unique Descriptor", editorTarget.buttonConcreteFlowName);
                    editorTarget.buttonConcreteFlowDefaultKey = EditorGUILayout.TextField("Primary Key", editorTarget.buttonConcreteFlowDefaultKey);
                    editorTarget.buttonConcreteFlowDefaultAltKey = EditorGUILayout.TextField("Secondary Key", editorTarget.buttonConcreteFlowDefaultAltKey);
                    editorTarget.inputIconConcreteFlow = (WbInputHelpIcon)EditorGUILayout.EnumPopup("Icon", editorTarget.inputIconConcreteFlow);
                    WbEditorGUI.EndFrameBox();
                }
            }
        }

        //--------------------------------------------------
        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutSound = WbEditorGUI.Foldout(foldoutSound, "Sound");
            if (foldoutSound)
            {
                // The picker accepts only WbVehicleAudioClip objects, and scene objects are
                // allowed because the last argument is true.
                editorTarget.audioHookOn = EditorGUILayout.ObjectField("Connect Cargo", editorTarget.audioHookOn, typeof(WbVehicleAudioClip), true) as WbVehicleAudioClip;
                editorTarget.audioHookOff = EditorGUILayout.ObjectField("Disconnect Cargo", editorTarget.audioHookOff, typeof(WbVehicleAudioClip), true) as WbVehicleAudioClip;
            }
        }

        //--------------------------------------------------
        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            foldoutPhysics = WbEditorGUI.Foldout(foldoutPhysics, "Physics");
            if (foldoutPhysics)
            {
                editorTarget.centerOfMass = EditorGUILayout.Vector3Field("Center Of Mass", editorTarget.centerOfMass);
                editorTarget.flexibleHook = WbEditorGUI.OnOffSwitch("Flexible Hook", editorTarget.flexibleHook);
                // Force Hook Position can be edited only while Flexible Hook is off. Turning
                // Flexible Hook on later hides the switch without clearing its value.
                if (!editorTarget.flexibleHook)
                    editorTarget.forceHookPosition = WbEditorGUI.OnOffSwitch("Force Hook Position", editorTarget.forceHookPosition);

                // Because that hidden value is kept, both flags can end up true together. This
                // warning is the editor's only response, and both flags stay set on the component.
                if (editorTarget.flexibleHook && editorTarget.forceHookPosition)
                    EditorGUILayout.HelpBox("FlexibleHook and ForceHookPosition are both true, ForcePosition will be disabled on StartUp", MessageType.Warning);


                editorTarget.rotatableHook = WbEditorGUI.OnOffSwitch("Rotateable Hook", editorTarget.rotatableHook);
                // Strength, slowdown and force mode are drawn only while Rotateable Hook is on;
                // when it is off they keep their earlier values.
                if (editorTarget.rotatableHook)
                {
                    // The sliders span 0.1 to 50 for strength and 0.1 to 15 for slowdown.
                    editorTarget.rotatableHookStrength = WbEditorGUI.Slider("Rotate Strength", editorTarget.rotatableHookStrength, 0.1f, 50);
                    editorTarget.rotatableHookSlowDownLerp = WbEditorGUI.Slider("Rotate Slowdown", editorTarget.rotatableHookSlowDownLerp, 0.1f, 15);
                    editorTarget.rotatableHookForceMode = (ForceMode)EditorGUILayout.EnumPopup("Rotate Forcemode", editorTarget.rotatableHookForceMode);
                }
                WbEditorSplitter.Splitter();
                // The label and three popups share one row, giving one ConfigurableJointMotion
                // choice per axis in X, Y, Z order.
                using (new WbEditorGUIHorizontalBlock())
                {
                    EditorGUILayout.LabelField("Hook Motion");
                    editorTarget.motionX = (ConfigurableJointMotion)EditorGUILayout.EnumPopup(editorTarget.motionX);
                    editorTarget.motionY = (ConfigurableJointMotion)EditorGUILayout.EnumPopup(editorTarget.motionY);
                    editorTarget.motionZ = (ConfigurableJointMotion)EditorGUILayout.EnumPopup(editorTarget.motionZ);
                }
                // The linear limit slider spans 0.001 to 2 and damping spans 0 to 10; the cargo
                // motion sliders further down use the same bounds.
                editorTarget.motionLimit = WbEditorGUI.Slider("Hook Motion Limit", editorTarget.motionLimit, 0.001f, 2f);
                editorTarget.motionDamping = WbEditorGUI.Slider("Hook Motion Damping", editorTarget.motionDamping, 0.0f, 10f);
                WbEditorSplitter.Splitter();
                using (new WbEditorGUIHorizontalBlock())
                {
                    EditorGUILayout.LabelField("Hook Angular Motion");
                    editorTarget.angularMotionX = (ConfigurableJointMotion)EditorGUILayout.EnumPopup(editorTarget.angularMotionX);
                    editorTarget.angularMotionY = (ConfigurableJointMotion)EditorGUILayout.EnumPopup(editorTarget.angularMotionY);
                    editorTarget.angularMotionZ = (ConfigurableJointMotion)EditorGUILayout.EnumPopup(editorTarget.angularMotionZ);
                }
                using (new WbEditorGUIHorizontalBlock())
                {
                    EditorGUILayout.LabelField("Hook Angular Limit");
                    // Angular limits use plain float fields, so unlike the linear sliders above
                    // they have no range here, and any value is stored as typed.
                    editorTarget.angularLimitX = EditorGUILayout.FloatField(editorTarget.angularLimitX);
                    editorTarget.angularLimitY = EditorGUILayout.FloatField(editorTarget.angularLimitY);
                    editorTarget.angularLimitZ = EditorGUILayout.FloatField(editorTarget.angularLimitZ);
                }
                using (new WbEditorGUIHorizontalBlock())
                {
                    EditorGUILayout.LabelField("Hook Angular Damping");
                    // Angular damping per axis is also a plain float field with no bounds.
                    editorTarget.angularDampingX = EditorGUILayout.FloatField(editorTarget.angularDampingX);
                    editorTarget.angularDampingY = EditorGUILayout.FloatField(editorTarget.angularDampingY);
                    editorTarget.angularDampingZ = EditorGUILayout.FloatField(editorTarget.angularDampingZ);
                }
                WbEditorSplitter.Splitter();
                using (new WbEditorGUIHorizontalBlock())
                {
                    EditorGUILayout.LabelField("Cargo Motion");
                    editorTarget.cargoMotionX = (ConfigurableJointMotion)EditorGUILayout.EnumPopup(editorTarget.cargoMotionX);
                    editorTarget.cargoMotionY = (ConfigurableJointMotion)EditorGUILayout.EnumPopup(editorTarget.cargoMotionY);
                    editorTarget.cargoMotionZ = (ConfigurableJointMotion)EditorGUILayout.EnumPopup(editorTarget.cargoMotionZ);
                }
                editorTarget.cargoMotionLimit = WbEditorGUI.Slider("Cargo Motion Limit", editorTarget.cargoMotionLimit, 0.001f, 2f);
                editorTarget.cargoMotionDamping = WbEditorGUI.Slider("Cargo Motion Damping", editorTarget.cargoMotionDamping, 0.0f, 10f);

                Space();
                // The align force and spring sliders are drawn whether or not AutoAlign is on, and
                // both span 0 to 5.
                editorTarget.autoAlignCargo = WbEditorGUI.OnOffSwitch("Cargo AutoAlign", editorTarget.autoAlignCargo);
                editorTarget.autoAlignForce = WbEditorGUI.Slider("Cargo Align Force", editorTarget.autoAlignForce, 0f, 5f);
                editorTarget.autoAlignSpring = WbEditorGUI.Slider("Cargo Align Spring", editorTarget.autoAlignSpring, 0f, 5f);
            }
        }

    }

    /// <summary>
    /// Adds EditorGUILayout's default vertical gap; it is used before the header and inside the
    /// physics box.
    /// </summary>
    void Space()
    {
        EditorGUILayout.Space();
    }
}
