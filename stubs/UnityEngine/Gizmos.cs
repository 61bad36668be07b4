// Stand-in for Unity's Gizmos: each drawing call prints what it draws.
using System;

namespace UnityEngine {
	public static class Gizmos {
		public static Color color = Color.white;
		static void draw(string what) { Console.WriteLine("Gizmos." + what + " " + color); }
		public static void DrawSphere(Vector3 center, float radius) { draw("DrawSphere " + center + " r " + radius); }
	}
}
