/*
 * Takes a modder's vehicle through export, publish and import, and compares the results.
 * buildVehicle writes OBJ, WAV, PNG and material files and puts them on the mod template with host
 * commands. export drives the menu and its dialogs, then points
 * WbModVehicleImporter.modVehiclePath at the output folder, which read, definitions and import all
 * look in. Tests open the .wbvm zip directly, compare an imported hierarchy with the original, or
 * compare two exports' definitions after renaming GUIDs. package writes hand-made archives to give
 * the importer unusual input.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ICSharpCode.SharpZipLib.Zip;
using UnityEditor;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class RoundTripTests : ProjectTest {
	// A modder's own vehicle: the template with a mesh (OBJ), an audio clip (WAV), a reference from
	// one component to another object, and, when textured, a material with a PNG texture.
	void buildVehicle(bool textured) {
		Directory.CreateDirectory("Assets/Vehicle");
		// A 4x4 texture with one red pixel, saved as PNG for the material and the preview image.
		var tex = new Texture2D(4, 4);
		tex.SetPixel(1, 2, Color.red);
		File.WriteAllBytes("Assets/Vehicle/paint.png", tex.EncodeToPNG());
		// The material is a text file naming a shader, a texture and property values; its color
		// and shininess are checked after import.
		File.WriteAllText("Assets/Vehicle/paint.mat", "shader Bumped Specular\n_MainTex Assets/Vehicle/paint.png\n_Color 1 0.5 0.25 1\n_Shininess 0.3\n");
		// A tetrahedron of four vertices and four triangles; import must keep the vertices in this
		// order.
		File.WriteAllText("Assets/Vehicle/hull.obj", "v 0 0 0\nv 1 0 0\nv 0 1 0\nv 0 0 1\nf 1 3 2\nf 1 2 4\nf 1 4 3\nf 2 3 4\n");
		var wav = new BinaryWriter(new MemoryStream());
		// A mono 16-bit PCM WAV at 8000 samples per second holding four samples. Over 32768, 16384
		// reads back as 0.5 and 8192 as 0.25.
		wav.Write(Encoding.ASCII.GetBytes("RIFF")); wav.Write(44); wav.Write(Encoding.ASCII.GetBytes("WAVEfmt ")); wav.Write(16); wav.Write((short)1); wav.Write((short)1);
		wav.Write(8000); wav.Write(16000); wav.Write((short)2); wav.Write((short)16); wav.Write(Encoding.ASCII.GetBytes("data")); wav.Write(8);
		foreach (short s in new short[] { 0, 16384, -16384, 8192 }) wav.Write(s);
		File.WriteAllBytes("Assets/Vehicle/horn.wav", ((MemoryStream)wav.BaseStream).ToArray());
		// The template supplies the vehicle. The hull gets the mesh and the audio source the clip.
		// The mirror gets a WbLookAtComponent whose target is the driver seat, another object in
		// the tree, so that reference must survive the round trip.
		host("menu VehicleEditor/Add new Mod Template",
			"create newModVehicle/Driving/Mesh/Hull", "add newModVehicle/Driving/Mesh/Hull MeshFilter", "add newModVehicle/Driving/Mesh/Hull MeshRenderer",
			"inspect newModVehicle/Driving/Mesh/Hull MeshFilter", "set 'Shared Mesh' Assets/Vehicle/hull.obj",
			"add newModVehicle/Driving/AudioSources AudioSource", "inspect newModVehicle/Driving/AudioSources AudioSource", "set Clip Assets/Vehicle/horn.wav",
			"create newModVehicle/Driving/Mesh/Mirror", "add newModVehicle/Driving/Mesh/Mirror WbLookAtComponent",
			"inspect newModVehicle/Driving/Mesh/Mirror WbLookAtComponent", "set Target newModVehicle/Driving/Seats/DriverSeat");
		// An untextured build keeps the template's materials, name and preview.
		if (!textured) return;
		host("inspect newModVehicle/Driving/Mesh/Hull MeshRenderer", "set 'Shared Material' Assets/Vehicle/paint.mat");
		// This name is the package name's prefix, "BigTruck_" in the export test, and the preview
		// PNG is exported as a base64 string.
		WbVehicleData data = Host.find("newModVehicle").GetComponent<WbVehicle>().vehicleData;
		data.vehicleName = "Big Truck";
		data.previewImage = (Texture2D)AssetDatabase.LoadAssetAtPath("Assets/Vehicle/paint.png", typeof(Texture2D));
	}
	// Exports through the menu, continuing past the error dialog; returns the package name.
	string export(string root, string folder) {
		// When CheckMod flags the root, the export shows the error prompt first and answer 1
		// continues past it; the folder answer then fills the folder prompt.
		if (WbModExporterEditor.CheckMod(Host.find(root), true)) host("answer 1");
		Assert.Contains("Export finished successfully!", host("select " + root, "answer " + folder, "menu VehicleEditor/Export Vehicle"));
		// read and import join this path with a package name, so it ends with a slash; each export
		// points it at its own folder.
		WbModVehicleImporter.modVehiclePath = Path.GetFullPath(folder) + "/";
		// Single fails unless exactly one .wbvm was written.
		return Path.GetFileNameWithoutExtension(Directory.GetFiles(folder, "*.wbvm").Single());
	}
	static WbExportGameObjectsDefinition read(string name) {
		// Opens the data.wbb entry inside the package and deserializes the object definitions.
		return WbSerializeManager.Deserialize<WbExportGameObjectsDefinition>(WbModVehicleImporter.getMemoryStreamFromZip(WbModVehicleImporter.modVehiclePath + name + ".wbvm", "data.wbb"), true);
	}
	// The definitions as text, each fresh GUID replaced by its order of appearance; the import adds
	// wheel colliders last, so components are compared in type order.
	static string definitions(string name) {
		WbExportGameObjectsDefinition defs = read(name);
		foreach (WbExportGameObjectDefinition go in defs.gameObjects) go.components = go.components.OrderBy(c => c.type).ToList();
		// Text serialization makes any mismatch readable in the failing assertion.
		string xml = Encoding.ASCII.GetString(WbSerializeManager.SerializeText(defs));
		var ids = new System.Collections.Generic.Dictionary<string, string>();
		// ids.Count is read before the entry is added, so the first GUID becomes id0 and the next
		// new one id1, and repeats map to the same label. Two exports with fresh GUIDs but the
		// same structure then give the same text.
		return Regex.Replace(xml, "[0-9a-f]{8}(-[0-9a-f]{4}){3}-[0-9a-f]{12}", m => ids.TryGetValue(m.Value, out string n) ? n : ids[m.Value] = "id" + ids.Count);
	}
	/// <summary>
	/// Writes a zip with one entry; disposing the stream finishes the archive.
	/// </summary>
	static void package(string file, string entry, byte[] data) {
		using (var zip = new ZipOutputStream(File.Create(file))) {
			zip.PutNextEntry(new ZipEntry(entry));
			zip.Write(data, 0, data.Length);
		}
	}

	[Fact]
	public void exportAsksChecksAndWritesThePackage() {
		buildVehicle(true);
		// Answer 2 picks Cancel at the error prompt, and answer 0 opens the check window; both
		// stop the export.
		Assert.Contains("-> Cancel", host("select newModVehicle", "answer 2", "menu VehicleEditor/Export Vehicle"));
		Assert.Contains("-> Show Errors", host("answer 0", "menu VehicleEditor/Export Vehicle"));
		Assert.Single(EditorWindow.openWindows.OfType<WbVehicleModCheckWindow>());
		// Continuing past the errors leaves the folder prompt unanswered, which cancels; no path
		// is stored until an export succeeds.
		Assert.Contains("-> cancelled", host("answer 1", "menu VehicleEditor/Export Vehicle"));
		Assert.Equal("", EditorPrefs.GetString("WbVehicleEditorLastExportPath"));
		string name = export("newModVehicle", "out");
		Assert.Equal(Path.GetFullPath("out"), EditorPrefs.GetString("WbVehicleEditorLastExportPath"));
		// The vehicle name appears without its space, followed by further text.
		Assert.StartsWith("BigTruck_", name);
		var zip = new ZipFile("out/" + name + ".wbvm");
		// Entry names in ordinal order: the capital B of the .vmd name sorts before "data" and
		// "paint".
		Assert.Equal(new[] { name + ".vmd", "data.wbb", "paint.dds" }, zip.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n, StringComparer.Ordinal).ToArray());
		byte[] dds = WbModVehicleImporter.getMemoryStreamFromZip("out/" + name + ".wbvm", "paint.dds").ToArray();
		// A DDS file starts with the "DDS " magic, and the pixel format's FourCC sits at byte 84,
		// here DXT5.
		Assert.Equal("DDS |DXT5", Encoding.ASCII.GetString(dds, 0, 4) + "|" + Encoding.ASCII.GetString(dds, 84, 4));
		WbVehicleData data = WbSerializeManager.Deserialize<WbVehicleData>(WbModVehicleImporter.getMemoryStreamFromZip("out/" + name + ".wbvm", name + ".vmd"), true);
		// The preview image travels as base64 in the .vmd data and must decode as an image again.
		Assert.Equal(File.ReadAllBytes("Assets/Vehicle/paint.png").Length > 0, new Texture2D(1, 1).LoadImage(Convert.FromBase64String(data.previewImageString)));
		// The package's root carries PhotonView and WbSyncVehicle, yet the scene vehicle is left
		// without them.
		Assert.Contains(read(name).gameObjects[0].components, c => c.type == "PhotonView");
		Assert.Contains(read(name).gameObjects[0].components, c => c.type == "WbSyncVehicle");
		Assert.Null(Host.find("newModVehicle").GetComponent<PhotonView>());
		Assert.Null(Host.find("newModVehicle").GetComponent<WbSyncVehicle>());
		// The archive can't be written: the error is told, and no success.
		File.Delete("out/" + name + ".wbvm");
		Directory.CreateDirectory("out/" + name + ".wbvm");
		string failed = host("answer 1", "answer out", "menu VehicleEditor/Export Vehicle");
		Assert.Contains("Dialog 'Error'", failed);
		Assert.DoesNotContain("Export finished successfully!", failed);
		// With both the name and the vehicle ID empty, export stops at the no-name dialog.
		Host.find("newModVehicle").GetComponent<WbVehicle>().vehicleData.vehicleName = "";
		Host.find("newModVehicle").GetComponent<WbVehicle>().VehicleID = "";
		Assert.Contains("Dialog 'No vehicle name'", host("answer 1", "answer out2", "menu VehicleEditor/Export Vehicle"));
	}

	[Fact]
	public void publishUploadsTheExportedPackage() {
		buildVehicle(true);
		// "window" targets the window the menu opened, so the Description is set there before the
		// upload is clicked.
		host("select newModVehicle", "answer 1", "menu VehicleEditor/Publish to Steam", "window", "set Description Small truck");
		Assert.Contains("as item 1", host("click Upload to Steam Workshop"));
		// The item number in the reply names the upload folder, which holds exactly one package; a
		// file of the same name is left in Assets/_Temp.
		string uploaded = Directory.GetFiles("Library/SteamWorkshop/1", "*.wbvm").Single();
		Assert.True(File.Exists("Assets/_Temp/" + Path.GetFileName(uploaded)));
		Assert.Contains("description: Small truck", File.ReadAllText("Library/SteamWorkshop/1/item.txt"));
	}

	[Fact]
	public void gameListsAndImportsTheVehicle() {
		buildVehicle(true);
		// A texture made at runtime, and an empty slot in a list of parts.
		Host.find("newModVehicle/Driving/Mesh/Base/Cube").GetComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Bumped Specular")) { mainTexture = new Texture2D(2, 2) { name = "bump" } };
		WbVehicle vehicle = Host.find("newModVehicle").GetComponent<WbVehicle>();
		vehicle.trafficBlockers = new[] { null, vehicle.GetComponentInChildren<WbTrafficBlocker>() };
		string name = export("newModVehicle", "out");
		Assert.Contains("mods: [" + name + "]", host("mods"));
		Assert.Equal("Big Truck", WbModVehicleImporter.getAvailableModVehicleData()[name].vehicleName);
		GameObject original = Host.find("newModVehicle");
		original.name = "original";
		GameObject imported = WbModVehicleImporter.import(name);
		// Each original transform is matched by its path below the root, built from its parents
		// top down without the root itself; an empty path maps to the imported root.
		foreach (Transform t in original.GetComponentsInChildren<Transform>(true)) {
			string path = string.Join("/", t.GetComponentsInParent<Transform>(true).Reverse().Skip(1).Select(p => p.name));
			Transform copy = path.Length == 0 ? imported.transform : imported.transform.Find(path);
			Assert.Equal(t.gameObject.layer, copy.gameObject.layer);
			Assert.Equal(t.gameObject.tag, copy.gameObject.tag);
			Assert.Equal(t.localPosition, copy.localPosition);
			Assert.Equal(t.localScale, copy.localScale);
			// Component types must match, ignoring the two components export adds to the root.
			Assert.Equal(t.GetComponents<Component>().Select(c => c.GetType().Name).OrderBy(n => n), copy.GetComponents<Component>().Select(c => c.GetType().Name).Where(n => n != "PhotonView" && n != "WbSyncVehicle").OrderBy(n => n));
		}
		Assert.Equal(original.GetComponentInChildren<WbVehicleInput>().componentPriority, imported.GetComponentInChildren<WbVehicleInput>().componentPriority);
		// The template's trigger size must come through unchanged.
		Assert.Equal(new Vector3(2.5f, 2.5f, 6.5f), imported.transform.Find("Driving/VehicleTrigger").GetComponent<BoxCollider>().size);
		Assert.Same(imported.transform.Find("Driving/Seats/DriverSeat"), imported.GetComponentInChildren<WbLookAtComponent>().target);
		Assert.Equal(new[] { Vector3.zero, Vector3.right, Vector3.up, Vector3.forward }, imported.transform.Find("Driving/Mesh/Hull").GetComponent<MeshFilter>().sharedMesh.vertices);
		Material paint = imported.transform.Find("Driving/Mesh/Hull").GetComponent<MeshRenderer>().sharedMaterial;
		Assert.Equal("Bumped Specular", paint.shader.name);
		Assert.Equal(new Color(1f, 0.5f, 0.25f, 1f), paint.color);
		Assert.Equal(0.3f, paint.GetFloat("_Shininess"));
		Texture2D tex = (Texture2D)paint.mainTexture;
		// The PNG was exported as DXT5, and a 4x4 texture is a single 16-byte block.
		Assert.Equal(TextureFormat.DXT5, tex.format);
		Assert.Equal(16, tex.GetRawTextureData().Length);
		Assert.Equal("bump", imported.transform.Find("Driving/Mesh/Base/Cube").GetComponent<MeshRenderer>().sharedMaterial.mainTexture.name);
		Assert.Equal(new[] { null, imported.GetComponentInChildren<WbTrafficBlocker>() }, imported.GetComponent<WbVehicle>().trafficBlockers);
		float[] samples = new float[4];
		imported.GetComponentInChildren<AudioSource>().clip.GetData(samples, 0);
		// The WAV samples read back as their 16-bit values over 32768.
		Assert.Equal(new[] { 0f, 0.5f, -0.5f, 0.25f }, samples);
	}

	[Fact]
	public void reexportGivesTheSameDefinitions() {
		buildVehicle(false);
		string first = export("newModVehicle", "first");
		Object.DestroyImmediate(Host.find("newModVehicle"));
		// The import recreates the root under the template's name, so the second export selects it
		// the same way.
		WbModVehicleImporter.import(first);
		string second = export("newModVehicle", "second");
		string again = definitions(second);
		// The second export pointed modVehiclePath at its own folder, so it is set back before the
		// first package is read.
		WbModVehicleImporter.modVehiclePath = Path.GetFullPath("first") + "/";
		Assert.Equal(definitions(first), again);
	}

	[Fact]
	public void importKeepsSharedResourcesReferencesAndNestedObjects() {
		host("menu VehicleEditor/Add new Mod Template");
		WbVehicle vehicle = Host.find("newModVehicle").GetComponent<WbVehicle>();
		// References to children held in an array, a list entry and a nested value must be rebuilt
		// against the imported objects.
		vehicle.trafficBlockers = new[] { vehicle.GetComponentInChildren<WbTrafficBlocker>() };
		vehicle.vehicleComponents.Add(vehicle.GetComponentInChildren<WbVehicleComponentRoot>());
		vehicle.GetComponentInChildren<WbVehicleControl>().forwardWheelFriction.grip = 700f;
		// Exhaust holds a nested Spark particle system, and Tail is an empty object beside
		// Driving.
		host("create newModVehicle/Driving/Exhaust", "add newModVehicle/Driving/Exhaust ParticleSystem", "create newModVehicle/Driving/Exhaust/Spark", "add newModVehicle/Driving/Exhaust/Spark ParticleSystem", "create newModVehicle/Tail");
		Directory.CreateDirectory("Assets/Resources/Vehicle");
		// For the first import a Resources prefab named after Exhaust, holding a ParticleSystem,
		// is present.
		File.WriteAllText("Assets/Resources/Vehicle/Exhaust.prefab", "component ParticleSystem\n");
		string name = export("newModVehicle", "out");
		WbExportGameObjectsDefinition defs = read(name);
		// Materials and meshes are listed as shared resources, two of each here; the wheels below
		// must share one imported material.
		Assert.Equal(2, defs.resources.materials.Count);
		Assert.Equal(2, defs.resources.meshes.Count);
		Object.DestroyImmediate(Host.find("newModVehicle"));
		GameObject imported = WbModVehicleImporter.import(name);
		WbVehicle copy = imported.GetComponent<WbVehicle>();
		Assert.Same(imported.GetComponentInChildren<WbTrafficBlocker>(), copy.trafficBlockers.Single());
		Assert.Same(imported.GetComponentInChildren<WbVehicleComponentRoot>(), copy.vehicleComponents.Single());
		WbVehicleControl control = copy.GetComponentInChildren<WbVehicleControl>();
		Assert.Equal(700f, control.forwardWheelFriction.grip);
		// wheelFL must point at the imported wheel collider, not the original one.
		Assert.Same(imported.transform.Find("Driving/Wheels/F_Axis/FL_WheelCol").GetComponent<WbVehicleWheel>(), control.wheelFL);
		Renderer[] wheels = imported.GetComponentsInChildren<MeshRenderer>().Where(r => r.name.Contains("Wheel")).ToArray();
		Assert.Same(wheels[0].sharedMaterial, wheels[3].sharedMaterial);
		Assert.Same(imported.transform.Find("Driving/Wheels/F_Axis").GetComponent<WbVehicleAntiRollBar>().wheelColL, imported.transform.Find("Driving/Wheels/F_Axis/FL_WheelCol").GetComponent<WheelCollider>());
		Assert.NotNull(imported.transform.Find("Driving/Exhaust").GetComponent<ParticleSystem>());
		// With the prefab gone, the import still builds the vehicle but leaves out Exhaust, logs
		// Spark as skipped and keeps Tail.
		Object.DestroyImmediate(imported);
		File.Delete("Assets/Resources/Vehicle/Exhaust.prefab");
		imported = WbModVehicleImporter.import(name);
		Assert.NotNull(imported.GetComponent<WbVehicle>());
		Assert.Null(imported.transform.Find("Driving/Exhaust"));
		Assert.Contains("Skipped GameObject Spark", log.ToString());
		Assert.NotNull(imported.transform.Find("Tail"));
	}

	[Fact]
	public void importSkipsUnknownTypesAndEmptyPackages() {
		// Hand-made packages are written in the working folder, so the importer path points there.
		WbModVehicleImporter.modVehiclePath = Path.GetFullPath(".") + "/";
		var defs = new WbExportGameObjectsDefinition();
		// One root object with a Transform, an unknown type and a BoxCollider.
		var root = new WbExportGameObjectDefinition { id = "a", name = "crate", isRoot = true };
		root.components.Add(new WbExportComponentDefinition { type = "UnityEngine.Transform" });
		root.components.Add(new WbExportComponentDefinition { type = "WbNoSuchComponent" });
		root.components.Add(new WbExportComponentDefinition { type = "UnityEngine.BoxCollider" });
		defs.gameObjects.Add(root);
		package("crate.wbvm", "data.wbb", WbSerializeManager.SerializeBinary(defs));
		GameObject crate = WbModVehicleImporter.import("crate");
		// The unknown type is logged and skipped, and the BoxCollider after it is still added.
		Assert.NotNull(crate.GetComponent<BoxCollider>());
		Assert.Contains("Type WbNoSuchComponent does not exist and can't be added.", log.ToString());
		package("empty.wbvm", "empty.vmd", new byte[1]);
		Assert.Null(WbModVehicleImporter.import("empty"));
	}
}
