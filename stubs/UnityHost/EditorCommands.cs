// The host's editor commands: what the Unity Editor does for menus, selection, the inspector, editor
// windows, typed values and clicks, dialog answers, preferences and the scene view.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEditor;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Host {
	static Editor inspector;
	static Action redraw;

	static partial void editorCommand(string[] words, string arg, ref bool handled) {
		handled = true;
		switch (words[0]) {
			case "menu": menu(arg); break;
			case "select": Selection.activeGameObject = find(arg); Console.WriteLine("selected " + arg); break;
			case "inspect":
				inspector = Editor.CreateEditor(component(words[1], words[2]));
				redraw = drawInspector;
				redraw();
				break;
			case "window": redraw = drawWindows; redraw(); break;
			case "set":
				string label = arg.StartsWith("'") || arg.StartsWith("\"") ? arg.Substring(1, arg.IndexOf(arg[0], 1) - 1) : words[1];
				TextGUI.type(label, arg.Substring(arg.StartsWith("'") || arg.StartsWith("\"") ? label.Length + 2 : label.Length).Trim());
				again();
				break;
			case "click": TextGUI.click(arg.Trim('\'', '"')); again(); break;
			case "answer": EditorUtility.answers.Enqueue(arg); break;
			case "pref": EditorPrefs.SetString(words[1], words.Length > 2 ? words[2] : ""); break;
			case "scene": scene(); break;
			case "drag": Handles.dragged[int.Parse(words[1])] = (Vector3)TextGUI.parse(words[2], typeof(Vector3)); break;
			default: handled = false; return;
		}
		// Unity's editor loop keeps running between commands: coroutines on EditorApplication.update.
		for (int i = 0; i < 1000 && EditorApplication.update != null; i++) EditorApplication.tick();
	}

	static void menu(string path) {
		MethodInfo item = typeof(WbVehicleModTools).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.FirstOrDefault(m => m.GetCustomAttributes(typeof(MenuItem), false).Cast<MenuItem>().Any(a => a.menuItem == path && !a.validate));
		if (item == null) throw new ArgumentException("no menu item " + path);
		item.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
	}

	// The drawing that takes the typed value or click is not printed; the one after it is.
	static void again() {
		if (redraw == null) throw new InvalidOperationException("nothing drawn yet: inspect or window first");
		TextWriter output = TextGUI.output;
		TextGUI.output = TextWriter.Null;
		try { redraw(); } finally { TextGUI.output = output; }
		bool unused = TextGUI.pending;
		TextGUI.clear();
		redraw();
		if (unused) Console.WriteLine("no control takes that");
	}

	static void drawInspector() {
		if (!inspector.target) throw new InvalidOperationException("the inspected object is gone");
		TextGUI.begin("Inspector: " + inspector.target.GetType().Name + " on " + inspector.target.name + " (" + inspector.GetType().Name + ")");
		inspector.OnInspectorGUI();
	}

	static void drawWindows() {
		if (EditorWindow.openWindows.Count == 0) Console.WriteLine("no open windows");
		bool first = true;
		foreach (EditorWindow w in EditorWindow.openWindows.ToArray()) {
			// One numbering over all windows, so #n names one control.
			if (first) TextGUI.begin("Window: " + w.title); else TextGUI.print("== Window: " + w.title);
			first = false;
			w.GetType().GetMethod("OnGUI", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(w, null);
		}
	}

	// The scene view: the open inspector's OnSceneGUI, then OnDrawGizmos of the scene and
	// OnDrawGizmosSelected of the selection.
	static void scene() {
		SceneView.currentDrawingSceneView = SceneView.lastActiveSceneView;
		Handles.begin();
		try {
			Console.WriteLine("== Scene");
			if (inspector != null && inspector.target) call(inspector, "OnSceneGUI");
			foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) {
				call(b, "OnDrawGizmos");
				if (Selection.gameObjects.Contains(b.gameObject)) call(b, "OnDrawGizmosSelected");
			}
		} finally {
			SceneView.currentDrawingSceneView = null;
			Handles.dragged.Clear();
		}
	}
	static void call(object target, string message) {
		MethodInfo m = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (m != null) m.Invoke(target, null);
	}
}
