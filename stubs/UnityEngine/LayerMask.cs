// Stand-in for Unity's LayerMask: layer names are read from ProjectSettings/TagManager.asset.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine {
	/// <summary>
	/// Names load once from ProjectSettings/TagManager.asset in the working directory; without that
	/// file, unlike Unity, even Default is unnamed and NameToLayer returns -1.
	/// </summary>
	[Serializable]
	public struct LayerMask {
		public int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int mask) { return new LayerMask { m_Mask = mask }; }

		static string[] names;
		static string[] layers {
			get {
				if (names == null) {
					names = new string[32];
					string file = Path.Combine(Directory.GetCurrentDirectory(), "ProjectSettings", "TagManager.asset");
					if (File.Exists(file)) {
						Match block = Regex.Match(File.ReadAllText(file), @"layers:\s*\n((?:\s*-.*\n?)*)");
						string[] rows = Regex.Split(block.Groups[1].Value.Trim(), @"\s*\n\s*");
						for (int i = 0; i < rows.Length && i < 32; i++) names[i] = rows[i].TrimStart('-').Trim();
					}
				}
				return names;
			}
		}
		public static string LayerToName(int layer) { return layer < 0 || layer > 31 ? "" : layers[layer] ?? ""; }
		public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName); }
	}
}
