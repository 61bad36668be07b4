// Stand-in for Unity's EditorUtility, EditorPrefs, EditorApplication, Selection, Undo and
// PrefabUtility. Dialogs and panels print their text and take the host's queued answer; the
// preferences live in Library/EditorPrefs.txt (key=value lines) under the project folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor {
	public static class EditorUtility {
		// Answers the host queued: a button index (0 = ok, the first button) or a folder path.
		public static readonly Queue<string> answers = new Queue<string>();

		// The queued button (its index or text), else the first.
		static int ask(string title, string message, params string[] buttons) {
			Console.WriteLine("Dialog '" + title + "': " + message + " [" + string.Join(" | ", buttons) + "]");
			int choice = 0;
			if (answers.Count > 0) {
				string answer = answers.Dequeue();
				if (!int.TryParse(answer, out choice)) choice = Array.FindIndex(buttons, b => b.Equals(answer, StringComparison.OrdinalIgnoreCase));
				if (choice < 0 || choice >= buttons.Length) choice = 0;
			}
			Console.WriteLine("  -> " + buttons[choice]);
			return choice;
		}
		public static bool DisplayDialog(string title, string message, string ok) { return ask(title, message, ok) == 0; }
		public static bool DisplayDialog(string title, string message, string ok, string cancel) { return ask(title, message, ok, cancel) == 0; }
		public static int DisplayDialogComplex(string title, string message, string ok, string cancel, string alt) { return ask(title, message, ok, cancel, alt); }
		// The queued folder (made if missing, as the panel's New Folder would), else "": cancelled.
		public static string SaveFolderPanel(string title, string folder, string defaultName) {
			Console.WriteLine("SaveFolderPanel '" + title + "' folder '" + folder + "' name '" + defaultName + "'");
			if (answers.Count == 0) { Console.WriteLine("  -> cancelled"); return ""; }
			string path = Path.GetFullPath(answers.Dequeue());
			Directory.CreateDirectory(path);
			Console.WriteLine("  -> " + path);
			return path;
		}
		public static void DisplayProgressBar(string title, string info, float progress) { Console.WriteLine("Progress '" + title + "': " + info + " " + Mathf.RoundToInt(progress * 100f) + "%"); }
		public static void ClearProgressBar() { Console.WriteLine("Progress cleared"); }
		// Nothing is saved to asset files here.
		public static void SetDirty(Object target) { }
	}

	public static class EditorPrefs {
		static string file { get { return Path.Combine(Directory.GetCurrentDirectory(), "Library", "EditorPrefs.txt"); } }
		// Read again on each call, so separate host runs share the values.
		static Dictionary<string, string> read() {
			var prefs = new Dictionary<string, string>();
			if (File.Exists(file))
				foreach (string line in File.ReadAllLines(file)) {
					int eq = line.IndexOf('=');
					if (eq > 0) prefs[line.Substring(0, eq)] = Regex.Replace(line.Substring(eq + 1), @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
				}
			return prefs;
		}
		static string get(string key) { string value; return read().TryGetValue(key, out value) ? value : null; }
		static void set(string key, string value) {
			Dictionary<string, string> prefs = read();
			prefs[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(file));
			File.WriteAllLines(file, prefs.Select(kv => kv.Key + "=" + kv.Value.Replace("\\", "\\\\").Replace("\r", "").Replace("\n", "\\n")));
		}
		public static string GetString(string key, string defaultValue = "") { return get(key) ?? defaultValue; }
		public static void SetString(string key, string value) { set(key, value ?? ""); }
	}

	public static class EditorApplication {
		public delegate void CallbackFunction();
		public static CallbackFunction update;
		// The host's editor frame: runs the update callbacks once.
		public static void tick() { if (update != null) update(); }
	}

	public static class Selection {
		static Object[] selected = new Object[0];
		static Object active;
		// A component selects its GameObject; destroyed objects drop out.
		static Object select(Object o) { return o is Component ? ((Component)o).gameObject : o; }
		public static Object[] objects {
			get { return selected.Where(o => o).ToArray(); }
			set { selected = (value ?? new Object[0]).Where(o => o).Select(select).Distinct().ToArray(); active = selected.FirstOrDefault(); }
		}
		public static Object activeObject {
			get { return active ? active : null; }
			set { objects = value ? new[] { value } : null; }
		}
		public static GameObject activeGameObject { get { return activeObject as GameObject; } set { activeObject = value; } }
		public static GameObject[] gameObjects { get { return objects.OfType<GameObject>().ToArray(); } }
		// The top-level selected transforms: none under another selected one.
		public static Transform[] transforms {
			get {
				Transform[] all = gameObjects.Select(g => g.transform).ToArray();
				return all.Where(t => !all.Any(o => o != t && t.IsChildOf(o))).ToArray();
			}
		}
	}

	public static class Undo {
		// There is no undo history here.
		public static void RecordObject(Object objectToUndo, string name) { }
	}

	public enum PrefabType { None, Prefab }

	public static class PrefabUtility {
		// Scene objects are no prefabs; an object loaded from a .prefab asset would be one.
		public static PrefabType GetPrefabType(Object target) {
			Object o = target is Component ? ((Component)target).gameObject : target;
			string path;
			return o != null && AssetFiles.paths.TryGetValue(o, out path) && path.EndsWith(".prefab", StringComparison.OrdinalIgnoreCase) ? PrefabType.Prefab : PrefabType.None;
		}
	}
}
