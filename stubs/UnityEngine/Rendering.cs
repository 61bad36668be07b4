// Stand-in for Unity's rendering objects: meshes, materials, shaders, textures, renderers,
// cameras, line renderers and particle systems hold their data; nothing is drawn. Shader.Find
// knows a small table of shaders with their properties; Texture2D codes PNG for real.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
[assembly: InternalsVisibleTo("UnityEditor")]
[assembly: InternalsVisibleTo("UnityHost")]

namespace UnityEngine {
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, DXT1 = 10, DXT5 = 12 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public struct CombineInstance { public Mesh mesh; public int subMeshIndex; public Matrix4x4 transform; }
	public struct BoneWeight { public float weight0, weight1, weight2, weight3; public int boneIndex0, boneIndex1, boneIndex2, boneIndex3; }

	public sealed class Mesh : Object {
		Vector3[] meshVertices = new Vector3[0];
		int[][] subMeshes = { new int[0] };
		public Vector3[] vertices { get { return (Vector3[])meshVertices.Clone(); } set { meshVertices = (Vector3[])value.Clone(); RecalculateBounds(); } }
		/// <summary>
		/// These arrays are stored and handed back as the same instance, so editing one read from
		/// them edits the mesh; Unity copies on get and set, as vertices does here.
		/// </summary>
		public Vector3[] normals { get; set; } = new Vector3[0];
		public Vector4[] tangents { get; set; } = new Vector4[0];
		public Vector2[] uv { get; set; } = new Vector2[0];
		public Vector2[] uv2 { get; set; } = new Vector2[0];
		public Vector2[] uv1 { get { return uv2; } set { uv2 = value; } }
		public Color[] colors { get; set; } = new Color[0];
		/// <summary>
		/// colors and colors32 are separate arrays here, so setting one leaves the other as it was;
		/// in Unity both read and write the same vertex colour channel.
		/// </summary>
		public Color32[] colors32 { get; set; } = new Color32[0];
		public BoneWeight[] boneWeights { get; set; } = new BoneWeight[0];
		public Matrix4x4[] bindposes { get; set; } = new Matrix4x4[0];
		/// <summary>
		/// Indices are kept as given, even past vertexCount; Unity refuses such an array and logs
		/// an error.
		/// </summary>
		public int[] triangles { get { return subMeshes.SelectMany(s => s).ToArray(); } set { subMeshes = new[] { (int[])value.Clone() }; } }
		public Bounds bounds { get; set; }
		public int vertexCount { get { return meshVertices.Length; } }
		public int subMeshCount { get { return subMeshes.Length; } set { Array.Resize(ref subMeshes, value); for (int i = 0; i < value; i++) if (subMeshes[i] == null) subMeshes[i] = new int[0]; } }
		public int blendShapeCount { get { return blendShapes.Count; } }
		internal readonly List<string> blendShapes = new List<string>();
		public void Clear() { meshVertices = new Vector3[0]; subMeshes = new[] { new int[0] }; normals = new Vector3[0]; tangents = new Vector4[0]; uv = uv2 = new Vector2[0]; colors = new Color[0]; bounds = new Bounds(); }
		public void RecalculateBounds() {
			if (meshVertices.Length == 0) { bounds = new Bounds(); return; }
			var b = new Bounds(meshVertices[0], Vector3.zero);
			foreach (Vector3 v in meshVertices) b.Encapsulate(v);
			bounds = b;
		}
		public void RecalculateNormals() {
			var n = new Vector3[meshVertices.Length];
			int[] t = triangles;
			for (int i = 0; i + 2 < t.Length; i += 3) {
				Vector3 f = Vector3.Cross(meshVertices[t[i + 1]] - meshVertices[t[i]], meshVertices[t[i + 2]] - meshVertices[t[i]]);
				n[t[i]] += f; n[t[i + 1]] += f; n[t[i + 2]] += f;
			}
			normals = n.Select(v => v.normalized).ToArray();
		}
		/// <summary>
		/// Leaves the mesh untouched; Unity's Optimize reorders vertices and triangles for the GPU.
		/// </summary>
		public void Optimize() { }

