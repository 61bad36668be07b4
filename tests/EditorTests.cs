/*
 * Drives the vehicle editor through host, which takes command strings (menu, create, add, select,
 * click, set, inspect, tree, window, pref) and returns their text. The tests then check that text
 * and the scene objects read back through Host.find. Window controls are addressed by their number
 * in the window output, such as #2 or #8, or by their label, so a change in what a window draws,
 * or in its order, shifts these tests.
 */
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;

public class EditorTests : ProjectTest {
	[Fact]
	public void templateHoldsTheWholeVehicle() {
		string tree = host("menu VehicleEditor/Add new Mod Template", "tree newModVehicle");
		Assert.Contains("Driving [Default]: Transform, Rigidbody, WbVehicleInput, WbVehicleControl, WbVehicleVisuals, WbVehicleSound, WbVehicleSkidmarks", tree);
		Assert.Contains("InteractionTrigger [CharacterTrigger]: Transform, BoxCollider, WbContextTriggerVehicle", tree);
		Assert.Contains("FL_WheelCol [Default]: Transform, WheelCollider, WbVehicleWheel", tree);
		// Assert.Same requires wheelFL to be the very WbVehicleWheel on the FL collider, not
		// merely an equal one.
		Assert.Same(Host.find("newModVehicle/Driving").GetComponent<WbVehicleControl>().wheelFL, Host.find("newModVehicle/Driving/Wheels/F_Axis/FL_WheelCol").GetComponent<WbVehicleWheel>());
		Assert.Equal("Skidmarks", Host.find("newModVehicle/Driving").GetComponent<WbVehicleSkidmarks>().skidmarkMaterial.name);
		// Each wheel mesh stands on the side of its wheel collider.
		foreach (string w in new[] { "FL", "FR", "RL", "RR" })
			Assert.Equal(System.Math.Sign(Host.find("newModVehicle/Driving/Wheels/" + w[0] + "_Axis/" + w + "_WheelCol").transform.position.x),
				System.Math.Sign(Host.find("newModVehicle/Driving/Mesh/Wheels/" + w + "_Wheel_Pivot").transform.position.x));
	}

	[Fact]
	public void samplesInstantiateAndSkyIsAddedOnce() {
		// One host call runs all four sample menus. The roots must come out in that order, each a
		// clone at the world origin.
		host("menu VehicleEditor/Samples/Add Mod Sample (Concrete Mixer)", "menu VehicleEditor/Samples/Add Mod Sample (Excavator)",
			"menu VehicleEditor/Samples/Add Mod Sample (Old little flatbed)", "menu VehicleEditor/Samples/Add Mod Sample (Tower Crane)");
		Assert.Equal(new[] { "ConcreteMixer(Clone)", "Excavator(Clone)", "wbOldLittleFlatbed(Clone)", "Crane(Clone)" }, GameObject.roots.Select(g => g.name));
		Assert.All(GameObject.roots, g => Assert.Equal(Vector3.zero, g.transform.position));
		// Add Sky runs twice, yet only one SetupLux may exist, and no object named Sky may show in
		// the tree.
		host("menu VehicleEditor/Add Sky", "menu VehicleEditor/Add Sky");
		Assert.Single(Object.FindObjectsOfType<SetupLux>());
		Assert.DoesNotContain("Sky", host("tree"));
	}

	[Fact]
	public void checkModListsErrorsAndSelectsTheirObject() {
		Assert.Contains("Dialog 'No Vehicle selected!'", host("create plain", "select plain", "menu VehicleEditor/Check Mod for Errors"));
		host("menu VehicleEditor/Add new Mod Template", "create newModVehicle/Extra", "add newModVehicle/Extra BoxCollider", "select newModVehicle",
			"menu VehicleEditor/Check Mod for Errors");
		Assert.Contains("Collider with default layer detected", host("window"));
		// Control #2 of the error window must select the object the error names, here Extra.
		host("click #2");
		Assert.Equal(Host.find("newModVehicle/Extra"), Selection.activeGameObject);
	}

