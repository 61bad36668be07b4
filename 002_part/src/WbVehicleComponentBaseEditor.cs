/*
 * Base inspector for vehicle components. Its BaseEditorSettings draws the shared Base Settings
 * foldout, and the audio clip, control and coupling editors call it before their own fields.
 */
using UnityEngine;
using UnityEditor;

/// <summary>
/// entry for subentries
/// </summary>
[CustomEditor(typeof(WbVehicleComponent), true)]
public class WbVehicleComponentBaseEditor : Editor
{

    public void BaseEditorSettings(WbVehicleComponent vehicleComponent, bool overrideTooltipDisplay = false)
    {

        // The caller's tint is saved so it can be restored inside the box.
        Color defaultGUIColor = GUI.color;

        if (vehicleComponent == null)
        {
            //overwriting base editor
            return;
        }

        // An Undefined function group tints the box frame red. The colour is reset inside the
        // block, so only the frame and the popup text show the warning.
        if (vehicleComponent.functionGroup == WbVehicleFunctionGroup.Undefined)
        {
            GUI.color = Color.red;
        }

        using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
        {
            GUI.color = defaultGUIColor;

            foldoutBase = WbEditorGUI.Foldout(foldoutBase, "Base Settings");
            if (foldoutBase)
            {

                vehicleComponent.componentPriority = WbEditorGUI.IntSlider("Component Priority", vehicleComponent.componentPriority, 0, 150);


                Color defaultColor = GUI.contentColor;

                if (vehicleComponent.functionGroup == WbVehicleFunctionGroup.Undefined)
                {
                    GUI.contentColor = Color.red;
                }

                vehicleComponent.functionGroup = WbEditorGUI.EnumPopup<WbVehicleFunctionGroup>("Function Group", vehicleComponent.functionGroup);

                GUI.contentColor = defaultColor;

                EditorGUILayout.Space();

                vehicleComponent.alwaysUpdateAudio = WbEditorGUI.OnOffSwitch("Always Update Audio", vehicleComponent.alwaysUpdateAudio, false);

                // Tooltip fields are shown only for components with at least one input definition,
                // or when the caller forces them with overrideTooltipDisplay.
                if (vehicleComponent.inputDefinitions.Length > 0 || overrideTooltipDisplay == true)
                {
                    EditorGUILayout.Space();
                    vehicleComponent.registerTooltip = WbEditorGUI.OnOffSwitch("Register Tooltip", vehicleComponent.registerTooltip, false);
                    vehicleComponent.tooltipAnchor = WbEditorGUI.TransformField("Tooltip Anchor", vehicleComponent.tooltipAnchor);
                }
            }
        }
    }

    /// <summary>
    /// Instance field, so each inspector keeps its own foldout state, unlike the static foldouts of
    /// the derived editors.
    /// </summary>
    private bool foldoutBase;
}
