using System.IO;
using UnityEditor;
using UnityEngine;
using Xunit;

// Jobs 9 to 11: the vehicle and trailer inspectors, point precalculation and the look-at pair, used
// from the host as a modder would; and the rules behind them.
public abstract class InspectorTest : ProjectTest {
	protected static T get<T>(string path) where T : Component { return Host.find(path).GetComponent<T>(); }
	// Opens the foldouts that are closed (a static foldout may stay open from an earlier
	// inspector); returns the last drawing.
	protected string open(string drawing, params string[] foldouts) {
		foreach (string f in foldouts) if (drawing.Contains("Foldout(closed) '" + f + "'")) drawing = host("click '" + f + "'");
		return drawing;
	}
}

public class InspectorTests : InspectorTest {
	[Fact]
	public void vehicleAndTrailerInspectorsDoTheirActions() {
		host("menu VehicleEditor/Add new Mod Template", "create newModVehicle/Components/Hook", "add newModVehicle/Components/Hook WbHookComponent",
			"create newModVehicle/Components/Fill", "add newModVehicle/Components/Fill WbFillPlaneComponent");
		var vehicle = get<WbVehicle>("newModVehicle");
		vehicle.vehicleID = "tipper";
		WbSerializeManager.Serialize(new WbVehicleData { vehicleName = "Tipper" }, "Assets/StreamingAssets/Vehicles/Data/tipper.vmd", false, true);
		string drawn = open(host("inspect newModVehicle WbVehicle"), "VehicleData Settings", "Functions Settings", "Camera & Seat Settings");
		Assert.Contains("'Total Rigidbodys: 13200.001 kg'", drawn);
		Assert.Contains("'Vehicle Name' = Tipper", drawn);
		Assert.Contains("No Vehicle Functions Found", drawn);
		drawn = host("click 'Recalculate Functions'", "click 'Add Vehicle Function'", "set 'Vehicle Cost' 250");
		Assert.Contains("'Main Vehicle Category' = Hook", drawn);
		Assert.Equal(new[] { WbVehicleFunctionCategory.Hook, WbVehicleFunctionCategory.Basic }, vehicle.vehicleFunctions.ConvertAll(f => f.category));
		Assert.Equal(250, vehicle.vehicleData.vehicleCost);
		host("click x", "click 'Set FillPlaneComponents'");
		Assert.Contains("'Main Vehicle Category' = Basic", host("create newModVehicle/Driving/CameraTargets/rear", "add newModVehicle/Driving/CameraTargets/rear WbCameraTarget", "set 'Camera Name' chase"));
		Assert.Equal(WbVehicleFunctionCategory.Basic, vehicle.vehicleFunctions[0].category);
		Assert.Same(get<WbFillPlaneComponent>("newModVehicle/Components/Fill"), vehicle.fillPlaneComponents[0]);
		Assert.Equal("chase", get<WbCameraTarget>("newModVehicle/Driving/CameraTargets/followCamera").cameraName);
		Assert.Contains("'(Mode: Undefined)'", host("click 'Reload Cameratargets'"));

		host("create Trailer", "add Trailer WbTrailer", "create Trailer/Body", "add Trailer/Body Rigidbody", "add Trailer/Body BoxCollider",
			"create Trailer/Axle", "add Trailer/Axle Rigidbody", "create Trailer/Hitch", "add Trailer/Hitch WbVehicleCoupling",
			"inspect Trailer/Hitch WbVehicleCoupling", "set 'Unique Name' Hitch", "set 'Default Key' H");
		drawn = open(host("inspect Trailer WbTrailer", "set 'Vehicle ID' T1", "set 'Vehicle Trigger' Trailer/Body"), "Input Settings");
		Assert.Contains("'Total Rigidbodys: 30000 kg'", drawn);
		Assert.Contains("Label 'Hitch'", drawn);
		Assert.Contains("'Keycode Name' = H", drawn);
		host("click 'Save Trailer Data'", "set 'Vehicle Data.Vehicle Name' Changed");
		Assert.Contains("<vehicleID>T1</vehicleID>", File.ReadAllText("Assets/StreamingAssets/Vehicles/Data/T1.vmd"));
		Assert.Contains("'Vehicle Data.Vehicle Name' = vehicleName", host("click 'Load Vehicle Data'"));
	}