	[Fact]
	public void checkModFixesWhatItCan() {
		host("menu VehicleEditor/Add new Mod Template");
		GameObject vehicle = Host.find("newModVehicle");
		BoxCollider trigger = Host.find("newModVehicle/Driving/VehicleTrigger").GetComponent<BoxCollider>();
		trigger.isTrigger = false;
		// A hook and its movement component among the vehicle's parts, at the same priority.
		host("create newModVehicle/Components/Hook", "add newModVehicle/Components/Hook WbHookComponent", "create newModVehicle/Components/Arm", "add newModVehicle/Components/Arm WbHookMovementComponent");
		WbHookComponent hook = Host.find("newModVehicle/Components/Hook").GetComponent<WbHookComponent>();
		// Both components get the same function group, and their priorities stay at 0, as the
		// expected message shows.
		hook.functionGroup = Host.find("newModVehicle/Components/Arm").GetComponent<WbHookMovementComponent>().functionGroup = WbVehicleFunctionGroup.Function;
		// With false, CheckMod reports the errors, changes nothing and is expected to return true.
		// With true it must repair both faults: the trigger becomes a trigger and the hook's
		// priority rises from 0 to 1, and it then returns false.
		Assert.True(WbModExporterEditor.CheckMod(vehicle, false));
		Assert.Contains("WbVehicleTrigger: Box collider 'is Trigger' is disabled but should be enabled.", WbModExporterEditor.errors);
		Assert.Contains("WbHookComponent: Component priority (0) has to be higher the component priority of WbHookMovementComponent (0).", WbModExporterEditor.errors);
		Assert.False(trigger.isTrigger);
		Assert.False(WbModExporterEditor.CheckMod(vehicle, true));
		Assert.True(trigger.isTrigger);
		Assert.Equal(1, hook.componentPriority);
	}

	[Fact]
	public void componentsListSortsAndEditsPriorities() {
		string window = host("menu VehicleEditor/Add new Mod Template", "select newModVehicle", "menu VehicleEditor/Components List", "window", "click Get VehicleData from Selection", "click Vehicles");
		Assert.Contains("newModVehicle", window);
		Assert.Contains("#7 Button 'WbVehicleComponentRoot (Components)'", host("click vehicleName"));
		// #8 is the control after the root's button at #7, its priority field, as the next
		// assertion confirms.
		host("set #8 50");
		Assert.Equal(50, Host.find("newModVehicle/Components").GetComponent<WbVehicleComponentRoot>().componentPriority);
		// After sorting, the root with priority 50 is drawn at #29 instead of #7.
		Assert.Contains("#29 Button 'WbVehicleComponentRoot (Components)'", host("click Sort by Priority"));
		// Two selected roots with the same name are both listed.
		host("menu VehicleEditor/Add new Mod Template");
		Selection.objects = GameObject.roots.ToArray();
		// Split leaves one piece more than there are matches: two foldouts give three pieces,
		// hence the minus one.
		Assert.Equal(2, host("window", "click Get VehicleData from Selection", "click Vehicles").Split("Foldout(closed) 'vehicleName'").Length - 1);
	}

	[Fact]
	public void documentationOpensItsUrl() {
		Assert.Contains("OpenURL: https://", host("menu VehicleEditor/Show Documentation (English)"));
	}

	[Fact]
	public void updateCheckComparesWithTheServer() {
		Assert.Contains("No update server is set", host("menu VehicleEditor/Check for Vehicle Editor Update"));
		string server = Path.GetFullPath("server");
		Directory.CreateDirectory(server);
		File.WriteAllText(Path.Combine(server, "version.txt"), WbVehicleEditorUpdateChecker.currentVersion);
		Assert.Contains("is up to date", host("pref WbVehicleEditorUpdateURL file://" + server, "menu VehicleEditor/Check for Vehicle Editor Update"));
		File.WriteAllText(Path.Combine(server, "version.txt"), "99.0");
		// The preference from the previous call still holds, and Changelog also compares versions.
		Assert.Contains("A new version of the Vehicle Editor is available: 99.0", host("menu VehicleEditor/Changelog"));
		Assert.Contains("Update Check failed", host("pref WbVehicleEditorUpdateURL http://127.0.0.1:9/", "menu VehicleEditor/Check for Vehicle Editor Update"));
		Assert.Contains("Current Version is: " + WbVehicleEditorUpdateChecker.currentVersion, host("menu VehicleEditor/Show Vehicle Editor Version"));
	}

	[Fact]
	public void everyInspectorDrawsAndTakesTypedValues() {
		host("menu VehicleEditor/Add new Mod Template");
		// For each CustomEditor whose inspected type is not abstract, a child named after that
		// type is created under Driving and given the component. Inspecting it must name the
		// editor class in parentheses, and the log must hold no exception afterwards.
		foreach (System.Type editor in typeof(WbVehicleModTools).Assembly.GetTypes())
			foreach (CustomEditor a in editor.GetCustomAttributes(typeof(CustomEditor), false)) {
				if (a.inspectedType.IsAbstract) continue;
				host("create newModVehicle/Driving/" + a.inspectedType.Name, "add newModVehicle/Driving/" + a.inspectedType.Name + " " + a.inspectedType.Name);
				Assert.Contains("(" + editor.Name + ")", host("inspect newModVehicle/Driving/" + a.inspectedType.Name + " " + a.inspectedType.Name));
			}
		Assert.DoesNotContain("Exception", log.ToString());
		// set finds the field by its label and must parse 2.5 into the float.
		host("inspect newModVehicle/Driving/TrafficBlocker WbTrafficBlocker", "set 'Length Front' 2.5");
		Assert.Equal(2.5f, Host.find("newModVehicle/Driving/TrafficBlocker").GetComponent<WbTrafficBlocker>().lengthFront);
	}
}
