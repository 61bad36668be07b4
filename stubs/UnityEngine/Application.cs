// Stand-in for Unity's Application, Time, Debug, Screen, Input, QualitySettings and Resources: the
// project folder is the working directory, time advances only while the host plays frames,
// Resources loads from the project's folders named Resources under Assets/.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class Application {
		public static bool isPlaying { get; internal set; }
		public static string dataPath { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets"); } }
		public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
		/// <summary>
		/// Only prints the URL; Unity opens it in the default browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 0.02f;
		public static int frameCount { get; internal set; }
		static readonly DateTime start = DateTime.Now;
		/// <summary>
		/// Counts from when the Time class's statics are set up, not from program start as in
		/// Unity.
		/// </summary>
		public static float realtimeSinceStartup { get { return (float)(DateTime.Now - start).TotalSeconds; } }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message); }
		public static void DrawLine(Vector3 start, Vector3 end) { DrawLine(start, end, Color.white); }
		/// <summary>
		/// duration and depthTest are ignored and the line is printed, where Unity draws it in the
		/// Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f, bool depthTest = true) { Console.WriteLine("DrawLine " + start + " -> " + end + " " + color); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f, bool depthTest = true) { DrawLine(start, start + dir, color); }
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 1280x720; Unity reports the current window or screen size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public static class Input {
		/// <summary>
		/// Always 0 for any name; Unity returns the axis's current value and throws an
		/// ArgumentException for an axis not set up in the Input Manager.
		/// </summary>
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

	// Unity's key names, numbered as Unity numbers them.
	public enum KeyCode {
		None = 0, Backspace = 8, Tab, Clear = 12, Return, Pause = 19, Escape = 27,
		Space = 32, Exclaim, DoubleQuote, Hash, Dollar, Ampersand = 38, Quote, LeftParen, RightParen, Asterisk, Plus, Comma, Minus, Period, Slash,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Colon, Semicolon, Less, Equals, Greater, Question, At,
		LeftBracket = 91, Backslash, RightBracket, Caret, Underscore, BackQuote,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9, KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown, F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, RightApple, LeftApple, LeftWindows, RightWindows, AltGr,
		Help = 315, Print, SysReq, Break, Menu, Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19,
		Joystick1Button0, Joystick1Button1, Joystick1Button2, Joystick1Button3, Joystick1Button4, Joystick1Button5, Joystick1Button6, Joystick1Button7, Joystick1Button8, Joystick1Button9, Joystick1Button10, Joystick1Button11, Joystick1Button12, Joystick1Button13, Joystick1Button14, Joystick1Button15, Joystick1Button16, Joystick1Button17, Joystick1Button18, Joystick1Button19,
		Joystick2Button0, Joystick2Button1, Joystick2Button2, Joystick2Button3, Joystick2Button4, Joystick2Button5, Joystick2Button6, Joystick2Button7, Joystick2Button8, Joystick2Button9, Joystick2Button10, Joystick2Button11, Joystick2Button12, Joystick2Button13, Joystick2Button14, Joystick2Button15, Joystick2Button16, Joystick2Button17, Joystick2Button18, Joystick2Button19,
		Joystick3Button0, Joystick3Button1, Joystick3Button2, Joystick3Button3, Joystick3Button4, Joystick3Button5, Joystick3Button6, Joystick3Button7, Joystick3Button8, Joystick3Button9, Joystick3Button10, Joystick3Button11, Joystick3Button12, Joystick3Button13, Joystick3Button14, Joystick3Button15, Joystick3Button16, Joystick3Button17, Joystick3Button18, Joystick3Button19,
		Joystick4Button0, Joystick4Button1, Joystick4Button2, Joystick4Button3, Joystick4Button4, Joystick4Button5, Joystick4Button6, Joystick4Button7, Joystick4Button8, Joystick4Button9, Joystick4Button10, Joystick4Button11, Joystick4Button12, Joystick4Button13, Joystick4Button14, Joystick4Button15, Joystick4Button16, Joystick4Button17, Joystick4Button18, Joystick4Button19
	}

	public static class QualitySettings {
		public static float shadowDistance = 150f;
		public static int pixelLightCount = 4;
	}

	public static class Resources {
		public static Object Load(string path) { return Load(path, null); }
		// The first asset of the type asked for at PATH.* under a Resources folder; null when none is.
		public static Object Load(string path, Type systemTypeInstance) {
			if (!Directory.Exists(Application.dataPath)) return null;
			return Directory.GetFiles(Application.dataPath, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => Path.GetRelativePath(Directory.GetCurrentDirectory(), f).Replace('\\', '/'))
				.Where(f => Path.ChangeExtension(f, null).EndsWith("/Resources/" + path, StringComparison.Ordinal))
				.Select(f => AssetFiles.load(f, systemTypeInstance)).FirstOrDefault(asset => asset != null);
		}
		public static Object LoadAssetAtPath(string assetPath, Type type) { return AssetFiles.load(assetPath, type); }
		/// <summary>
		/// Does nothing and returns void; Unity's version unloads unreferenced assets and returns
		/// an AsyncOperation.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
		public byte[] bytes { get; internal set; }
	}
}
