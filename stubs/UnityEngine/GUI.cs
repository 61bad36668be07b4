// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUIContent, Event) as text:
// TextGUI prints each control drawn as one numbered line (kind, label, value). A value the host
// typed for a control (matched by its label or by #number) is returned by that control on the next
// draw; a clicked button or foldout returns true once. The host prints the drawing after that one.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
	/// <summary>
	/// TextGUI is this stub's own text host and has no Unity counterpart. begin restarts the count,
	/// so #numbers repeat from one draw to the next. Each control takes and removes a value typed
	/// for its #number, or failing that for its label, and any such hit sets changed. parse turns
	/// the typed text into the field's type, and object fields go through resolve.
	/// </summary>
	public static class TextGUI {
		public static TextWriter output = Console.Out;
		static int counter;
		static readonly Dictionary<string, string> typed = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		static readonly HashSet<string> clicked = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		public static bool changed;

		public static void begin(string title) { counter = 0; output.WriteLine("== " + title); }
		public static void type(string label, string value) { typed[label.Trim()] = value; }
		public static void click(string label) { clicked.Add(label.Trim()); }
		public static bool pending { get { return typed.Count + clicked.Count > 0; } }
		public static void clear() { typed.Clear(); clicked.Clear(); }
		public static void print(string text) { output.WriteLine(text); }

		// Prints the control; returns the text typed for it, or null.
		public static string control(string kind, string label, object shown) {
			int n = ++counter;
			label = (label ?? "").Trim();
			string value = null;
			foreach (string key in new[] { "#" + n, label }) {
				if (key.Length > 0 && typed.TryGetValue(key, out value)) { typed.Remove(key); break; }
			}
			if (value != null) changed = true;
			output.WriteLine("#" + n + " " + kind + " " + (label.Length > 0 ? "'" + label + "' " : "") + "= " + show(shown) + tint());
			return value;
		}
		// Prints a button-like control; true once when the host clicked it.
		public static bool button(string kind, string label) {
			int n = ++counter;
			label = (label ?? "").Trim();
			bool hit = clicked.Remove("#" + n) || (label.Length > 0 && clicked.Remove(label));
			if (hit) changed = true;
			output.WriteLine("#" + n + " " + kind + " '" + label + "'" + (hit ? " (clicked)" : "") + tint());
			return hit;
		}
		// A control drawn while GUI.color is not white shows its tint.
		static string tint() { return GUI.color == Color.white ? "" : " (tint " + GUI.color + ")"; }
		public static string show(object v) {
			if (v is Object) return (Object)v == null ? "None" : ((Object)v).name + " (" + v.GetType().Name + ")";
			if (v == null) return "None";
			if (v is float) return ((float)v).ToString(CultureInfo.InvariantCulture);
			return v.ToString();
		}

		static float[] numbers(string text) {
			return text.Trim('(', ')', ' ').Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		}
		public static object parse(string text, Type type, object current = null) {
			if (type == typeof(string)) return text;
			if (type == typeof(bool)) return text == "1" || text.Equals("true", StringComparison.OrdinalIgnoreCase) || text.Equals("on", StringComparison.OrdinalIgnoreCase);
			if (type.IsEnum) return Enum.Parse(type, text, true);
			if (type == typeof(float)) return float.Parse(text, CultureInfo.InvariantCulture);
			if (type == typeof(int)) return int.Parse(text, CultureInfo.InvariantCulture);
			if (type == typeof(double)) return double.Parse(text, CultureInfo.InvariantCulture);
			float[] f;
			if (type == typeof(Vector2)) { f = numbers(text); return new Vector2(f[0], f[1]); }
			if (type == typeof(Vector3)) { f = numbers(text); return new Vector3(f[0], f[1], f[2]); }
			if (type == typeof(Vector4)) { f = numbers(text); return new Vector4(f[0], f[1], f[2], f[3]); }
			if (type == typeof(Color)) { f = numbers(text); return new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f); }
			if (typeof(Object).IsAssignableFrom(type) || type == typeof(object)) return resolve(text, type == typeof(object) ? typeof(Object) : type);
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}
		// An object-field value: a hierarchy path (the GameObject or its component of the type) or an
		// Assets/... path; "None" is null.
		public static Object resolve(string text, Type type) {
			if (text == "None" || text == "null" || text.Length == 0) return null;
			if (text.StartsWith("Assets/")) return AssetFiles.load(text, type);
			string[] parts = text.Split(new[] { '/' }, 2);
			GameObject root = GameObject.roots.FirstOrDefault(g => g.name == parts[0]);
			Transform t = root == null ? null : parts.Length == 1 ? root.transform : root.transform.Find(parts[1]);
			if (t == null) throw new ArgumentException("no GameObject at " + text);
			if (type.IsAssignableFrom(typeof(GameObject))) return t.gameObject;
			Component c = t.GetComponent(type);
			if (c == null) throw new ArgumentException("no " + type.Name + " on " + text);
			return c;
		}
	}

	public enum FontStyle { Normal, Bold }
	public enum TextAnchor { UpperLeft }
	public enum ScaleMode { StretchToFill, ScaleToFit = 2 }

	public class RectOffset { public int left, right, top, bottom; public RectOffset() { } public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; } }
	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
	public class GUIStyle {
		public string name = "";
		public FontStyle fontStyle;
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap, richText;
		public RectOffset overflow = new RectOffset();
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyle() { }
		/// <summary>
		/// Unity's copy constructor copies every setting, but here overflow is not copied and
		/// starts as a new all-zero RectOffset.
		/// </summary>
		public GUIStyle(GUIStyle other) { name = other.name; fontStyle = other.fontStyle; fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap; richText = other.richText; normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background }; }
		public static GUIStyle none { get { return new GUIStyle { name = "none" }; } }
	}
	public class GUISkin : Object {
		public GUIStyle box = new GUIStyle { name = "box" }, label = new GUIStyle { name = "label" }, button = new GUIStyle { name = "button" };
	}
	public class GUIContent {
		public string text, tooltip;
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public override string ToString() { return text; }
	}
	public sealed class GUILayoutOption { internal readonly string what; internal GUILayoutOption(string what) { this.what = what; } }

	public class Event {
		public static Event current { get; set; } = new Event();
	}

	public static class GUI {
		public static GUISkin skin = new GUISkin();
		public static Color color = Color.white, contentColor = Color.white;
		public static bool enabled = true;
		/// <summary>
		/// The position rect is ignored; the box only prints its text as a control line.
		/// </summary>
		public static void Box(Rect position, string text) { TextGUI.control("Box", text, null); }
	}

	public static class GUILayout {
		/// <summary>
		/// Layout options only carry a description, and no control here reads them, so sizes and
		/// expansion have no effect as they would in Unity.
		/// </summary>
		public static GUILayoutOption Width(float w) { return new GUILayoutOption("width " + w); }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption("height " + h); }
		public static GUILayoutOption MaxWidth(float w) { return new GUILayoutOption("maxWidth " + w); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption("expandWidth " + expand); }
		public static bool Button(string text, params GUILayoutOption[] options) { return TextGUI.button("Button", text); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return TextGUI.button("Button", text); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { TextGUI.control("Label", text, null); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { TextGUI.control("Label", content.text, null); }
		public static void Box(string text, params GUILayoutOption[] options) { TextGUI.control("Box", text, null); }
		/// <summary>
		/// Spacing and the horizontal and vertical groups do nothing here, so nesting is not shown
		/// and no layout is computed.
		/// </summary>
		public static void Space(float pixels) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
	}
}
