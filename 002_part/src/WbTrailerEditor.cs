/*
 * Custom Unity inspector for trailer objects. It loads and saves the trailer's vehicle data file,
 * shows summed rigidbody masses and edits input definitions shared by the trailer's vehicle
 * components. OnEnable totals the masses once, using the target that Awake stores. OnInspectorGUI
 * redraws the buttons, labels and input foldout on every GUI pass, then hands over to the default
 * inspector. Input editing runs in a fixed order: getKeys fills allVehicleComponents,
 * inputDictionary and inputMaster, the text fields edit the inputMaster entries in place, and
 * setInputs with setInputById push an edited definition to every component carrying that
 * description ID.
 */
using UnityEngine;
using UnityEditor;
using System.IO;
using System.Collections.Generic;
using System;

[CustomEditor(typeof(WbTrailer), true)]
public class WbTrailerEditor : Editor
{

    /// <summary>
    /// Assigned in Awake and fetched again in OnInspectorGUI if still null. OnEnable reads its
    /// transform without a null check, so it depends on Awake having run first.
    /// </summary>
    public WbTrailer editorTarget;
    private GameObject goTarget;

    /// <summary>
    /// Sums of Rigidbody.mass over the target's children. The first also counts inactive objects,
    /// the second only active ones. Both are filled once in OnEnable, so later changes show only
    /// after the inspector is enabled again.
    /// </summary>
    private float totalRigidbodyWeight;
    private float activeRigibodyWeight;

    /// <summary>
    /// Static, so the Input Settings foldout state is shared by every inspector of this type rather
    /// than kept per trailer.
    /// </summary>
    public static bool foldoutInputs = false;

    /// <summary>
    /// Caches rebuilt by getKeys: the components found under the trailer, their input definitions
    /// grouped by descriptionID, and in inputMaster the first definition of each group.
    /// </summary>
    private List<WbVehicleComponent> allVehicleComponents = new List<WbVehicleComponent>();
    private Dictionary<string, List<WbInputDefinition>> inputDictionary = new Dictionary<string, List<WbInputDefinition>>();
    /// <summary>
    /// Holds the same objects as the first entries of each inputDictionary group, so editing a
    /// master in the text fields changes the definition inside the first component found.
    /// </summary>
    private Dictionary<string, WbInputDefinition> inputMaster = new Dictionary<string, WbInputDefinition>();

    public void OnEnable()
    {


        totalRigidbodyWeight = 0f;
        activeRigibodyWeight = 0f;

        // Only the children are walked, so a Rigidbody on the trailer root itself is not counted.
        // Each child's GetComponentsInChildren covers the child and all its descendants.
        foreach (Transform child in editorTarget.transform)
        {
            foreach (Rigidbody r in child.GetComponentsInChildren<Rigidbody>(true))
            {
                totalRigidbodyWeight += r.mass;
            }
            foreach (Rigidbody r in child.GetComponentsInChildren<Rigidbody>(false))
            {
                activeRigibodyWeight += r.mass;
            }


        }

    }

    public virtual void Awake()
    {
        editorTarget = (WbTrailer)target;
        goTarget = editorTarget.gameObject;
    }

