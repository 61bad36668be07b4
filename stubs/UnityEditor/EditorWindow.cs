// Stand-in for Unity's EditorWindow and SceneView: GetWindow makes a window once and keeps it in
// the list of open windows, whose OnGUI the host draws; Close takes it out. The scene view is only
// the state the scripts ask about.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEditor {
	public class EditorWindow : ScriptableObject {
		public static readonly List<EditorWindow> openWindows = new List<EditorWindow>();
		GUIContent content = new GUIContent("");
		public string title { get { return content.text; } set { content.text = value; } }

		public static EditorWindow GetWindow(Type t, bool utility = false, string title = null, bool focus = true) {
			EditorWindow window = openWindows.FirstOrDefault(w => w && w.GetType() == t);
			if (window == null) {
				window = (EditorWindow)CreateInstance(t);
				window.title = title ?? t.Name;
				window.Show();
			} else if (title != null) window.title = title;
			if (focus) window.Focus();
			return window;
		}
		public void Show() { if (!openWindows.Contains(this)) openWindows.Add(this); }
		public void Close() { openWindows.Remove(this); DestroyImmediate(this); }
		public void Focus() { Behaviour.call(this, "OnFocus"); }
	}

	public class SceneView : EditorWindow {
		static SceneView last;
		public bool m_SceneLighting;
		public static SceneView lastActiveSceneView { get { return last ?? (last = CreateInstance<SceneView>()); } }
		// Set by the host while it draws the scene (OnSceneGUI), null otherwise, as in Unity.
		public static SceneView currentDrawingSceneView { get; set; }
	}
}
