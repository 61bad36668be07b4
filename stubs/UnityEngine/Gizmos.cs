// Stand-in for Unity's Gizmos: each drawing call prints what it draws.
using System;

namespace UnityEngine {
	public static class Gizmos {
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static void draw(string what) { Console.WriteLine("Gizmos." + what + " " + color); }
		public static void DrawLine(Vector3 from, Vector3 to) { draw("DrawLine " + from + " -> " + to); }
		public static void DrawRay(Vector3 from, Vector3 direction) { draw("DrawRay " + from + " " + direction); }
		public static void DrawSphere(Vector3 center, float radius) { draw("DrawSphere " + center + " r " + radius); }
		public static void DrawWireSphere(Vector3 center, float radius) { draw("DrawWireSphere " + center + " r " + radius); }
		public static void DrawCube(Vector3 center, Vector3 size) { draw("DrawCube " + center + " size " + size); }
		public static void DrawWireCube(Vector3 center, Vector3 size) { draw("DrawWireCube " + center + " size " + size); }
	}
}
