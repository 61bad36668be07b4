// Stand-in for Unity's Handles (scene-view drawing and handles): each call prints what it draws,
// and a handle, numbered in its scene drawing, gives back the position it was given, as when nobody
// drags it, or the position the host dragged it to.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEditor {
	public static class Handles {
		public delegate void DrawCapFunction(int controlID, Vector3 position, Quaternion rotation, float size);
		public static Color color = Color.white;
		static void draw(string what) { TextGUI.print("Handles." + what + " " + color); }
		// The host's drags for the next scene drawing: handle number to world position.
		public static readonly Dictionary<int, Vector3> dragged = new Dictionary<int, Vector3>();
		static int handles;
		public static void begin() { handles = 0; }
		static Vector3 handle(string what, Vector3 position) {
			int n = ++handles;
			Vector3 to;
			draw(what + " #" + n + " " + position);
			return dragged.TryGetValue(n, out to) ? to : position;
		}
		public static void SphereCap(int controlID, Vector3 position, Quaternion rotation, float size) { draw("SphereCap " + position + " size " + size); }
		public static void DrawLine(Vector3 p1, Vector3 p2) { draw("DrawLine " + p1 + " -> " + p2); }
		public static void DrawAAPolyLine(float width, params Vector3[] points) { draw("DrawAAPolyLine width " + width + " " + string.Join(" -> ", points)); }
		public static void DrawSolidArc(Vector3 center, Vector3 normal, Vector3 from, float angle, float radius) { draw("DrawSolidArc " + center + " normal " + normal + " from " + from + " angle " + angle + " r " + radius); }
		public static void Label(Vector3 position, string text) { draw("Label " + position + " '" + text + "'"); }
		// The cap is drawn through the given function.
		public static Vector3 FreeMoveHandle(Vector3 position, Quaternion rotation, float size, Vector3 snap, DrawCapFunction capFunc) {
			Vector3 to = handle("FreeMoveHandle", position);
			if (capFunc != null) capFunc(0, position, rotation, size);
			return to;
		}
		public static Vector3 PositionHandle(Vector3 position, Quaternion rotation) { return handle("PositionHandle", position); }
	}
}
