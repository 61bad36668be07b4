// Stand-in for Unity's EditorGUILayout, EditorGUI, EditorStyles and EditorGUIUtility as text: each
// control prints one numbered line through TextGUI (kind, label, value) and returns the value the
// host typed for it once, else the value it was given; layout groups draw nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor {
	/// <summary>
	/// Unity's MessageType also has None = 0; it is absent here, and Info starts at 1 so Warning
	/// and Error keep Unity's numbers.
	/// </summary>
	public enum MessageType { Info = 1, Warning, Error }

	public static class EditorGUILayout {
		// Prints the control; a typed value comes back parsed to the type, unless GUI.enabled is off.
		// Text the type can't take leaves the value, as in Unity.
		internal static object field(string kind, string label, object value, Type type) {
			bool before = TextGUI.changed;
			string text = TextGUI.control(GUI.enabled ? kind : kind + "(disabled)", label, show(value));
			if (!GUI.enabled) { TextGUI.changed = before; return value; }
			if (text == null) return value;
			try {
				return parse(text, type, value);
			} catch (Exception e) {
				Console.WriteLine("'" + label + "' keeps its value: " + e.Message);
				return value;
			}
		}
		static T field<T>(string kind, string label, T value) { return (T)field(kind, label, value, typeof(T)); }
		static object show(object value) {
			var curve = value as AnimationCurve;
			if (curve != null) return string.Join(" ", curve.keys.Select(k => "(" + k.time.ToString(CultureInfo.InvariantCulture) + ", " + k.value.ToString(CultureInfo.InvariantCulture) + ")"));
			return value;
		}
		static object parse(string text, Type type, object current) {
			if (type == typeof(AnimationCurve)) {
				float[] n = Regex.Matches(text, @"-?\d+(\.\d+)?(e-?\d+)?").Cast<Match>().Select(m => float.Parse(m.Value, CultureInfo.InvariantCulture)).ToArray();
				var curve = new AnimationCurve();
				for (int i = 0; i + 1 < n.Length; i += 2) curve.AddKey(n[i], n[i + 1]);
				return curve;
			}
			if (type == typeof(LayerMask)) return (LayerMask)int.Parse(text, CultureInfo.InvariantCulture);
			return TextGUI.parse(text, type, current);
		}
		static string kindOf(Type type) {
			if (type == typeof(bool)) return "Toggle";
			if (type == typeof(float) || type == typeof(double)) return "FloatField";
			if (type.IsPrimitive) return "IntField";
			if (type == typeof(string)) return "TextField";
			if (type.IsEnum) return "EnumPopup";
			if (typeof(Object).IsAssignableFrom(type)) return "ObjectField";
			if (type == typeof(Color)) return "ColorField";
			if (type == typeof(AnimationCurve)) return "CurveField";
			if (type == typeof(Vector2) || type == typeof(Vector3) || type == typeof(Vector4)) return type.Name + "Field";
			return type.Name;
		}

		/// <summary>
		/// Every GUILayoutOption is ignored in this stub, and ObjectField also ignores
		/// allowSceneObjects; in Unity the options size the control, and false keeps scene objects
		/// out.
		/// </summary>
		public static Object ObjectField(string label, Object obj, Type objType, bool allowSceneObjects, params GUILayoutOption[] options) { return (Object)field("ObjectField", label, obj, objType); }
		public static float FloatField(string label, float value, params GUILayoutOption[] options) { return field("FloatField", label, value); }
		public static float FloatField(float value, params GUILayoutOption[] options) { return FloatField("", value, options); }
		public static int IntField(string label, int value, params GUILayoutOption[] options) { return field("IntField", label, value); }
		public static string TextField(string label, string text, params GUILayoutOption[] options) { return field("TextField", label, text); }
		public static bool Toggle(string label, bool value, params GUILayoutOption[] options) { return field("Toggle", label, value); }
		public static bool ToggleLeft(string label, bool value, params GUILayoutOption[] options) { return field("ToggleLeft", label, value); }
		public static float Slider(string label, float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return Mathf.Clamp(field("Slider", label, value), leftValue, rightValue); }
		public static float Slider(float value, float leftValue, float rightValue, params GUILayoutOption[] options) { return Slider("", value, leftValue, rightValue, options); }
		public static int IntSlider(string label, int value, int leftValue, int rightValue, params GUILayoutOption[] options) { return Mathf.Clamp(field("IntSlider", label, value), leftValue, rightValue); }
		public static int IntSlider(int value, int leftValue, int rightValue, params GUILayoutOption[] options) { return IntSlider("", value, leftValue, rightValue, options); }
		public static Enum EnumPopup(string label, Enum selected, params GUILayoutOption[] options) { return (Enum)field("EnumPopup", label, selected, selected.GetType()); }
		public static Enum EnumPopup(Enum selected, params GUILayoutOption[] options) { return EnumPopup("", selected, options); }
		// The host types an option's index or its text.
		public static int Popup(string label, int selectedIndex, string[] displayedOptions, params GUILayoutOption[] options) {
			string shown = selectedIndex >= 0 && selectedIndex < displayedOptions.Length ? displayedOptions[selectedIndex] : "";
			string text = TextGUI.control("Popup", label, selectedIndex + " " + shown + " [" + string.Join("|", displayedOptions) + "]");
			if (text == null || !GUI.enabled) return selectedIndex;
			int index;
			if (!int.TryParse(text, out index)) index = Array.IndexOf(displayedOptions, text);
			return index >= 0 && index < displayedOptions.Length ? index : selectedIndex;
		}
		public static Vector2 Vector2Field(string label, Vector2 value, params GUILayoutOption[] options) { return field("Vector2Field", label, value); }
		public static Vector3 Vector3Field(string label, Vector3 value, params GUILayoutOption[] options) { return field("Vector3Field", label, value); }
		public static Color ColorField(string label, Color value, params GUILayoutOption[] options) { return field("ColorField", label, value); }
		public static AnimationCurve CurveField(string label, AnimationCurve value, params GUILayoutOption[] options) { return field("CurveField", label, value); }
		public static void LabelField(string label, params GUILayoutOption[] options) { TextGUI.control("Label", label, ""); }
		public static void HelpBox(string message, MessageType type) { TextGUI.control("HelpBox", message, type); }
		/// <summary>
		/// wide is ignored; in Unity it lets the box also span the label column.
		/// </summary>
		public static void HelpBox(string message, MessageType type, bool wide) { HelpBox(message, type); }
		// A click toggles it.
		public static bool Foldout(bool foldout, string content) { return TextGUI.button(foldout ? "Foldout(open)" : "Foldout(closed)", content) ? !foldout : foldout; }
		public static void Space() { }
		public static Rect BeginHorizontal(params GUILayoutOption[] options) { return new Rect(); }
		public static void EndHorizontal() { }
		public static Rect BeginVertical(params GUILayoutOption[] options) { return new Rect(); }
		public static void EndVertical() { }
		/// <summary>
		/// Returns the position it was given, where Unity returns the new position after the user
		/// scrolls.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }

		public static bool PropertyField(SerializedProperty property, params GUILayoutOption[] options) { return PropertyField(property, null, false, options); }
		public static bool PropertyField(SerializedProperty property, bool includeChildren, params GUILayoutOption[] options) { return PropertyField(property, null, includeChildren, options); }
		public static bool PropertyField(SerializedProperty property, GUIContent label, bool includeChildren, params GUILayoutOption[] options) {
			return draw(property, label == null ? property.displayName : label.text, includeChildren, 0);
		}
		// A value prints one control; an array its size (typing a number resizes it) and, with the
		// children, its elements "label[i]"; a serializable class a line and its fields "label.field".
		static bool draw(SerializedProperty p, string label, bool children, int depth) {
			if (p.isArray) {
				int size = (int)field("Array", label, p.arraySize, typeof(int));
				if (size != p.arraySize) p.arraySize = size;
				if (children) for (int i = 0; i < p.arraySize; i++) draw(p.GetArrayElementAtIndex(i), label + "[" + i + "]", true, depth + 1);
				return children;
			}
			if (p.hasChildren) {
				TextGUI.control("Generic", label, p.type.Name);
				if (children && depth < 7) foreach (SerializedProperty c in p.children) if (c.visible) draw(c, label + "." + c.displayName, true, depth + 1);
				return children;
			}
			object before = p.value, after = field(kindOf(p.type), label, before, p.type);
			if (!ReferenceEquals(before, after)) p.value = after;
			return false;
		}
	}

	public static class EditorGUI {
		static readonly Stack<bool> changeChecks = new Stack<bool>();
		/// <summary>
		/// Only stored; no printed line is indented by it, whereas Unity indents the controls that
		/// follow.
		/// </summary>
		public static int indentLevel { get; set; }
		// True when a control between the two returned a typed value or a click.
		public static void BeginChangeCheck() { changeChecks.Push(TextGUI.changed); TextGUI.changed = false; }
		public static bool EndChangeCheck() {
			bool changed = TextGUI.changed;
			TextGUI.changed = (changeChecks.Count > 0 && changeChecks.Pop()) || changed;
			return changed;
		}
		/// <summary>
		/// position, mat, scaleMode and imageAspect are ignored and only the texture's name and
		/// size are printed, where Unity draws the texture into position.
		/// </summary>
		public static void DrawPreviewTexture(Rect position, Texture image, Material mat = null, ScaleMode scaleMode = ScaleMode.StretchToFill, float imageAspect = 0f) {
			TextGUI.control("PreviewTexture", image == null ? "" : image.name, image == null ? "None" : image.width + "x" + image.height);
		}
		public static void ProgressBar(Rect position, float value, string text) { TextGUI.control("ProgressBar", text, value); }
		public static void LabelField(Rect position, string label) { TextGUI.control("Label", label, ""); }
	}

	public static class EditorStyles {
		public static GUIStyle miniButton { get; } = new GUIStyle { name = "miniButton" };
	}

	public static class EditorGUIUtility {
		static float label;
		// 0 sets the default back, as in Unity.
		public static float labelWidth { get { return label > 0f ? label : 150f; } set { label = value; } }
	}
}
