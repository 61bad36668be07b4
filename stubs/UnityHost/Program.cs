// The host program: the stand-in for the Unity Editor and the game. It reads commands one a line
// (from the script file given, or standard input) and does Unity's part: the scene, the inspector,
// play frames, and the game's mod list and import call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static partial class Host {
	static readonly HashSet<WbVehicleComponent> setUp = new HashSet<WbVehicleComponent>();

	public static int Main(string[] args) {
		// Unity loads the project's editor scripts at start, so their inspectors are known.
		typeof(WbVehicleModTools).Assembly.GetTypes();
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while ((line = input.ReadLine()) != null) {
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			Console.WriteLine("> " + line);
			try {
				run(line);
			} catch (Exception e) {
				if (e is TargetInvocationException) e = e.InnerException;
				Console.WriteLine("Error: " + e.GetType().Name + ": " + e.Message); if (Environment.GetEnvironmentVariable("HOST_TRACE") != null) Console.WriteLine(e.StackTrace);
			}
		}
		return 0;
	}

	public static void run(string line) {
		string[] words = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
		string arg = line.Substring(words[0].Length).Trim();
		switch (words[0]) {
			case "create": create(arg); break;
			case "add": Console.WriteLine("added " + find(words[1]).AddComponent(words[2]).GetType().Name); break;
			case "tree": if (arg.Length > 0) tree(find(arg).transform, ""); else foreach (GameObject root in GameObject.roots) tree(root.transform, ""); break;
			case "show": show(component(words[1], words[2])); break;
			case "play": play(int.Parse(arg)); break;
			case "mods": mods(); break;
			case "import": GameObject go = WbModVehicleImporter.import(arg); if (go != null) tree(go.transform, ""); else Console.WriteLine("import returned null"); break;
			default: if (!runEditor(words, arg)) throw new ArgumentException("unknown command " + words[0]); break;
		}
	}
	static partial void editorCommand(string[] words, string arg, ref bool handled);
	static bool runEditor(string[] words, string arg) { bool handled = false; editorCommand(words, arg, ref handled); return handled; }

	public static GameObject find(string path) {
		string[] parts = path.Trim('\'', '"').Split(new[] { '/' }, 2);
		GameObject root = GameObject.roots.FirstOrDefault(g => g.name == parts[0]);
		Transform t = root == null ? null : parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
		if (t == null) throw new ArgumentException("no GameObject at " + path);
		return t.gameObject;
	}
	// A component by its type name, or the GameObject itself (its name, tag and layer).
	public static Object component(string path, string type) {
		Object c = type == "GameObject" ? (Object)find(path) : find(path).GetComponent(type);
		if (c == null) throw new ArgumentException("no " + type + " on " + path);
		return c;
	}

	static void create(string path) {
		int slash = path.LastIndexOf('/');
		var go = new GameObject(path.Substring(slash + 1));
		if (slash > 0) go.transform.SetParent(find(path.Substring(0, slash)).transform, false);
		Console.WriteLine("created " + path);
	}

	// The Hierarchy window: objects hidden from it are left out.
	public static void tree(Transform t, string indent) {
		GameObject go = t.gameObject;
		if ((go.hideFlags & HideFlags.HideInHierarchy) != 0) return;
		Console.WriteLine(indent + go.name + " [" + LayerMask.LayerToName(go.layer) + "]" + (go.activeSelf ? "" : " inactive") + ": " + string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name)));
		foreach (Transform child in t) tree(child, indent + "  ");
	}

	public static void show(object target) {
		Type type = target.GetType();
		Console.WriteLine(type.Name + (target is Component ? " on " + ((Component)target).name : ""));
		foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
			Console.WriteLine("  " + f.Name + " = " + describe(f.GetValue(target)));
		foreach (PropertyInfo p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			if (p.CanRead && p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Object) && p.DeclaringType != typeof(Component)) {
				string value;
				try { value = describe(p.GetValue(target, null)); } catch (Exception e) { value = "(" + (e.InnerException ?? e).GetType().Name + ")"; }
				Console.WriteLine("  " + p.Name + " = " + value);
			}
	}

	public static string describe(object value) {
		if (value is Object) return (Object)value == null ? "null" : ((Object)value).name + " (" + value.GetType().Name + ")";
		if (value == null) return "null";
		if (value is string) return "\"" + value + "\"";
		if (value is IEnumerable) {
			var items = ((IEnumerable)value).Cast<object>().ToList();
			return "[" + string.Join(", ", items.Take(8).Select(describe)) + (items.Count > 8 ? ", ... (" + items.Count + ")" : "") + "]";
		}
		return value.ToString();
	}

	// Play mode: Unity's messages each frame, and the game's part for each WbVehicleComponent:
	// its owner (vehicle or trailer, by isVehicle) from its parents and setupComponent() once, then
	// its fixed, frame and late hooks by componentPriority.
	// Play mode then stays on, as in Unity until play is stopped: later commands see it.
	static void play(int frames) {
		PlayLoop.enter();
		for (int i = 0; i < frames; i++) {
			WbVehicleComponent[] components = Object.FindObjectsOfType<WbVehicleComponent>().Where(c => c.enabled).OrderBy(c => c.componentPriority).ToArray();
			each(components.Where(c => setUp.Add(c)).ToArray(), c => {
				if (c.isVehicle) c.vehicle = c.GetComponentInParent<WbVehicle>(); else c.trailer = c.GetComponentInParent<WbTrailer>();
				c.setupComponent();
			});
			PlayLoop.frame(() => each(components, c => c.fixedUpdateComponent()), () => each(components, c => c.updateComponent()), () => each(components, c => c.lateUpdateComponent()));
		}
		Console.WriteLine("played " + frames + " frames, time " + Time.time);
	}
	static void each(WbVehicleComponent[] components, Action<WbVehicleComponent> hook) {
		// As in Unity, one component's exception is logged and the others go on.
		foreach (WbVehicleComponent c in components) if (c) {
			try { hook(c); } catch (Exception e) { Debug.LogException(e); }
		}
	}

	static void mods() {
		List<string> names = WbModVehicleImporter.getAvailableModVehicles();
		Console.WriteLine("mods: [" + string.Join(", ", names) + "]");
		foreach (var entry in WbModVehicleImporter.getAvailableModVehicleData()) {
			Console.WriteLine("mod " + entry.Key + ":");
			show(entry.Value);
		}
	}
}
