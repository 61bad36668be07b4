/*
 * Provides a custom Unity inspector for WbVehicle objects and their subclasses. Awake loads the
 * vehicle's serialized data from StreamingAssets, and OnEnable totals the rigidbody masses under
 * the vehicle. OnInspectorGUI draws foldable sections for general settings, vehicle data,
 * references, functions, inputs and camera targets, and writes every edited value straight back
 * onto the target. In the input section, getKeys gathers input definitions from child
 * WbVehicleComponents, groups them by descriptionID and picks one master definition per group.
 * setInputs and setInputById then copy each master back to the components; both need getKeys to
 * have run first.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;

/// <summary>
/// The second argument makes this inspector apply to classes derived from WbVehicle as well.
/// </summary>
[CustomEditor(typeof(WbVehicle), true)]
public class WbVehicleEditor : Editor
{
	/// <summary>
	/// The inspected vehicle, cast from Editor.target. It is set in Awake and set again in
	/// OnInspectorGUI if it is null.
	/// </summary>
	public WbVehicle editorTarget;
	/// <summary>
	/// The target's GameObject. getKeys and calculateVehicleFunctions search its hierarchy for
	/// components.
	/// </summary>
	private GameObject goTarget;
	/// <summary>
	/// The foldout flags are static, so their open or closed state is shared by every instance of
	/// this inspector and survives reselecting a vehicle.
	/// </summary>
	private static bool foldoutGeneral = false;
	private static bool foldoutVehicleData = false;
	private static bool foldoutReferences = false;
	private static bool foldoutFunctions = false;
	private static bool foldoutInput = false;
	private static bool foldoutCameraAndSeats = false;

	private static bool showDefaultInspector = false;

	/// <summary>
	/// Filled by getKeys with the WbVehicleComponents found under goTarget. setInputs, setInputById
	/// and the owner display in the input section all iterate over it.
	/// </summary>
	private List<WbVehicleComponent> allVehicleComponents = new List<WbVehicleComponent>();
	/// <summary>
	/// Maps each descriptionID to every input definition that uses it, in the order the components
	/// were found.
	/// </summary>
	private Dictionary<string, List<WbInputDefinition>> inputDictionary = new Dictionary<string, List<WbInputDefinition>>();
	/// <summary>
	/// Maps each descriptionID to the first definition in its inputDictionary group. That
	/// definition is the one edited in the inspector and copied out to the others.
	/// </summary>
	private Dictionary<string, WbInputDefinition> inputMaster = new Dictionary<string, WbInputDefinition>();

	/// <summary>
	/// Cached WbCameraTarget components. The list is only rebuilt by the Reload button, so targets
	/// added later stay hidden until it is pressed.
	/// </summary>
	private List<WbCameraTarget> cameraTargets;

	/// <summary>
	/// Rigidbody mass sums computed in OnEnable. The first includes inactive bodies and the second
	/// counts only active ones.
	/// </summary>
	float totalRigidbodyWeight = 0;
	float activeRigibodyWeight = 0;

	/// <summary>
	/// Runs before OnEnable, which relies on editorTarget being assigned here.
	/// </summary>
	public virtual void Awake()
	{
		editorTarget = target as WbVehicle;
		goTarget = editorTarget.gameObject;
		cameraTargets = new List<WbCameraTarget>(editorTarget.GetComponentsInChildren<WbCameraTarget>());

		// Vehicle data is only loaded for spawn types other than Item.
		if (editorTarget.vehicleSpawnType != WbVehicleSpawnType.Item)
		{
			// Builds the path to the data file without its extension, as
			// dataPath/StreamingAssets/Vehicles/Data/<VehicleID>. The ".vmd" extension is added at
			// the two uses below.
			string filePathWithoutExtension = Application.dataPath + Path.DirectorySeparatorChar + "StreamingAssets" + Path.DirectorySeparatorChar + "Vehicles/Data/" + editorTarget.VehicleID;
			if (File.Exists(filePathWithoutExtension + ".vmd"))
			{
				editorTarget.vehicleData = WbSerializeManager.Deserialize<WbVehicleData>(filePathWithoutExtension + ".vmd", true, false);
			}
			// This is checked apart from the file test, so data that is already on the target
			// still supplies vehicleFunctions when no file exists.
			if (editorTarget.vehicleData != null)
			{
				editorTarget.vehicleFunctions = editorTarget.vehicleData.vehicleFunctions;
			}
		}
	}

	/// <summary>
	/// Walks only the direct children of the vehicle. Rigidbodies on the root object itself are not
	/// counted.
	/// </summary>
	public void OnEnable()
	{
		// The sums are reset first, because OnEnable runs again each time the inspector is
		// re-enabled and would otherwise keep adding.
		totalRigidbodyWeight = 0;
		activeRigibodyWeight = 0;

		foreach (Transform child in editorTarget.transform)
		{
			foreach (Rigidbody body in child.GetComponentsInChildren<Rigidbody>(true))
			{
				totalRigidbodyWeight += body.mass;
			}
			foreach (Rigidbody body in child.GetComponentsInChildren<Rigidbody>(false))
			{
				activeRigibodyWeight += body.mass;
			}
		}
	}

	public override void OnInspectorGUI()
	{
		// Both references are resolved again here in case they are null when drawing starts, for
		// example when Awake has not run for this instance.
		if (editorTarget == null)
		{
			editorTarget = target as WbVehicle;
		}
		if (goTarget == null)
		{
			goTarget = editorTarget.gameObject;
		}

		EditorGUILayout.Space();
		Rect rect = EditorGUILayout.BeginVertical();
		// EditorGUI.ProgressBar takes a fraction, so a FillState of 0.25 fills a quarter of the
		// bar and its label reads "FillState: 25%".
		EditorGUI.ProgressBar(rect, editorTarget.FillState, "FillState: " + (editorTarget.FillState * 100) + "%");
		GUILayout.Space(20);
		EditorGUILayout.EndVertical();
		WbEditorSplitter.Splitter(WbEditorGUIColors.yellow, 1);

		EditorGUILayout.LabelField("Total Rigidbodys: " + totalRigidbodyWeight * 10000f + " kg");
		EditorGUILayout.LabelField("Active Rigidbodys: " + activeRigibodyWeight * 10000f + " kg");

		WbEditorSplitter.Splitter(WbEditorGUIColors.yellow, 1);

		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			foldoutGeneral = WbEditorGUI.Foldout(foldoutGeneral, "General Settings");
			if (foldoutGeneral)
			{
				editorTarget.functionSwitchMinSpeed = WbEditorGUI.FloatField("Switch Function max speed", editorTarget.functionSwitchMinSpeed);
				editorTarget.vehicleType = (WbVehicleType)EditorGUILayout.EnumPopup("Vehicle Type", editorTarget.vehicleType);
				editorTarget.canBeParented = EditorGUILayout.Toggle("Can be parented", editorTarget.canBeParented);
				// The property FillAmount is read as the shown value and the result is written to
				// the field fillAmount.
				editorTarget.fillAmount = WbEditorGUI.FloatField("Fill Amount (in m^3)", editorTarget.FillAmount);
				if (Application.isPlaying)
				{
					EditorGUILayout.LabelField("Current Fill Amount: " + editorTarget.CurrentFillAmount);
				}
			}
		}
		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			foldoutVehicleData = WbEditorGUI.Foldout(foldoutVehicleData, "VehicleData Settings");
			if (foldoutVehicleData)
			{
				// This section dereferences vehicleData without a null check, so it expects Awake
				// or earlier setup to have assigned it.
				editorTarget.vehicleData.vehicleName = WbEditorGUI.TextField("Vehicle Name", editorTarget.vehicleData.vehicleName);
				editorTarget.vehicleData.designer = WbEditorGUI.TextField("Vehicle Designer", editorTarget.vehicleData.designer);
				editorTarget.vehicleData.vehicleTechName = WbEditorGUI.TextField("Vehicle Tech Name", editorTarget.vehicleData.vehicleTechName);
				editorTarget.vehicleData.vehicleInfo = WbEditorGUI.TextField("Vehicle Info", editorTarget.vehicleData.vehicleInfo);
				editorTarget.vehicleData.vehicleCost = WbEditorGUI.IntField("Vehicle Cost", editorTarget.vehicleData.vehicleCost);
				editorTarget.vehicleData.vehicleDeliveryCost = WbEditorGUI.IntField("Vehicle Delivery Costs", editorTarget.vehicleData.vehicleDeliveryCost);
				editorTarget.vehicleData.vehicleSpawnType = WbVehicleSpawnType.Item;
				// The row width is taken from the screen width minus 60 pixels, so the preview
				// image field follows the inspector's width.
				EditorGUILayout.BeginHorizontal(GUILayout.Width(Screen.width - 60));
				editorTarget.vehicleData.previewImage = (Texture2D)EditorGUILayout.ObjectField("Preview Image", editorTarget.vehicleData.previewImage, typeof(Texture2D), true);
				EditorGUILayout.EndHorizontal();
			}
		}
		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			foldoutReferences = WbEditorGUI.Foldout(foldoutReferences, "References Settings");
			if (foldoutReferences)
			{
				editorTarget.vehicleControl = WbEditorGUI.ObjectField("Vehicle Control", editorTarget.vehicleControl, typeof(WbVehicleControl), true) as WbVehicleControl;
				editorTarget.vehicleVisuals = WbEditorGUI.ObjectField("Vehicle Visuals", editorTarget.vehicleVisuals, typeof(WbVehicleVisuals), true) as WbVehicleVisuals;
				editorTarget.vehicleInterior = WbEditorGUI.ObjectField("Vehicle Interior", editorTarget.vehicleInterior, typeof(WbVehicleInterior), true) as WbVehicleInterior;
				editorTarget.vehicleInput = WbEditorGUI.ObjectField("Vehicle Input", editorTarget.vehicleInput, typeof(WbVehicleInput), true) as WbVehicleInput;
				editorTarget.vehicleSound = WbEditorGUI.ObjectField("Vehicle Sound", editorTarget.vehicleSound, typeof(WbVehicleSound), true) as WbVehicleSound;
				editorTarget.syncVehicle = WbEditorGUI.ObjectField("Sync Vehicle", editorTarget.syncVehicle, typeof(WbSyncVehicle), true) as WbSyncVehicle;
				editorTarget.vehicleTrigger = WbEditorGUI.ObjectField("Vehicle Trigger", editorTarget.vehicleTrigger, typeof(BoxCollider), true) as BoxCollider;
				editorTarget.drivingParent = WbEditorGUI.ObjectField("Driving Parent", editorTarget.drivingParent, typeof(Transform), true) as Transform;
				editorTarget.componentsParent = WbEditorGUI.ObjectField("Components Parent", editorTarget.componentsParent, typeof(Transform), true) as Transform;
			}
		}
		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			foldoutFunctions = WbEditorGUI.Foldout(foldoutFunctions, "Functions Settings");
			if (foldoutFunctions)
			{
				GUI.color = Color.gray;
				// Rebuilding from the components replaces the whole function list, and with it any
				// rows edited by hand below.
				if (GUILayout.Button("Recalculate Functions", GUILayout.Height(20f)))
				{
					calculateVehicleFunctions();
				}
				GUI.color = Color.white;

				if (editorTarget.vehicleFunctions.Count > 0)
				{
					// If no function in the list has the main function's category, the main
					// category falls back to that of the first function. For example, a main
					// category of Hook with functions [ShovelLoader, DumpTruck] becomes
					// ShovelLoader.
					if (editorTarget.vehicleFunctions.Where((WbVehicleFunction function) => function.category == editorTarget.mainVehicleFunction.category).Count() <= 0)
					{
						editorTarget.mainVehicleFunction.category = editorTarget.vehicleFunctions[0].category;
					}

					EditorGUILayout.BeginHorizontal();
					editorTarget.mainVehicleFunction.category = WbEditorGUI.EnumPopup<WbVehicleFunctionCategory>("Main Vehicle Category", editorTarget.mainVehicleFunction.category);
					EditorGUILayout.EndHorizontal();

					WbEditorSplitter.Splitter(Color.white, 1);

					// The label width is narrowed so the three unlabeled columns fit in one row,
					// and it is set back to 0 (Unity's default) after the rows are drawn.
					EditorGUIUtility.labelWidth = 90f;
					using (new WbEditorGUIHorizontalBlock())
					{
						GUILayout.Space(25);
						EditorGUILayout.LabelField("Category");
						EditorGUILayout.LabelField("Subcategory");
						EditorGUILayout.LabelField("Working Height");
					}

					// Draws one row per function with a remove button, the category, the
					// subcategory and the working height.
					for (int i = 0; i < editorTarget.vehicleFunctions.Count; i++)
					{
						using (new WbEditorGUIHorizontalBlock())
						{
							if (WbEditorGUI.ButtonUnexpanded("x"))
							{
								bool lastElement = i == editorTarget.vehicleFunctions.Count - 1;
								editorTarget.vehicleFunctions.RemoveAt(i);
								if (lastElement)
									continue; // error if last element
							}
							editorTarget.vehicleFunctions[i].category = WbEditorGUI.EnumPopup<WbVehicleFunctionCategory>(string.Empty, editorTarget.vehicleFunctions[i].category);
							editorTarget.vehicleFunctions[i].subCategory = WbEditorGUI.EnumPopup<WbVehicleFunctionSubCategory>(string.Empty, editorTarget.vehicleFunctions[i].subCategory);
							// The stored height is clamped to 0–250 before it is shown, so a
							// stored 300 is written back as 250 even if the field is not touched.
							editorTarget.vehicleFunctions[i].workingHeight = WbEditorGUI.FloatField(string.Empty, Mathf.Clamp(editorTarget.vehicleFunctions[i].workingHeight, 0f, 250f));
						}
						// The main function's subcategory follows the rows whose category matches
						// it. When several rows match, the last one in the list wins.
						if (editorTarget.vehicleFunctions[i].category == editorTarget.mainVehicleFunction.category)
						{
							editorTarget.mainVehicleFunction.subCategory = editorTarget.vehicleFunctions[i].subCategory;
						}
					}
					EditorGUIUtility.labelWidth = 0f;

					GUI.color = Color.gray;
					if (GUILayout.Button("Add Vehicle Function", GUILayout.Height(20f)))
					{
						// Rows added here start as Basic with no subcategory and zero height. The
						// empty-list branch below uses the parameterless constructor instead.
						editorTarget.vehicleFunctions.Add(new WbVehicleFunction(WbVehicleFunctionCategory.Basic, WbVehicleFunctionSubCategory.None, 0f));
					}
					GUI.color = Color.white;

					GUI.color = Color.gray;
					if (GUILayout.Button("Set FillPlaneComponents", GUILayout.Height(20f)))
					{
						// GetComponentsInChildren without an argument skips inactive objects, so
						// only active fill plane components are stored.
						editorTarget.fillPlaneComponents = editorTarget.GetComponentsInChildren<WbFillPlaneComponent>();
					}
					GUI.color = Color.white;

					if (editorTarget.fillPlaneComponents != null && editorTarget.fillPlaneComponents.Length >= 0)
					{
						EditorGUILayout.LabelField("FillPlaneComponents Count: " + editorTarget.fillPlaneComponents.Length);
					}

				}
				else
				{
					EditorGUILayout.HelpBox("No Vehicle Functions Found or Vehicle is not init", MessageType.Error);
					GUI.color = Color.gray;
					if (GUILayout.Button("Add Vehicle Function", GUILayout.Height(20f)))
					{
						editorTarget.vehicleFunctions.Add(new WbVehicleFunction());
					}
					GUI.color = Color.white;
				}
			}
		}
		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			foldoutInput = WbEditorGUI.Foldout(foldoutInput, "Input Settings");
			if (foldoutInput)
			{
				EditorGUILayout.HelpBox("List of all WbVehicleComponents that have any input definitions, grouped by DescriptionID. Set this value for each Component manualy!!", MessageType.Info, true);
				GUI.color = Color.gray;
				using (new WbEditorGUIHorizontalBlock(GUI.skin.box))
				{
					if (WbEditorGUI.ButtonUnexpanded("Get Inputs"))
					{
						getKeys();
					}
					if (WbEditorGUI.ButtonUnexpanded("Apply for all Inputs"))
					{
						// Runs once for each master entry. Each pass refreshes the grouped lists
						// and then pushes that entry's definition to every component using its id.
						foreach (KeyValuePair<string, WbInputDefinition> item in inputMaster)
						{
							setInputs();
							setInputById(item.Value.descriptionID);
						}
					}
					if (WbEditorGUI.ButtonUnexpanded("Clear Inputs"))
					{
						// Clears inputDictionary and inputMaster but leaves allVehicleComponents
						// alone. Because inputMaster is then empty, the check below calls getKeys
						// again on the next draw while this section is open.
						inputDictionary.Clear();
						inputDictionary = new Dictionary<string, List<WbInputDefinition>>();
						inputMaster.Clear();
					}
				}
				GUI.color = Color.white;
				// GetEnumerator().MoveNext() is false only for an empty dictionary, so inputs are
				// gathered automatically the first time the section is drawn. If there are still
				// no definitions, getKeys runs again on every draw.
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
					// Each entry's Value is the actual definition object held by the first
					// component. Edits made here change that component's definition directly,
					// while the frame title keeps showing the old key until getKeys runs again.
					foreach (KeyValuePair<string, WbInputDefinition> input in inputMaster)
					{
						WbEditorGUI.BeginFrameBox(input.Key, null);
						input.Value.descriptionID = EditorGUILayout.TextField("Unique Descriptor", input.Value.descriptionID);
						// The primary key is shown in red unless its text exactly matches a
						// KeyCode enum name.
						if (!IsKeyCode(input.Value.defaultKeyCodeP))
						{
							GUI.color = Color.red;
						}
						input.Value.defaultKeyCodeP = EditorGUILayout.TextField("Primary Key", input.Value.defaultKeyCodeP);
						GUI.color = Color.white;
						input.Value.defaultKeyCodeS = EditorGUILayout.TextField("Secondary Key", input.Value.defaultKeyCodeS);
						GUI.color = Color.white;
						input.Value.inputHelpIcon = (WbInputHelpIcon)EditorGUILayout.EnumPopup("Icon", input.Value.inputHelpIcon);
						GUI.enabled = false;
						// Lists, read-only, each component that holds this very definition object,
						// matched by reference rather than by descriptionID.
						foreach (WbVehicleComponent component in allVehicleComponents)
						{
							foreach (WbInputDefinition inputDefinition in component.inputDefinitions)
							{
								if (inputDefinition == input.Value)
								{
									WbEditorGUI.ObjectField<WbVehicleComponent>("Component", component, true);
									break;
								}
							}
						}
						GUI.enabled = true;
						GUI.color = Color.green;
						// Applies only this entry. The id passed is the descriptionID as currently
						// edited, which may differ from the dictionary key.
						if (WbEditorGUI.ButtonUnexpanded("Apply by DescId"))
						{
							setInputs();
							setInputById(input.Value.descriptionID);
						}
						GUI.color = Color.white;
						WbEditorGUI.EndFrameBox(true);
					}
				}
			}
		}

		using (new WbEditorGUIVerticalBlock(GUI.skin.box, GUILayout.ExpandWidth(true)))
		{
			foldoutCameraAndSeats = WbEditorGUI.Foldout(foldoutCameraAndSeats, "Camera & Seat Settings");
			if (foldoutCameraAndSeats)
			{
				editorTarget.driverSeat = EditorGUILayout.ObjectField("Driver Seat", editorTarget.driverSeat, typeof(Transform), true) as Transform;
				editorTarget.passengerSeat = EditorGUILayout.ObjectField("Passenger Seat", editorTarget.passengerSeat, typeof(Transform), true) as Transform;
				// The function seat field is hidden while the toggle below makes it the same as
				// the driver seat.
				if (!editorTarget.functionSeatEqualsDriverSeat)
				{
					editorTarget.functionSeat = EditorGUILayout.ObjectField("Function Seat", editorTarget.functionSeat, typeof(Transform), true) as Transform; ;
				}
				editorTarget.functionSeatEqualsDriverSeat = EditorGUILayout.Toggle("FunctionSeat = DriverSeat", editorTarget.functionSeatEqualsDriverSeat);
				editorTarget.isSingleSeat = EditorGUILayout.Toggle("Is Single Seat", editorTarget.isSingleSeat);

				EditorGUILayout.Space();
				editorTarget.vehicleExitOnBothSides = EditorGUILayout.Toggle("Exit on both sides", editorTarget.vehicleExitOnBothSides);
				editorTarget.vehicleExitOffset = EditorGUILayout.Vector3Field("Exit Offset", editorTarget.vehicleExitOffset);

				EditorGUILayout.Space();
				EditorGUILayout.Space();
				GUI.color = Color.gray;
				if (WbEditorGUI.ButtonUnexpanded("Reload Cameratargets"))
				{
					cameraTargets.Clear();
					cameraTargets = new List<WbCameraTarget>(editorTarget.GetComponentsInChildren<WbCameraTarget>());
				}
				GUI.color = Color.white;

				foreach (WbCameraTarget camera in cameraTargets)
				{
					// The frame title is built before the fields below are edited, so a changed
					// name or group shows in the title from the next draw on.
					WbEditorGUI.BeginFrameBox(camera.cameraName + " (Mode: " + camera.functionGroup.ToString() + ")", null);
					camera.cameraName = EditorGUILayout.TextField("Camera Name", camera.cameraName);
					camera.cameraType = (WbCameraType)EditorGUILayout.EnumPopup("Camera Type", camera.cameraType);

					camera.functionGroup = (WbVehicleFunctionGroup)EditorGUILayout.EnumPopup("Function Group", camera.functionGroup);

					// The slider limits the field of view to 20–100. A stored value outside that
					// range is clamped once the slider is drawn.
					camera.fieldOfView = EditorGUILayout.Slider("Field of View - " + camera.fieldOfView, camera.fieldOfView, 20f, 100f);
					WbEditorGUI.EndFrameBox(true);
				}
			}
		}

	}

	/// <summary>
	/// Pushes the master definition for one id to every component definition that carries that id,
	/// and decides which component registers the tooltip.
	/// </summary>
	private void setInputById(string id)
	{
		// The emptiness test uses inputDictionary rather than inputMaster. Both are filled
		// together by getKeys, so this works as a "getKeys has run" check.
		if (!inputDictionary.GetEnumerator().MoveNext())
		{
			Debug.LogError("No VehicleInputs found! Missing VehicleComponents?");
		}
		else
		{
			bool foundOne = false;
			foreach (WbVehicleComponent component in allVehicleComponents)
			{
				foreach (WbInputDefinition inputDefinition in component.inputDefinitions)
				{
					// If the id is not a key in inputMaster, which can happen after it was edited
					// in the inspector, nothing is applied and no error is logged.
					if (inputMaster.ContainsKey(id) && inputDefinition.descriptionID == id)
					{
						// Each match clears its tooltip anchor and turns off tooltip registration
						// first. Only the first match turns registration back on, so with three
						// components sharing "Lift" just the first has registerTooltip set to
						// true.
						component.tooltipAnchor = null;
						component.registerTooltip = false;
						component.setInputDefinitions(id, inputMaster[id]);
						if (foundOne)
							continue;
						component.registerTooltip = true;
						foundOne = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Overwrites each slot of a matching inputDictionary group with the master definition. The
	/// component lists themselves are left untouched; setInputById delivers the values to the
	/// components.
	/// </summary>
	private void setInputs()
	{
		if (!inputDictionary.GetEnumerator().MoveNext())
		{
			Debug.LogError("No VehicleInputs found! Missing VehicleComponents?");
		}
		else
		{
			foreach (WbVehicleComponent component in allVehicleComponents)
			{
				foreach (WbInputDefinition inputDefinition in component.inputDefinitions)
				{
					string id = inputDefinition.descriptionID;
					if (inputMaster.ContainsKey(id))
					{
						// inputDictionary[id] is always present here, because inputMaster keys are
						// copied from inputDictionary in getKeys.
						for (int i = 0; i < inputDictionary[id].Count; i++)
						{
							inputDictionary[id][i] = inputMaster[id];
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Rebuilds both input maps from the current hierarchy. Component A with {"Lift","Horn"} and
	/// component B with {"Lift"} give Lift→[A.Lift, B.Lift] and Horn→[A.Horn], and the masters are
	/// A.Lift and A.Horn.
	/// </summary>
	private void getKeys()
	{
		allVehicleComponents.Clear();
		// GetComponentsInChildren without an argument skips inactive objects, so components on
		// disabled children are not included.
		allVehicleComponents = new List<WbVehicleComponent>(goTarget.GetComponentsInChildren<WbVehicleComponent>());
		inputDictionary.Clear();
		inputDictionary = new Dictionary<string, List<WbInputDefinition>>();

		foreach (WbVehicleComponent component in allVehicleComponents)
		{
			// Each component's definitions are initialized before they are read, so the list below
			// reflects its current setup.
			component.initInputDefinitions();
			foreach (WbInputDefinition inputDefinition in component.inputDefinitions)
			{
				if (inputDictionary.ContainsKey(inputDefinition.descriptionID))
				{
					inputDictionary[inputDefinition.descriptionID].Add(inputDefinition);
				}
				else
				{
					List<WbInputDefinition> list = new List<WbInputDefinition>();
					list.Add(inputDefinition);
					inputDictionary.Add(inputDefinition.descriptionID, list);
				}
			}
		}
		inputMaster.Clear();
		foreach (KeyValuePair<string, List<WbInputDefinition>> item in inputDictionary)
		{
			// Every group holds at least one definition, because a list is only created while
			// adding its first entry.
			inputMaster.Add(item.Key, item.Value[0]);
		}

		// The array is only resized when the vehicle is active in the hierarchy, the array already
		// exists and its length differs from the master count. The new array's elements are all
		// null.
		if (editorTarget.transform.gameObject.activeInHierarchy && editorTarget.euroControlInputs != null && editorTarget.euroControlInputs.Length != inputMaster.Count)
		{
			editorTarget.euroControlInputs = new WbInputDefinition[inputMaster.Count];
		}
	}

	/// <summary>
	/// Clears the function list and adds one entry for each kind of component found under the
	/// vehicle, checked in a fixed order. A concrete drum adds two entries, ConcreteMixer then
	/// DumpTruck.
	/// </summary>
	private void calculateVehicleFunctions()
	{
		editorTarget.vehicleFunctions.Clear();

		// GetComponentInChildren returns only one match and skips inactive objects, so several
		// hooks still give a single Hook entry.
		WbHookComponent hook = goTarget.GetComponentInChildren<WbHookComponent>();
		if (hook != null)
		{
			editorTarget.vehicleFunctions.Add(new WbVehicleFunction(WbVehicleFunctionCategory.Hook, WbVehicleFunctionSubCategory.None, 0.0f));
		}

		WbShovel2 shovel = goTarget.GetComponentInChildren<WbShovel2>();
		if (shovel != null)
		{
			editorTarget.vehicleFunctions.Add(new WbVehicleFunction(WbVehicleFunctionCategory.ShovelLoader, WbVehicleFunctionSubCategory.None, 0.0f));
		}

		WbConcreteDrumComponent drum = goTarget.GetComponentInChildren<WbConcreteDrumComponent>();
		if (drum != null)
		{
			editorTarget.vehicleFunctions.Add(new WbVehicleFunction(WbVehicleFunctionCategory.ConcreteMixer, WbVehicleFunctionSubCategory.None, 0.0f));
			editorTarget.vehicleFunctions.Add(new WbVehicleFunction(WbVehicleFunctionCategory.DumpTruck, WbVehicleFunctionSubCategory.None, 0.0f));
		}

		WbConcreteFlowComponent flowComp = goTarget.GetComponentInChildren<WbConcreteFlowComponent>();
		if (flowComp != null)
		{
			editorTarget.vehicleFunctions.Add(new WbVehicleFunction(WbVehicleFunctionCategory.ConcretePump, WbVehicleFunctionSubCategory.None, 0.0f));
		}

		WbPlattMakerComponent plattMaker = goTarget.GetComponentInChildren<WbPlattMakerComponent>();
		if (plattMaker != null)
		{
			editorTarget.vehicleFunctions.Add(new WbVehicleFunction(WbVehicleFunctionCategory.PlatformCrane, WbVehicleFunctionSubCategory.None, 0.0f));
		}

		WbCargoLoadingComponent cargo = goTarget.GetComponentInChildren<WbCargoLoadingComponent>();
		if (cargo != null)
		{
			editorTarget.vehicleFunctions.Add(new WbVehicleFunction(WbVehicleFunctionCategory.CargoLoader, WbVehicleFunctionSubCategory.None, 0.0f));
		}

		WbLoadComponent load = goTarget.GetComponentInChildren<WbLoadComponent>();
		if (load != null)
		{
			editorTarget.vehicleFunctions.Add(new WbVehicleFunction(WbVehicleFunctionCategory.DumpTruck, WbVehicleFunctionSubCategory.None, 0.0f));
		}

		WbDrillingComponent drillComp = goTarget.GetComponentInChildren<WbDrillingComponent>();
		if (drillComp != null)
		{
			editorTarget.vehicleFunctions.Add(new WbVehicleFunction(WbVehicleFunctionCategory.Drilling, WbVehicleFunctionSubCategory.None, 0.0f));
		}

		WbHeavyDutyComponent heavyComp = goTarget.GetComponentInChildren<WbHeavyDutyComponent>();
		if (heavyComp != null)
		{
			editorTarget.vehicleFunctions.Add(new WbVehicleFunction(WbVehicleFunctionCategory.Drilling, WbVehicleFunctionSubCategory.None, 0.0f));
		}

		// copy the first device to MainVehicleFunction
		if (editorTarget.vehicleFunctions.Count > 0)
			editorTarget.mainVehicleFunction = new WbVehicleFunction(editorTarget.vehicleFunctions[0].category, WbVehicleFunctionSubCategory.None, 0.0f);
	}

	/// <summary>
	/// Probes the legacy Input manager. It returns false when GetAxis throws a UnityException,
	/// which Unity does for axis names that are not defined.
	/// </summary>
	private bool IsAxisAvailable(string axisName)
	{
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

	/// <summary>
	/// Works like IsAxisAvailable for key names. A UnityException from GetKey means the name is not
	/// recognized.
	/// </summary>
	private bool IsKeyAvailable(string keyName)
	{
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

	private bool IsKeyCode(string keyCode)
	{
		// Enum.IsDefined with a string is case-sensitive and needs the exact enum name, so "Space"
		// passes and "space" does not.
		return System.Enum.IsDefined(typeof(KeyCode), keyCode);
	}
}
