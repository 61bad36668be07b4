// Stand-in for Unity's Handles (scene-view drawing and handles): each call prints what it draws,
// and a handle gives back the position it was given, as when nobody drags it.
using System;
using UnityEngine;

namespace UnityEditor {
	public static class Handles {
		public delegate void DrawCapFunction(int controlID, Vector3 position, Quaternion rotation, float size);
		public static Color color = Color.white;
		static void draw(string what) { Console.WriteLine("Handles." + what + " " + color); }
		public static void SphereCap(int controlID, Vector3 position, Quaternion rotation, float size) { draw("SphereCap " + position + " size " + size); }
		public static void DrawLine(Vector3 p1, Vector3 p2) { draw("DrawLine " + p1 + " -> " + p2); }
		public static void DrawAAPolyLine(float width, params Vector3[] points) { draw("DrawAAPolyLine width " + width + " " + string.Join(" -> ", points)); }
		public static void DrawSolidArc(Vector3 center, Vector3 normal, Vector3 from, float angle, float radius) { draw("DrawSolidArc " + center + " normal " + normal + " from " + from + " angle " + angle + " r " + radius); }
		public static void Label(Vector3 position, string text) { draw("Label " + position + " '" + text + "'"); }
		// The cap is drawn through the given function.
		public static Vector3 FreeMoveHandle(Vector3 position, Quaternion rotation, float size, Vector3 snap, DrawCapFunction capFunc) {
			draw("FreeMoveHandle " + position + " size " + size);
			if (capFunc != null) capFunc(0, position, rotation, size);
			return position;
		}
		public static Vector3 PositionHandle(Vector3 position, Quaternion rotation) { draw("PositionHandle " + position); return position; }
	}
}