		static readonly Dictionary<PrimitiveType, Mesh> primitives = new Dictionary<PrimitiveType, Mesh>();
		// A unit cube, or a cylinder of 16 sides (height 2), or a one-quad plane: one built-in mesh
		// each, shared as Unity's primitives are.
		internal static Mesh primitive(PrimitiveType type) {
			Mesh m;
			if (primitives.TryGetValue(type, out m) && m) return m;
			primitives[type] = m = new Mesh { name = type.ToString() };
			var v = new List<Vector3>(); var t = new List<int>();
			// Capsule takes the same open 16-sided tube as Cylinder, with no end caps; Unity's
			// Capsule has hemispherical ends and its Cylinder is capped.
			if (type == PrimitiveType.Cylinder || type == PrimitiveType.Capsule) {
				for (int i = 0; i < 16; i++) {
					float a = i * Mathf.PI * 2f / 16f;
					v.Add(new Vector3(Mathf.Cos(a) * 0.5f, -1f, Mathf.Sin(a) * 0.5f));
					v.Add(new Vector3(Mathf.Cos(a) * 0.5f, 1f, Mathf.Sin(a) * 0.5f));
					int j = (i + 1) % 16;
					t.AddRange(new[] { 2 * i, 2 * i + 1, 2 * j, 2 * j, 2 * i + 1, 2 * j + 1 });
				}
			} else if (type == PrimitiveType.Plane || type == PrimitiveType.Quad) {
				// Plane and Quad both get this 1 by 1 quad on the XZ plane; Unity's Plane spans 10
				// by 10 units and its Quad lies in the XY plane.
				v.AddRange(new[] { new Vector3(-0.5f, 0f, -0.5f), new Vector3(0.5f, 0f, -0.5f), new Vector3(-0.5f, 0f, 0.5f), new Vector3(0.5f, 0f, 0.5f) });
				t.AddRange(new[] { 0, 2, 1, 2, 3, 1 });
			} else {
				// Sphere also falls to this unit cube; Unity's Sphere is a round mesh of diameter
				// 1.
				for (int i = 0; i < 8; i++) v.Add(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f));
				t.AddRange(new[] { 0, 2, 1, 1, 2, 3, 4, 5, 6, 5, 7, 6, 0, 1, 4, 1, 5, 4, 2, 6, 3, 3, 6, 7, 0, 4, 2, 2, 4, 6, 1, 3, 5, 3, 7, 5 });
			}
			m.vertices = v.ToArray();
			m.triangles = t.ToArray();
			m.uv = v.Select(p => new Vector2(p.x + 0.5f, p.z + 0.5f)).ToArray();
			m.RecalculateNormals();
			return m;
		}
	}

	public class Shader : Object {
		// name -> (property name, ShaderUtil.ShaderPropertyType number: Color 0, Vector 1, Float 2, Range 3, TexEnv 4)
		internal static readonly Dictionary<string, string[]> table = new Dictionary<string, string[]> {
			{ "Diffuse", new[] { "_Color:0", "_MainTex:4" } },
			{ "Bumped Diffuse", new[] { "_Color:0", "_MainTex:4", "_BumpMap:4" } },
			{ "Bumped Specular", new[] { "_Color:0", "_SpecColor:0", "_Shininess:3", "_MainTex:4", "_BumpMap:4" } },
			{ "Transparent/Diffuse", new[] { "_Color:0", "_MainTex:4" } },
			{ "Lux/Bumped Specular", new[] { "_Color:0", "_SpecColor:0", "_Shininess:3", "_MainTex:4", "_SpecTex:4", "_BumpMap:4" } },
		};
		internal string[] propertyNames;
		internal int[] propertyTypes;
		public static Shader Find(string name) {
			string[] props;
			if (name == null || !table.TryGetValue(name, out props)) return null;
			// A new Shader comes back on every call, so two finds of one name give objects that
			// are not ==; Unity returns the same shader object.
			return new Shader { name = name, propertyNames = props.Select(p => p.Split(':')[0]).ToArray(), propertyTypes = props.Select(p => int.Parse(p.Split(':')[1])).ToArray() };
		}
	}

	public class Material : Object {
		static Material shared;
		// One built-in default material, shared by every primitive as in Unity.
		internal static Material defaultMaterial { get { return shared ?? (shared = new Material(Shader.Find("Diffuse")) { name = "Default-Diffuse" }); } }
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public Shader shader { get; set; }
		public int renderQueue { get; set; } = 2000;
		public int passCount { get { return 1; } }
		public string[] shaderKeywords { get; set; } = new string[0];
		public Material(Shader shader) { this.shader = shader; }
		T get<T>(string name, T fallback) { object v; return values.TryGetValue(name, out v) && v is T ? (T)v : fallback; }
		/// <summary>
		/// Also true for any name ever set through the Set methods; Unity checks only the shader's
		/// properties.
		/// </summary>
		public bool HasProperty(string name) { return values.ContainsKey(name) || (shader != null && shader.propertyNames.Contains(name)); }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }
		public Color GetColor(string name) { return get(name, Color.white); }
		public void SetColor(string name, Color value) { values[name] = value; }
		public Vector4 GetVector(string name) { return get(name, Vector4.zero); }
		public void SetVector(string name, Vector4 value) { values[name] = value; }
		public float GetFloat(string name) { return get(name, 0f); }
		public void SetFloat(string name, float value) { values[name] = value; }
		public Texture GetTexture(string name) { return get<Texture>(name, null); }
		public void SetTexture(string name, Texture value) { values[name] = value; }
		public Vector2 GetTextureOffset(string name) { return get(name + "_ST_offset", Vector2.zero); }
		public void SetTextureOffset(string name, Vector2 value) { values[name + "_ST_offset"] = value; }
		public Vector2 GetTextureScale(string name) { return get(name + "_ST_scale", Vector2.one); }
		public void SetTextureScale(string name, Vector2 value) { values[name + "_ST_scale"] = value; }
	}

	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
		public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
		public TextureWrapMode wrapMode { get; set; }
		public int anisoLevel { get; set; } = 1;
		public float mipMapBias { get; set; }
	}

	public class Texture2D : Texture {
		Color[] pixels;
		byte[] raw;
		public TextureFormat format { get; private set; }
		public bool alphaIsTransparency { get; set; }
		/// <summary>
		/// Always 1, even for a texture made with mipmaps; Unity reports the whole mip chain.
		/// </summary>
		public int mipmapCount { get { return 1; } }
		public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height, format, mipmap, false) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap, bool linear) {
			base.width = width; base.height = height; this.format = format;
			pixels = Enumerable.Repeat(new Color(0.804f, 0.804f, 0.804f, 1f), width * height).ToArray();
		}
		/// <summary>
		/// Coordinates outside the texture are always clamped here; Unity clamps or repeats them by
		/// wrapMode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		public void SetPixels(Color[] colors) { pixels = (Color[])colors.Clone(); }
		public Color32[] GetPixels32() { return pixels.Select(c => (Color32)c).ToArray(); }
		public void SetPixels32(Color32[] colors) { pixels = colors.Select(c => (Color)c).ToArray(); }
		public void Apply() { }
		/// <summary>
		/// The bytes are kept only for GetRawTextureData and pixels stay as they were, so GetPixel
		/// and EncodeToPNG ignore them; in Unity they replace the texture's contents.
		/// </summary>
		public void LoadRawTextureData(byte[] data) { raw = (byte[])data.Clone(); }
		/// <summary>
		/// Without loaded data this gives RGBA with the top row first, whatever the format; Unity's
		/// raw data starts at the bottom row in the texture's own format.
		/// </summary>
		public byte[] GetRawTextureData() { return raw != null ? (byte[])raw.Clone() : rgba(); }
		// Rows go bottom-up in Unity and top-down in PNG.
		byte[] rgba() {
			var bytes = new byte[width * height * 4];
			for (int y = 0; y < height; y++) for (int x = 0; x < width; x++) {
				Color32 c = pixels[(height - 1 - y) * width + x];
				int o = (y * width + x) * 4;
				bytes[o] = c.r; bytes[o + 1] = c.g; bytes[o + 2] = c.b; bytes[o + 3] = c.a;
			}
			return bytes;
		}
		public byte[] EncodeToPNG() {
			using (var stream = new MemoryStream()) {
				new StbImageWriteSharp.ImageWriter().WritePng(rgba(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
				return stream.ToArray();
			}
		}
		public bool LoadImage(byte[] data) {
			StbImageSharp.ImageResult image;
			try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); } catch (Exception) { return false; }
			base.width = image.Width; base.height = image.Height; format = TextureFormat.RGBA32; raw = null;
			pixels = new Color[width * height];
			for (int y = 0; y < height; y++) for (int x = 0; x < width; x++) {
				int o = ((height - 1 - y) * width + x) * 4;
				pixels[y * width + x] = new Color32(image.Data[o], image.Data[o + 1], image.Data[o + 2], image.Data[o + 3]);
			}
			return true;
		}
		internal static Texture2D fromFile(string path) {
			var tex = new Texture2D(2, 2) { name = Path.GetFileNameWithoutExtension(path) };
			return tex.LoadImage(File.ReadAllBytes(path)) ? tex : null;
		}
	}

	public class RenderTexture : Texture {
		public int depth { get; set; }
		public RenderTexture(int width, int height, int depth) { base.width = width; base.height = height; this.depth = depth; }
	}

	// Assets/... paths as files under Application.dataPath: images load as Texture2D, text as TextAsset.
	internal static class AssetFiles {
		internal static readonly Dictionary<Object, string> paths = new Dictionary<Object, string>();
		internal static string fullPath(string assetPath) { return Path.Combine(Directory.GetCurrentDirectory(), assetPath); }
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		// The same path gives the same asset, as in Unity's asset database.
		internal static Object load(string assetPath, Type type) {
			Object asset;
			if (assetPath != null && loaded.TryGetValue(assetPath, out asset) && asset) return type == null || type.IsInstanceOfType(asset) ? asset : null;
			string file = fullPath(assetPath ?? "");
			if (string.IsNullOrEmpty(assetPath) || !File.Exists(file)) return null;
			asset = null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			if (ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".tga" || ext == ".bmp") asset = Texture2D.fromFile(file);
			else if (ext == ".txt" || ext == ".xml" || ext == ".bytes" || ext == ".json") asset = new TextAsset { text = File.ReadAllText(file), bytes = File.ReadAllBytes(file) };
			else if (ext == ".mat") asset = material(File.ReadAllLines(file));
			else if (ext == ".obj") asset = mesh(File.ReadAllLines(file));
			else if (ext == ".wav") asset = wave(File.ReadAllBytes(file));
			else if (ext == ".prefab") asset = prefab(File.ReadAllLines(file));
			if (asset == null) return null;
			asset.name = Path.GetFileNameWithoutExtension(file);
			paths[asset] = assetPath;
			loaded[assetPath] = asset;
			return type == null || type.IsInstanceOfType(asset) ? asset : null;
		}
		static float[] numbers(string[] words, int from) { return words.Skip(from).Select(w => float.Parse(w.Split('/')[0], System.Globalization.CultureInfo.InvariantCulture)).ToArray(); }
		// A material stands here as text lines: "shader NAME", then "PROPERTY VALUE" for each shader
		// property set (a color or vector as numbers, a float, a texture as its Assets/... path).
		static Material material(string[] lines) {
			var mat = new Material((Shader)null);
			foreach (string[] w in lines.Select(l => l.Trim().Split(new[] { ' ' }, 2)).Where(w => w.Length == 2)) {
				if (w[0] == "shader") { mat.shader = Shader.Find(w[1]); continue; }
				int i = mat.shader == null ? -1 : Array.IndexOf(mat.shader.propertyNames, w[0]);
				if (i < 0) continue;
				int kind = mat.shader.propertyTypes[i];
				float[] f = kind == 4 ? null : numbers(w[1].Split(' '), 0);
				if (kind == 4) mat.SetTexture(w[0], (Texture)load(w[1], typeof(Texture)));
				else if (kind == 0) mat.SetColor(w[0], new Color(f[0], f[1], f[2], f.Length > 3 ? f[3] : 1f));
				else if (kind == 1) mat.SetVector(w[0], new Vector4(f[0], f[1], f[2], f.Length > 3 ? f[3] : 0f));
				else mat.SetFloat(w[0], f[0]);
			}
			return mat.shader == null ? null : mat;
		}
		// A prefab asset (a GameObject outside the scene) and a line "component TYPE" for each
		// component it holds.
		static GameObject prefab(string[] lines) {
			var prefab = new GameObject();
			GameObject.allObjects.Remove(prefab);
			foreach (string[] w in lines.Select(l => l.Trim().Split(new[] { ' ' }, 2)).Where(w => w.Length == 2 && w[0] == "component")) prefab.AddComponent(w[1]);
			return prefab;
		}
		// A Wavefront OBJ file: its vertices and faces (fanned into triangles), and a line
		// "blendshape NAME" for each blend shape the model brings.
		static Mesh mesh(string[] lines) {
			var v = new List<Vector3>(); var t = new List<int>(); var shapes = new List<string>();
			foreach (string[] w in lines.Select(l => l.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 1)) {
				if (w[0] == "v") { float[] f = numbers(w, 1); v.Add(new Vector3(f[0], f[1], f[2])); }
				else if (w[0] == "f") for (int i = 3; i < w.Length; i++) t.AddRange(new[] { 1, i - 1, i }.Select(k => (int)numbers(w, k).First() - 1));
				else if (w[0] == "blendshape") shapes.Add(w[1]);
			}
			var m = new Mesh { vertices = v.ToArray(), triangles = t.ToArray() };
			m.blendShapes.AddRange(shapes);
			m.RecalculateNormals();
			return m;
		}
		// A 16-bit PCM WAVE file.
		static AudioClip wave(byte[] data) {
			int channels = BitConverter.ToInt16(data, 22), frequency = BitConverter.ToInt32(data, 24), at = 12;
			while (at + 8 <= data.Length && System.Text.Encoding.ASCII.GetString(data, at, 4) != "data") at += 8 + BitConverter.ToInt32(data, at + 4);
			if (at + 8 > data.Length) return null;
			var samples = new float[BitConverter.ToInt32(data, at + 4) / 2];
			for (int i = 0; i < samples.Length; i++) samples[i] = BitConverter.ToInt16(data, at + 8 + 2 * i) / 32768f;
			AudioClip clip = AudioClip.Create("", samples.Length / channels, channels, frequency, false);
			clip.SetData(samples, 0);
			return clip;
		}
	}

	public class Renderer : Component {
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public Material[] sharedMaterials { get; set; } = new Material[0];
		public Material sharedMaterial { get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; } set { sharedMaterials = new[] { value }; } }
		/// <summary>
		/// The shared materials come back as they are, so changing renderer.material changes every
		/// renderer using it; Unity first gives the renderer its own copies.
		/// </summary>
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public bool castShadows { get; set; } = true;
		public bool receiveShadows { get; set; } = true;
		public bool useLightProbes { get; set; }
		internal bool seen;
		public Bounds bounds {
			get {
				MeshFilter f = GetComponent<MeshFilter>();
				Mesh m = this is SkinnedMeshRenderer ? ((SkinnedMeshRenderer)this).sharedMesh : f != null ? f.sharedMesh : null;
				if (m == null) return new Bounds(transform.position, Vector3.zero);
				Bounds lb = m.bounds;
				var b = new Bounds(transform.TransformPoint(lb.center), Vector3.zero);
				for (int i = 0; i < 8; i++) b.Encapsulate(transform.TransformPoint(lb.center + Vector3.Scale(lb.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
				return b;
			}
		}
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer {
		readonly Dictionary<int, float> weights = new Dictionary<int, float>();
		public Mesh sharedMesh { get; set; }
		public Transform[] bones { get; set; } = new Transform[0];
		public Transform rootBone { get; set; }
		public float GetBlendShapeWeight(int index) { float w; return weights.TryGetValue(index, out w) ? w : 0f; }
		public void SetBlendShapeWeight(int index, float value) { weights[index] = value; }
	}
	public class MeshFilter : Component {
		public Mesh sharedMesh { get; set; }
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}
	public class LineRenderer : Renderer {
		internal Vector3[] positions = new Vector3[2];
		public bool useWorldSpace { get; set; } = true;
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		internal float startWidth = 1f, endWidth = 1f;
	}
	public class TextMesh : Component {
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
		public float characterSize { get; set; } = 1f;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public class Camera : Behaviour {
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public int cullingMask { get; set; } = -1;
		public float depth { get; set; }
		public float aspect { get; set; } = 16f / 9f;
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; }
		public RenderTexture targetTexture { get; set; }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		// Perspective projection of a world point to pixels, z the distance along the view.
		public Vector3 WorldToScreenPoint(Vector3 position) {
			Vector3 p = transform.InverseTransformPoint(position);
			float f = 1f / Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (orthographic) return new Vector3((p.x / (orthographicSize * aspect) + 1f) * 0.5f * pixelWidth, (p.y / orthographicSize + 1f) * 0.5f * pixelHeight, p.z);
			return new Vector3((p.x * f / aspect / p.z + 1f) * 0.5f * pixelWidth, (p.y * f / p.z + 1f) * 0.5f * pixelHeight, p.z);
		}
	}

	public class ParticleSystem : Component {
		public struct CollisionEvent { public Vector3 intersection, normal, velocity; public Collider collider; }
		public bool enableEmission { get; set; } = true;
		public float emissionRate { get; set; } = 10f;
		public float startLifetime { get; set; } = 5f;
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public bool loop { get; set; } = true;
		public bool playOnAwake { get; set; } = true;
		public float duration { get { return 5f; } }
		public float playbackSpeed { get; set; } = 1f;
		public float gravityModifier { get; set; }
		public int maxParticles { get; set; } = 1000;
		/// <summary>
		/// isPlaying is set nowhere in this class and particleCount is fixed at 0, since nothing is
		/// emitted; in Unity both follow the running system.
		/// </summary>
		public bool isPlaying { get; private set; }
		public int particleCount { get { return 0; } }
	}
}
