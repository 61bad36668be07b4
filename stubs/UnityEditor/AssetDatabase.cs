// Stand-in for Unity's AssetDatabase, AssetImporter/TextureImporter and ShaderUtil: assets are the
// files under Assets/ (paths relative to the project folder), loaded once each by the engine's
// asset table; each image path has one TextureImporter holding its import settings.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor {
	public static class AssetDatabase {
		public static Object LoadAssetAtPath(string assetPath, Type type) { return AssetFiles.load(assetPath, type); }
		public static string GetAssetPath(Object assetObject) { string path; return (object)assetObject != null && AssetFiles.paths.TryGetValue(assetObject, out path) ? path : ""; }
		// Reads the file again into the loaded asset.
		public static void ImportAsset(string path) {
			var texture = AssetFiles.load(path, null) as Texture2D;
			if (texture != null) texture.LoadImage(File.ReadAllBytes(AssetFiles.fullPath(path)));
		}
	}

	public enum TextureImporterFormat { AutomaticCompressed = -1, ARGB32 = 5 }

	public class AssetImporter : Object {
		static readonly Dictionary<string, AssetImporter> importers = new Dictionary<string, AssetImporter>();
		public string assetPath { get; private set; }
		// One importer per asset path (a TextureImporter for an image); null when there is no asset.
		public static AssetImporter GetAtPath(string path) {
			AssetImporter importer;
			if (string.IsNullOrEmpty(path) || !File.Exists(AssetFiles.fullPath(path))) return null;
			if (!importers.TryGetValue(path, out importer)) {
				string ext = Path.GetExtension(path).ToLowerInvariant();
				importer = ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".tga" || ext == ".bmp" ? new TextureImporter() : new AssetImporter();
				importer.assetPath = path;
				importer.name = Path.GetFileNameWithoutExtension(path);
				importers[path] = importer;
			}
			return importer;
		}
	}

	public class TextureImporter : AssetImporter {
		public TextureImporterFormat textureFormat { get; set; } = TextureImporterFormat.AutomaticCompressed;
		public bool isReadable { get; set; }
	}

	public static class ShaderUtil {
		public enum ShaderPropertyType { Color, Vector, Float, Range, TexEnv }
		public static int GetPropertyCount(Shader s) { return s.propertyNames == null ? 0 : s.propertyNames.Length; }
		public static string GetPropertyName(Shader s, int propertyIdx) { return s.propertyNames[propertyIdx]; }
		public static ShaderPropertyType GetPropertyType(Shader s, int propertyIdx) { return (ShaderPropertyType)s.propertyTypes[propertyIdx]; }
	}
}