	[Fact]
	public void recalculatedFunctionsFollowTheComponentKinds() {
		var kinds = new (string component, WbVehicleFunctionCategory[] functions)[] {
			("WbHookComponent", new[] { WbVehicleFunctionCategory.Hook }),
			("WbShovel2", new[] { WbVehicleFunctionCategory.ShovelLoader }),
			("WbConcreteDrumComponent", new[] { WbVehicleFunctionCategory.ConcreteMixer, WbVehicleFunctionCategory.DumpTruck }),
			("WbConcreteFlowComponent", new[] { WbVehicleFunctionCategory.ConcretePump }),
			("WbPlattMakerComponent", new[] { WbVehicleFunctionCategory.PlatformCrane }),
			("WbCargoLoadingComponent", new[] { WbVehicleFunctionCategory.CargoLoader }),
			("WbLoadComponent", new[] { WbVehicleFunctionCategory.DumpTruck }),
			("WbDrillingComponent", new[] { WbVehicleFunctionCategory.Drilling }),
			("WbHeavyDutyComponent", new[] { WbVehicleFunctionCategory.Drilling }),
		};
		host("menu VehicleEditor/Add new Mod Template");
		foreach (var kind in kinds) {
			host("create " + kind.component, "add " + kind.component + " WbVehicle", "create " + kind.component + "/part", "add " + kind.component + "/part " + kind.component);
			open(host("inspect " + kind.component + " WbVehicle"), "Functions Settings");
			host("click 'Add Vehicle Function'", "click 'Recalculate Functions'");
			var vehicle = get<WbVehicle>(kind.component);
			Assert.Equal(kind.functions, vehicle.vehicleFunctions.ConvertAll(f => f.category));
			Assert.Equal(kind.functions[0], vehicle.mainVehicleFunction.category);
		}
		// All kinds on one vehicle: in the order of the checks, doubles kept.
		foreach (var kind in kinds) host("create newModVehicle/Components/" + kind.component, "add newModVehicle/Components/" + kind.component + " " + kind.component);
		open(host("inspect newModVehicle WbVehicle"), "Functions Settings");
		host("click 'Recalculate Functions'");
		Assert.Equal(System.Linq.Enumerable.SelectMany(kinds, k => k.functions), get<WbVehicle>("newModVehicle").vehicleFunctions.ConvertAll(f => f.category));
	}

