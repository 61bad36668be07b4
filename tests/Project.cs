/*
 * Gives each test a temporary copy of the Unity project above the test binaries as its working
 * directory, clearing shared static state first. Console and TextGUI output share one log that
 * host() slices per call. Parallel runs are disabled because that directory and state are
 * process-wide.
 */
using System;
using System.IO;
using System.Linq;
using UnityEditor;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test runs in a fresh copy of the Unity project folder (ProjectSettings, Assets) with an
// empty scene, as the host runs in the project folder.
public abstract class ProjectTest : IDisposable {
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "modkit-" + Guid.NewGuid().ToString("N"));
	readonly string before = Directory.GetCurrentDirectory();
	protected readonly StringWriter log = new StringWriter();

	protected ProjectTest() {
		// Walks up from the test binaries until a folder holding ProjectSettings appears.
		string root = AppContext.BaseDirectory;
		while (!Directory.Exists(Path.Combine(root, "ProjectSettings"))) root = Path.GetDirectoryName(root);
		copy(Path.Combine(root, "ProjectSettings"), Path.Combine(folder, "ProjectSettings"));
		if (Directory.Exists(Path.Combine(root, "Assets"))) copy(Path.Combine(root, "Assets"), Path.Combine(folder, "Assets"));
		// Assets exists even if the source project had none.
		Directory.CreateDirectory(Path.Combine(folder, "Assets"));
		Directory.SetCurrentDirectory(folder);
		// Clears play state, scene roots, open windows and queued dialog answers an earlier test
		// may have left.
		PlayLoop.exit();
		foreach (GameObject go in GameObject.roots) Object.DestroyImmediate(go);
		foreach (EditorWindow w in EditorWindow.openWindows.ToArray()) w.Close();
		EditorUtility.answers.Clear();
		WbModVehicleImporter.modVehiclePath = Path.Combine(Application.streamingAssetsPath, "ModVehicles") + "/";
		Console.SetOut(log);
		TextGUI.output = log;
	}
	static void copy(string from, string to) {
		Directory.CreateDirectory(to);
		foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
		foreach (string d in Directory.GetDirectories(from)) copy(d, Path.Combine(to, Path.GetFileName(d)));
	}
	// Runs host commands as a user types them; returns what they printed.
	protected string host(params string[] lines) {
		// With 120 characters already logged, only output after those 120 is returned.
		int start = log.ToString().Length;
		foreach (string line in lines) Host.run(line);
		return log.ToString().Substring(start);
	}
	public void Dispose() {
		// Restores the earlier working directory, then removes the copy entirely.
		Directory.SetCurrentDirectory(before);
		Directory.Delete(folder, true);
	}
}
