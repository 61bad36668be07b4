// Stand-in for Unity's Application, Time, Debug, Screen, Input, QualitySettings and Resources: the
// project folder is the working directory, time advances only while the host plays frames, the
// game's own Resources are not here.
using System;
using System.IO;

namespace UnityEngine {
	public static class Application {
		public static bool isPlaying { get; internal set; }
		public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 0.02f;
		public static int frameCount { get; internal set; }
		static readonly DateTime start = DateTime.Now;
		public static float realtimeSinceStartup { get { return (float)(DateTime.Now - start).TotalSeconds; } }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message); }
		public static void DrawLine(Vector3 start, Vector3 end) { DrawLine(start, end, Color.white); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { Console.WriteLine("DrawLine " + start + " -> " + end + " " + color); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { DrawLine(start, start + dir, color); }
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Input {
		public static float GetAxis(string axisName) { return 0f; }
		// No key is down; a name Unity doesn't know throws, as in Unity 4.
		public static bool GetKey(string name) {
			if (!System.Text.RegularExpressions.Regex.IsMatch(name ?? "", @"^([a-z0-9`\-=\[\];',./\\]|\[([0-9]|[+\-*/.]|equals|enter)\]|f([1-9]|1[0-5])|up|down|left|right|space|return|enter|escape|backspace|tab|delete|insert|home|end|page up|page down|(left|right) (shift|ctrl|alt|cmd)|mouse [0-6]|joystick( [1-8])? button ([0-9]|1[0-9]))$"))
				throw new UnityException("Input Key named: " + name + " is unknown");
			return false;
		}
	}

	public class UnityException : Exception {
		public UnityException(string message) : base(message) { }
	}

	public enum KeyCode { None = 0, Space = 32, Alpha0 = 48, A = 97, LeftShift = 304, LeftControl = 306, LeftAlt = 308, Mouse0 = 323 }

	public static class QualitySettings {
		public static float shadowDistance = 150f;
		public static int pixelLightCount = 4;
	}

	public static class Resources {
		public static Object Load(string path) { return null; }
		public static Object Load(string path, Type systemTypeInstance) { return null; }
		public static Object LoadAssetAtPath(string assetPath, Type type) { return AssetFiles.load(assetPath, type); }
		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}
}