    public override void OnInspectorGUI()
    {
        // Fall back to the target while the fields are still null, so the rest of the method can
        // dereference them.
        if (editorTarget == null) { editorTarget = (WbTrailer)target; }
        if (goTarget == null) { goTarget = editorTarget.gameObject; }

        using (new WbEditorGUIHorizontalBlock())
        {//BUTTONS

            EditorGUILayout.Space();

            if (GUILayout.Button("Load Vehicle Data", GUILayout.Height(20)))
            {
                // Resolves under the project's Assets folder; e.g. VehicleID "TR01" loads
                // Assets/StreamingAssets/Vehicles/Data/TR01.vmd.
                string path = Application.dataPath + Path.DirectorySeparatorChar + "StreamingAssets" + Path.DirectorySeparatorChar + "Vehicles/Data/" + editorTarget.VehicleID;

                editorTarget.vehicleData = WbSerializeManager.Deserialize<WbVehicleData>(path + ".vmd");
                // vehicleFunctions is copied out of the loaded data so the inspector edits it on
                // the trailer; Save copies it back.
                editorTarget.vehicleFunctions = editorTarget.vehicleData.vehicleFunctions;

            }

            if (GUILayout.Button("Save Trailer Data", GUILayout.Height(20)))
            {
                string path = Application.dataPath + Path.DirectorySeparatorChar + "StreamingAssets" + Path.DirectorySeparatorChar + "Vehicles/Data/" + editorTarget.VehicleID;
                // Each field set below is taken from the trailer and overrides the loaded value;
                // fields not listed keep what was loaded. Writing data back to vehicleData keeps
                // the changes even if WbVehicleData is a value type.
                WbVehicleData data = editorTarget.vehicleData;
                data.vehicleID = editorTarget.VehicleID;
                // vehicleTrigger must be assigned, since its center and size are read directly.
                data.boundsCenter = editorTarget.vehicleTrigger.center;
                data.boundsSize = editorTarget.vehicleTrigger.size;
                // Preview names derive from the ID, e.g. "TR01" gives TR01.png and TR01Thumb.png.
                data.vehiclePreviewName = editorTarget.VehicleID + ".png";
                data.vehiclePreviewThumbnailName = editorTarget.VehicleID + "Thumb.png";
                data.vehicleFunctions = editorTarget.vehicleFunctions;
                data.vehicleSpawnType = editorTarget.vehicleSpawnType;
                editorTarget.vehicleData = data;
                WbSerializeManager.Serialize(editorTarget.vehicleData, path + ".vmd", useOnlyBinary: false);
            }

            EditorGUILayout.Space();
        }

        EditorGUILayout.Space();

        GUILayout.Space(20);
        // The summed mass is multiplied by 10000 before display, so a total Rigidbody.mass of 0.25
        // shows as 2500 kg.
        EditorGUILayout.LabelField("Total Rigidbodys: " + totalRigidbodyWeight * 10000f + " kg");
        EditorGUILayout.LabelField("Active Rigidbodys: " + activeRigibodyWeight * 10000f + " kg");

        EditorGUILayout.Space();

        WbEditorSplitter.Splitter(WbEditorGUIColors.yellow);

        EditorGUILayout.Space();

            // The rect of this vertical group lets the splitter be drawn along it. The group must
            // be closed by the EndVertical after the foldout, or GUILayout's begin and end calls
            // no longer pair up.
            Rect r = EditorGUILayout.BeginVertical();

            WbEditorSplitter.Splitter(r, WbEditorGUIColors.darcBlue);

            // GUI.color tints every control drawn after it, which is why each colour change below
            // is followed by a reset to white.
            GUI.color = Color.green;
            foldoutInputs = WbEditorGUI.Foldout(foldoutInputs, "Input Settings");

            GUI.color = Color.white;
            if (foldoutInputs)
            {
                EditorGUILayout.HelpBox("List of all WbVehicleComponents that have any input definitions, grouped by DescriptionID. Set this value for each Component manualy!!", MessageType.Info);

                GUI.color = Color.gray;
                using (new WbEditorGUIHorizontalBlock(GUI.skin.box))
                {
                    if (WbEditorGUI.ButtonUnexpanded("Get Inputs"))
                    {
                        getKeys();
                    }

                    if (WbEditorGUI.ButtonUnexpanded("Apply for all Inputs"))
                    {
                        // Runs setInputs and setInputById once per group. Each call passes the
                        // definition's current descriptionID, not the dictionary key, and
                        // setInputById acts only when that ID is still a key. A group whose ID was
                        // edited is therefore skipped until Get Inputs rebuilds the keys.
                        foreach (KeyValuePair<string, WbInputDefinition> input in inputMaster)
                        {
                            setInputs();
                            setInputById(input.Value.descriptionID);
                        }
                    }
                }

                GUI.color = Color.white;

                // GetEnumerator().MoveNext() is false only for an empty dictionary, so the
                // components are scanned automatically on each GUI pass while no inputs are known.
                if (!inputMaster.GetEnumerator().MoveNext())
                {
                    getKeys();
                }

                if (!inputMaster.GetEnumerator().MoveNext())
                {
                    EditorGUILayout.HelpBox("No VehicleInputs found! Missing VehicleComponents?", MessageType.Error);
                }
                else
                {
                    foreach (KeyValuePair<string, WbInputDefinition> input in inputMaster)
                    {
                        WbEditorGUI.BeginFrameBox(input.Key);

                        // Editing the ID changes the definition object but not the inputMaster key
                        // shown as the frame title; the key is renewed only by the next getKeys.
                        input.Value.descriptionID = EditorGUILayout.TextField("Description ID", input.Value.descriptionID);

                        // Enum.IsDefined with a string matches KeyCode member names exactly and
                        // case-sensitively, e.g. "Space" passes and "space" turns the field red.
                        // The alternate key is not checked.
                        if (!IsKeyCode(input.Value.defaultKeyCodeP))
                        {
                            GUI.color = Color.red;
                        }
                        input.Value.defaultKeyCodeP = EditorGUILayout.TextField("Keycode Name", input.Value.defaultKeyCodeP);
                        GUI.color = Color.white;

                        input.Value.defaultKeyCodeS = EditorGUILayout.TextField("Alt Keycode Name", input.Value.defaultKeyCodeS);
                        GUI.color = Color.white;

                        GUI.color = Color.green;
                        if (WbEditorGUI.ButtonUnexpanded("Apply by DescId"))
                        {
                            setInputs();
                            setInputById(input.Value.descriptionID);
                        }
                        GUI.color = Color.white;
                        WbEditorGUI.EndFrameBox();

                        EditorGUILayout.Space();
                    }
                }
                EditorGUILayout.Space();
            }

            EditorGUILayout.EndVertical();

        WbEditorSplitter.Splitter(WbEditorGUIColors.yellow);

        EditorGUILayout.Space();

        base.OnInspectorGUI();
    }

