// Stand-in for Unity's Editor, the inspector of an object: CreateEditor picks the [CustomEditor]
// for the target's type (else this default one) and sends Awake and OnEnable once the target is
// set; the default inspector draws each visible serialized field as a text control.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor {
	public class Editor : ScriptableObject {
		Object[] inspected = new Object[0];
		SerializedObject serialized;
		public Object target { get { return inspected.Length > 0 ? inspected[0] : null; } set { inspected = new[] { value }; serialized = null; } }
		public SerializedObject serializedObject { get { return serialized ?? (serialized = new SerializedObject(target)); } }

		public virtual void OnInspectorGUI() { DrawDefaultInspector(); }
		// True when the host typed a value for one of the fields.
		public bool DrawDefaultInspector() {
			EditorGUI.BeginChangeCheck();
			foreach (SerializedProperty p in serializedObject.properties) if (p.visible) EditorGUILayout.PropertyField(p, true);
			serializedObject.ApplyModifiedProperties();
			return EditorGUI.EndChangeCheck();
		}
		// The host draws the inspector again after each command.
		public void Repaint() { }

		public static Editor CreateEditor(Object targetObject) { return CreateEditor(new[] { targetObject }, null); }
		public static Editor CreateEditor(Object[] targetObjects, Type editorType) {
			var editor = (Editor)construct(editorType ?? editorFor(targetObjects[0].GetType()));
			editor.inspected = targetObjects;
			editor.enable();
			return editor;
		}
		// The [CustomEditor] naming the type, else the nearest base type's one for child classes.
		static Type editorFor(Type type) {
			var editors = AppDomain.CurrentDomain.GetAssemblies().SelectMany(types).Where(t => typeof(Editor).IsAssignableFrom(t) && !t.IsAbstract)
				.SelectMany(t => t.GetCustomAttributes(typeof(CustomEditor), false).Cast<CustomEditor>().Select(a => new { editor = t, a.inspectedType, a.editorForChildClasses })).ToList();
			for (Type b = type; b != null; b = b.BaseType) {
				var found = editors.FirstOrDefault(e => e.inspectedType == b && (b == type || e.editorForChildClasses));
				if (found != null) return found.editor;
			}
			return typeof(Editor);
		}
		static Type[] types(Assembly assembly) {
			try { return assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
		}
	}
}
