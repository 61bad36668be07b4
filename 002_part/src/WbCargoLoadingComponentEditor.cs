/*
 * Draws the inspector for WbCargoLoadingComponent, starting with the shared settings from the
 * WbVehicleComponentBaseEditor base and then the cargo-specific fields. A foldout bound to the
 * component's drawGizmos flag hides or shows the loading-area settings. When no fixpoint root is
 * set, that section offers a Generate button that creates one under the component's GameObject.
 * Material fields appear only for the load kinds that are switched on. Every control writes its
 * result straight back to the component on each GUI pass.
 */
using UnityEngine;
using UnityEditor;

[CustomEditor(typeof(WbCargoLoadingComponent), true)]
public class WbCargoLoadingComponentEditor : WbVehicleComponentBaseEditor
{
    public WbCargoLoadingComponent editorTarget;
    private GameObject goTarget;

    public static bool showDefaultInspector = false;

    public override void OnInspectorGUI()
    {
        if (editorTarget == null)
        {
            editorTarget = (WbCargoLoadingComponent)target;
        }
        if (goTarget == null)
        {
            // The cached GameObject becomes the parent when Generate creates a fixpoint root
            // below.
            goTarget = editorTarget.gameObject;
        }

        this.Space();
        this.BaseEditorSettings(this.editorTarget, false);

        // Priority is held to the integer range 0..100.
        editorTarget.cargoPriority = EditorGUILayout.IntSlider("Cargo Priority", editorTarget.cargoPriority, 0, 100);
        editorTarget.blendshapeComponent = EditorGUILayout.ObjectField("Blendshape", editorTarget.blendshapeComponent, typeof(WbBlendshapeComponent), true) as WbBlendshapeComponent;
        editorTarget.fixateTrigger = EditorGUILayout.ObjectField("Fixate Trigger", editorTarget.fixateTrigger, typeof(WbContextTriggerFixateCargo), true) as WbContextTriggerFixateCargo;

        editorTarget.cargoFixationRigidbody = EditorGUILayout.ObjectField("Fixpoint (Rigidbody)", editorTarget.cargoFixationRigidbody, typeof(Rigidbody), true) as Rigidbody;

        editorTarget.canLoadCargo = WbEditorGUI.OnOffSwitch("Can Load Cargos ", editorTarget.canLoadCargo, true);
        editorTarget.canLoadVehicles= WbEditorGUI.OnOffSwitch("Can Load Vehicles", editorTarget.canLoadVehicles, true);

        using (new WbEditorGUIVerticalBlock(GUI.skin.box))
        {
            // The foldout state is stored in drawGizmos itself, so opening or closing the
            // "Loadingarea" section also turns the component's gizmo flag on or off.
            editorTarget.drawGizmos = WbEditorGUI.Foldout(editorTarget.drawGizmos, "Loadingarea");
            if (editorTarget.drawGizmos)
            {
                // Unity's bool conversion treats both null and destroyed objects as false. Once a
                // root is set, the field is relabelled "Edgepoint" and the Generate button
                // disappears; clearing the field brings the button back.
                if (editorTarget.fixpointRoot)
                {
                    editorTarget.fixpointRoot = EditorGUILayout.ObjectField("Edgepoint", editorTarget.fixpointRoot, typeof(Transform), true) as Transform;  
                }
                else
                {
                    using (new WbEditorGUIHorizontalBlock())
                    {
                        editorTarget.fixpointRoot = EditorGUILayout.ObjectField("Fixpoint Root", editorTarget.fixpointRoot, typeof(Transform), true) as Transform;
                        if (GUILayout.Button("Generate", GUILayout.Height(15)))
                        {
                            // The new object starts at the world origin. Setting transform.parent
                            // keeps its world pose, so the root stays at the origin rather than
                            // moving to the vehicle's position.
                            GameObject fixpointRoot = new GameObject("CargoFixPointRoot");
                            fixpointRoot.transform.parent = goTarget.transform;
                            editorTarget.fixpointRoot = fixpointRoot.transform;
                        }
                    }
                }

                // Height, width and length are plain float fields with no range limits, so zero or
                // negative values can be stored.
                editorTarget.loadingHeight = EditorGUILayout.FloatField("Loading Height", editorTarget.loadingHeight);
                editorTarget.loadingWidth = EditorGUILayout.FloatField("Loading Width", editorTarget.loadingWidth);
                editorTarget.loadingLength = EditorGUILayout.FloatField("Loading Length", editorTarget.loadingLength);

                // Both step counts are held to 2..30.
                editorTarget.stepsHeight = EditorGUILayout.IntSlider("Steps Height", editorTarget.stepsHeight, 2, 30);
                editorTarget.stepsLength = EditorGUILayout.IntSlider("Steps Length", editorTarget.stepsLength, 2, 30);
            }
        }

        editorTarget.ropeWidth = EditorGUILayout.FloatField("Ropewidth", editorTarget.ropeWidth);
        // The rope material is shown only when cargo loading is on, and the chain material only
        // when vehicle loading is on. The rope width and color stay visible in every case.
        if (editorTarget.canLoadCargo)
        {
            editorTarget.ropeMaterial = EditorGUILayout.ObjectField("Rope Material", editorTarget.ropeMaterial, typeof(Material), true) as Material;
        }
        if (editorTarget.canLoadVehicles)
        {
            editorTarget.chainMaterial = EditorGUILayout.ObjectField("Chain Material", editorTarget.chainMaterial, typeof(Material), true) as Material;
        }              
        editorTarget.ropeColor = EditorGUILayout.ColorField("Rope Color", editorTarget.ropeColor);  
    }

    #region Private Methods
    private void Space()
    {
        EditorGUILayout.Space();
    }

    private void Splitter()
    {
        WbEditorSplitter.Splitter(WbEditorGUIColors.yellow, 1f);
    }

    private void SpaceSplitter()
    {
        EditorGUILayout.Space();
        WbEditorSplitter.Splitter(WbEditorGUIColors.yellow, 1f);
    }

    private void SplitterSpace()
    {
        WbEditorSplitter.Splitter(WbEditorGUIColors.yellow, 1f);
        EditorGUILayout.Space();
    }
    #endregion
}