	[Fact]
	public void inputsAreGroupedByDescriptionId() {
		host("menu VehicleEditor/Add new Mod Template",
			"create newModVehicle/Components/CoupleA", "add newModVehicle/Components/CoupleA WbVehicleCoupling",
			"inspect newModVehicle/Components/CoupleA WbVehicleCoupling", "set 'Unique Name' Couple", "set 'Default Key' C",
			"create newModVehicle/Components/CoupleB", "add newModVehicle/Components/CoupleB WbVehicleCoupling",
			"inspect newModVehicle/Components/CoupleB WbVehicleCoupling", "set 'Unique Name' Couple", "set 'Default Key' X",
			"create newModVehicle/Components/Drill", "add newModVehicle/Components/Drill WbDrillingComponent",
			"inspect newModVehicle/Components/Drill WbDrillingComponent", "set 'Button Right Name' Bore", "set 'Button Right Default Key' R",
			"set 'Button Left Name' Couple", "set 'Button Left Default Key' L", "set 'Button Connect Pipe Name' Pipe");
		// Lines without their numbers (static foldouts of earlier inspectors may be open).
		string drawn = System.Text.RegularExpressions.Regex.Replace(open(host("inspect newModVehicle WbVehicle"), "Input Settings"), @"(?m)^#\d+ |\r", "");
		// One group per id, its first definition (CoupleA's) the master that the fields edit.
		Assert.Contains("Label 'Couple' = None\nTextField 'Unique Descriptor' = Couple\nTextField 'Primary Key' = C\n", drawn);
		const string green = " (tint RGBA(0.000, 1.000, 0.000, 1.000))";
		Assert.Contains("'Component' = CoupleA (WbVehicleCoupling)\nButton 'Apply by DescId'" + green + "\nLabel 'Bore' = None\n", drawn);
		Assert.Contains("'Component' = Drill (WbDrillingComponent)\nButton 'Apply by DescId'" + green + "\nLabel 'Pipe' = None\n", drawn);
		Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(drawn, "'Unique Descriptor'").Count);
		// A primary key that is no key name shows red.
		Assert.Contains("'Primary Key' = space (tint RGBA(1.000, 0.000, 0.000, 1.000))", host("set 'Primary Key' space"));
		Assert.Contains("'Primary Key' = F1\n", host("set 'Primary Key' F1"));
		host("set 'Primary Key' K", "click 'Apply by DescId'");
		var drill = get<WbDrillingComponent>("newModVehicle/Components/Drill");
		Assert.Equal(("K", "R"), (drill.buttonLeftDefaultKey, drill.buttonRightDefaultKey));
		// Only the first component holding the id keeps the tooltip.
		Assert.True(get<WbVehicleCoupling>("newModVehicle/Components/CoupleA").registerTooltip);
		Assert.False(get<WbVehicleCoupling>("newModVehicle/Components/CoupleB").registerTooltip);
		Assert.False(drill.registerTooltip);
	}

	[Fact]
	public void shovelListsAndFixesPriorityConflicts() {
		host("menu VehicleEditor/Add new Mod Template", "create newModVehicle/Components/Shovel", "add newModVehicle/Components/Shovel WbShovel2");
		foreach (string part in new[] { "Low", "Same", "High" }) host("create newModVehicle/Components/Shovel/" + part, "add newModVehicle/Components/Shovel/" + part + " WbMovementComponent");
		get<WbMovementComponent>("newModVehicle/Components/Shovel/Low").componentPriority = 5;
		get<WbMovementComponent>("newModVehicle/Components/Shovel/Same").componentPriority = 10;
		get<WbMovementComponent>("newModVehicle/Components/Shovel/High").componentPriority = 20;
		string drawn = open(host("inspect newModVehicle/Components/Shovel WbShovel2"), "Base Settings", "Shovel Settings");
		drawn = host("set 'Component Priority' 10", "click Refresh");
		Assert.Contains("'Low (WbMovementComponent) with Priority 5 found!'", drawn);
		Assert.Contains("'Same (WbMovementComponent) with Priority 10 found!'", drawn);
		Assert.DoesNotContain("High (", drawn);
		Assert.Contains("Component Priority of Low (WbMovementComponent) set to 11", host("click 'Fix Priorities'"));
		Assert.Equal(11, get<WbMovementComponent>("newModVehicle/Components/Shovel/Same").componentPriority);
		Assert.Equal(20, get<WbMovementComponent>("newModVehicle/Components/Shovel/High").componentPriority);
		Assert.DoesNotContain("found!", host("click Refresh"));
		// Text a number field can't take leaves the value, and the drawing goes on.
		drawn = host("set 'Component Priority' ten");
		Assert.Contains("'Component Priority' = 10\n", drawn);
		Assert.Contains("Button 'Refresh'", drawn);
	}

	[Fact]
	public void precalculationFillsThePointsOfTheShovelLayerColliders() {
		host("menu VehicleEditor/Add new Mod Template", "create Tester",
			"create newModVehicle/Components/Shovel", "add newModVehicle/Components/Shovel WbShovel2",
			"create newModVehicle/Components/Shovel/Out", "add newModVehicle/Components/Shovel/Out BoxCollider",
			"inspect newModVehicle/Components/Shovel/Out BoxCollider", "set Size (1,0.5,0.5)",
			"create newModVehicle/Components/Shovel/In", "add newModVehicle/Components/Shovel/In BoxCollider",
			"inspect newModVehicle/Components/Shovel/In BoxCollider", "set Size (0.5,0.3,0.3)",
			"create newModVehicle/Components/Roller", "add newModVehicle/Components/Roller WbPlattMakerComponent",
			"inspect newModVehicle/Components/Roller Transform", "set 'Local Position' (5,0,0)",
			"create newModVehicle/Components/Roller/Drum", "add newModVehicle/Components/Roller/Drum BoxCollider");
		var shovel = get<WbShovel2>("newModVehicle/Components/Shovel");
		open(host("inspect newModVehicle/Components/Shovel WbShovel2"), "Shovel Settings");
		host("set 'Outside Collider' newModVehicle/Components/Shovel/Out", "set 'Inside Collider' newModVehicle/Components/Shovel/In");
		Assert.Contains("Layer of Shovel Colliders must be 'ShovelLayer'!", host("click 'Do Precalculation'"));
		Assert.Empty(shovel.outsidePoints);
		// The modder puts the colliders on ShovelLayer (11), in the GameObject's inspector.
		foreach (string c in new[] { "Shovel/Out", "Shovel/In", "Roller/Drum" }) host("inspect newModVehicle/Components/" + c + " GameObject", "set Layer 11");
		open(host("inspect newModVehicle/Components/Shovel WbShovel2"), "Shovel Settings");
		host("click 'Do Precalculation'");
		Assert.Equal((45, 12, 45, 12), (shovel.nbOutsidePoints, shovel.nbInsidePoints, shovel.outsidePoints.Count, shovel.insidePoints.Count));
		Assert.True((shovel.insidePoints[0] - new Vector3(-0.15f, -0.05f, -0.05f)).magnitude < 0.0001f);
		Assert.True(get<BoxCollider>("newModVehicle/Components/Shovel/In").enabled && get<BoxCollider>("newModVehicle/Components/Shovel/Out").enabled);

		// Scene view: the angle handles, and the inside point nearest the Tester.
		Host.find("Tester").transform.position = new Vector3(-0.2f, -0.1f, 0f);
		open(host("inspect newModVehicle/Components/Shovel WbShovel2"), "Shovel Settings");
		string scene = host("set 'New Angle System' on", "set 'Start Opend Angle Vector' (0,0,1)", "set 'End Opend Angle Vector' (0,-1,0)", "scene");
		Assert.Contains("Handles.FreeMoveHandle #1 (0.0, 0.0, 1.0)", scene);
		Assert.Contains("Handles.Label (0.0, -0.9, 0.0) 'End Opend Angle'", scene);
		Assert.Contains("Handles.DrawSolidArc (0.0, 0.0, 0.0) normal (-1.0, 0.0, 0.0) from (0.0, 0.0, 1.0) angle -90", scene);
		// The shovel's down axis lies between the two angles: green.
		Assert.Contains("DrawLine (0.0, 0.0, 0.0) -> (0.0, -1.0, 0.0) RGBA(0.000, 1.000, 0.000, 1.000)", scene);
		// The nearest inside point, the first one, as a red sphere (three red diameters).
		Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(scene, @"(?m)^DrawLine .* RGBA\(1\.000, 0\.000, 0\.000, 1\.000\)").Count);
		// Dragging the start handle up keeps the vector in the local YZ plane, at unit length.
		host("drag 1 (0.5,1,1)", "scene");
		Assert.True((shovel.startOpendAngleVector - new Vector3(0f, 0.7071f, 0.7071f)).magnitude < 0.001f);
		// The outside box turned 45 degrees about y holds fewer of the points on its grid.
		host("inspect newModVehicle/Components/Shovel/Out Transform", "set 'Local Euler Angles' (0,45,0)");
		open(host("inspect newModVehicle/Components/Shovel WbShovel2"), "Shovel Settings");
		host("click 'Do Precalculation'");
		Assert.Equal(75, shovel.outsidePoints.Count);   // 108 of its world box

		var roller = get<WbPlattMakerComponent>("newModVehicle/Components/Roller");
		open(host("inspect newModVehicle/Components/Roller WbPlattMakerComponent"), "Plattmaker Settings");
		Assert.Contains("No Collider added!", host("click 'Do Precalculation'"));
		host("set 'Outside Collider' newModVehicle/Components/Roller/Drum", "click 'Do Precalculation'");
		Assert.Equal(125, roller.outsidePoints.Count);
		Assert.True((roller.outsidePoints[0] - new Vector3(-0.4f, -0.4f, -0.4f)).magnitude < 0.0001f);
	}

	[Fact]
	public void lookAtPairTurnsTowardsEachOther() {
		host("menu VehicleEditor/Add new Mod Template", "create newModVehicle/Components/Cylinder", "create newModVehicle/Components/Piston",
			"inspect newModVehicle/Components/Piston Transform", "set 'Local Position' (0,3,4)",
			"add newModVehicle/Components/Cylinder WbLookAtComponent", "inspect newModVehicle/Components/Cylinder WbLookAtComponent",
			"set Target newModVehicle/Components/Piston", "click 'Add Look Component on Target'");
		Transform cylinder = Host.find("newModVehicle/Components/Cylinder").transform, piston = Host.find("newModVehicle/Components/Piston").transform;
		Assert.Same(cylinder, get<WbLookAtComponent>("newModVehicle/Components/Piston").target);
		open(host("set 'Function Group' Function"), "Debug");
		host("click 'Single Debug Update'");
		Assert.True((cylinder.forward - new Vector3(0f, 0.6f, 0.8f)).magnitude < 0.001f);
		Assert.True((piston.forward + new Vector3(0f, 0.6f, 0.8f)).magnitude < 0.001f);
		// Steady: the pair follows each editor update.
		// Other editor update callbacks stay.
		EditorApplication.CallbackFunction other = () => { };
		EditorApplication.update += other;
		piston.localPosition = new Vector3(0f, -3f, 4f);
		host("set 'Steady Debug Update' on");
		Assert.True((cylinder.forward - new Vector3(0f, -0.6f, 0.8f)).magnitude < 0.001f);
		Assert.True((piston.forward + new Vector3(0f, -0.6f, 0.8f)).magnitude < 0.001f);
		host("set 'Steady Debug Update' off");
		Assert.Equal(other, EditorApplication.update);
		EditorApplication.update = null;
		Assert.Contains("Handles.DrawLine (0.0, 0.0, 0.0) -> (0.0, -3.0, 4.0)", host("click 'Switch to Target'", "scene"));
		Assert.Same(piston.gameObject, Selection.activeGameObject);
		// Steady update towards a target with no look component, then the target cleared.
		open(host("create newModVehicle/Components/Plain", "inspect newModVehicle/Components/Cylinder WbLookAtComponent"), "Look At", "Debug");
		host("set Target newModVehicle/Components/Plain", "set 'Steady Debug Update' on", "set Target None");
		EditorApplication.update = null;
		Assert.Null(get<WbLookAtComponent>("newModVehicle/Components/Cylinder").target);
	}
}