    private void setInputs()
    {
        // Needs the caches filled by getKeys; with an empty inputDictionary it only logs an error.
        if (!inputDictionary.GetEnumerator().MoveNext())
        {
            Debug.LogError("No VehicleInputs found! Missing VehicleComponents?");
        }
        else
        {

            foreach (WbVehicleComponent component in allVehicleComponents)
            {
                // For each definition whose ID has a master, every entry of that ID's group list
                // is set to the master object. The replacement repeats once per matching
                // definition with the same result. Only the group lists are rewritten here; the
                // components receive the master through setInputById.
                foreach (WbInputDefinition input in component.inputDefinitions)
                {
                    string descriptionID = input.descriptionID;
                    if (inputMaster.ContainsKey(descriptionID))
                    {
                        for (int i = 0; i < inputDictionary[descriptionID].Count; i++)
                        {
                            inputDictionary[descriptionID][i] = inputMaster[descriptionID];
                        }
                    }
                }
            }
        }
    }

    private void getKeys()
    {
        // Both caches are replaced wholesale. GetComponentsInChildren without includeInactive
        // includes the trailer's own components but leaves out those on inactive objects.
        allVehicleComponents.Clear();
        allVehicleComponents = new List<WbVehicleComponent>(goTarget.GetComponentsInChildren<WbVehicleComponent>());

        inputDictionary.Clear();
        inputDictionary = new Dictionary<string, List<WbInputDefinition>>();

        foreach (WbVehicleComponent childComponent in allVehicleComponents)
        {

            // Called before inputDefinitions is read, so grouping sees whatever it prepares.
            childComponent.initInputDefinitions();

            foreach (WbInputDefinition input in childComponent.inputDefinitions)
            {


                List<WbInputDefinition> list;

                // Groups by descriptionID in scan order, e.g. two components each defining "brake"
                // give inputDictionary["brake"] two entries, the first component's first.
                if (inputDictionary.ContainsKey(input.descriptionID))
                {
                    list = inputDictionary[input.descriptionID];
                    list.Add(input);
                    inputDictionary[input.descriptionID] = list;
                }
                else
                {
                    list = new List<WbInputDefinition>();
                    list.Add(input);
                    inputDictionary.Add(input.descriptionID, list);
                }
            }
        }


        inputMaster.Clear();

        foreach (KeyValuePair<string, List<WbInputDefinition>> input in inputDictionary)
        {
            // The first definition found for each ID becomes the master. Every group has at least
            // one entry, because a list is only created when a definition is added to it.
            inputMaster.Add(input.Key, input.Value[0]);
        }
    }



    private bool IsKeyCode(string keyCode)
    {
        return Enum.IsDefined(typeof(KeyCode), keyCode);
    }

    private bool IsAxisAvailable(string axisName)
    {
        // True unless the lookup throws a UnityException. The returned axis value is discarded,
        // and other exception types are not caught.
        try
        {
            Input.GetAxis(axisName);
            return true;
        }
        catch (UnityException)
        {
            return false;
        }
    }

    private bool IsKeyAvailable(string keyName)
    {
        // Same check for a named key, through Input.GetKey.
        try
        {
            Input.GetKey(keyName);
            return true;
        }
        catch (UnityException)
        {
            return false;
        }
    }

    private void setInputById(string id)
    {
        if (!inputDictionary.GetEnumerator().MoveNext())
        {
            Debug.LogError("No VehicleInputs found! Missing VehicleComponents?");
        }
        else
        {
            // Before setInputDefinitions applies the master, each matching component has its
            // tooltip anchor cleared and registration switched off. Registration is switched back
            // on only at the first match found, in component order and then definition order.
            bool firstRegistered = false;

            foreach (WbVehicleComponent component in allVehicleComponents)
            {
                foreach (WbInputDefinition input in component.inputDefinitions)
                {
                    if (inputMaster.ContainsKey(id))
                    {
                        if (input.descriptionID == id)
                        {
                            component.tooltipAnchor = null;
                            component.registerTooltip = false;
                            component.setInputDefinitions(id, inputMaster[id]);

                            if (!firstRegistered)
                            {
                                component.registerTooltip = true;
                                firstRegistered = true;
                            }
                        }
                    }
                }
            }
        }
    }
}
