// Stand-in for Unity's GameObject: holds its components, layer, tag and active state; the scene is
// the list of live objects. AddComponent sends Awake/OnEnable on an active object, as Unity does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Objects stay in allObjects from construction until destroy, and roots filters that list to
	/// parentless ones in creation order. components[0] is always the Transform added first, which
	/// is why transform casts that slot. The GetComponent lookups skip components marked destroyed.
	/// AddComponent first adds any RequireComponent types, fills null serialized fields of a
	/// MonoBehaviour, and then tells a Behaviour its active state may have changed.
	/// </summary>
	public enum PrimitiveType { Sphere, Capsule, Cylinder, Cube, Plane, Quad }
	public enum SendMessageOptions { RequireReceiver }

	public sealed class GameObject : Object {
		internal static readonly List<GameObject> allObjects = new List<GameObject>();
		internal readonly List<Component> components = new List<Component>();
		bool selfActive = true;
		public int layer { get; set; }
		public string tag { get; set; } = "Untagged";
		public bool isStatic { get; set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name, params Type[] components) {
			this.name = name;
			allObjects.Add(this);
			addComponent(typeof(Transform));
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return selfActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public void SetActive(bool value) {
			if (value == selfActive) return;
			selfActive = value;
			foreach (Component c in GetComponentsInChildren<Component>(true)) if (c is Behaviour) ((Behaviour)c).activeChanged();
		}

		public static IEnumerable<GameObject> roots { get { return allObjects.Where(g => g.transform.parent == null).ToArray(); } }

		Component addComponent(Type type) {
			if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) throw new ArgumentException("AddComponent asking for invalid type " + type);
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			if (c is MonoBehaviour) fillSerialized(c, 0);
			components.Add(c);
			if (c is Behaviour) ((Behaviour)c).activeChanged();
			return c;
		}
		// Unity's serializer never leaves a serialized field null: strings become "", arrays and lists
		// empty, and [Serializable] classes new instances (nested up to its depth limit).
		static void fillSerialized(object target, int depth) {
			foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) || f.GetValue(target) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(target, "");
				else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
				else if (depth < 7 && t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null) {
					object value = Activator.CreateInstance(t);
					fillSerialized(value, depth + 1);
					f.SetValue(target, value);
				}
			}
		}
		public Component AddComponent(Type type) { return addComponent(type); }
		public T AddComponent<T>() where T : Component { return (T)addComponent(typeof(T)); }
		public Component AddComponent(string className) { return addComponent(findType(className)); }
		internal static Type findType(string className) {
			foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
				foreach (Type t in asm.GetTypes())
					if (t.Name == className && typeof(Component).IsAssignableFrom(t)) return t;
			throw new ArgumentException("Can't add component '" + className + "' because it doesn't exist.");
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) {
			var found = new List<Component>();
			collect(type, includeInactive, found);
			return found.ToArray();
		}
		void collect(Type type, bool includeInactive, List<Component> found) {
			if (!includeInactive && !activeInHierarchy) return;
			found.AddRange(GetComponents(type));
			foreach (Transform child in transform.children) child.gameObject.collect(type, includeInactive, found);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type type, bool includeInactive) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component[] GetComponentsInParent(Type type, bool includeInactive = false) {
			var found = new List<Component>();
			for (Transform t = transform; t != null; t = t.parent)
				if (includeInactive || t.gameObject.activeInHierarchy) found.AddRange(t.gameObject.GetComponents(type));
			return found.ToArray();
		}
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return GetComponentsInParent(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInParent(Type type) { return GetComponentsInParent(type).FirstOrDefault(); }
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		/// <summary>
		/// The options argument is ignored, so a message that no component handles raises no error
		/// here, whereas Unity reports one for RequireReceiver.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) {
			foreach (Component c in components.ToArray()) Behaviour.call(c, methodName, value);
		}

		public static GameObject Find(string name) {
			if (name.Contains("/")) {
				string[] parts = name.Trim('/').Split(new[] { '/' }, 2);
				foreach (GameObject root in roots) if (root.name == parts[0] && root.activeInHierarchy) {
					Transform t = root.transform.Find(parts[1]);
					if (t != null) return t.gameObject;
				}
				return null;
			}
			return allObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject CreatePrimitive(PrimitiveType type) {
			var go = new GameObject(type.ToString());
			go.AddComponent<MeshFilter>().sharedMesh = Mesh.primitive(type);
			go.AddComponent<MeshRenderer>().sharedMaterial = Material.defaultMaterial;
			if (type == PrimitiveType.Sphere) go.AddComponent<SphereCollider>();
			else if (type == PrimitiveType.Capsule || type == PrimitiveType.Cylinder) go.AddComponent<CapsuleCollider>();
			else if (type == PrimitiveType.Cube) go.AddComponent<BoxCollider>();
			else go.AddComponent<MeshCollider>().sharedMesh = go.GetComponent<MeshFilter>().sharedMesh;
			return go;
		}

		internal override void destroy() {
			foreach (Transform child in transform.children.ToArray()) child.gameObject.destroy();
			foreach (Component c in components.ToArray()) if (!(c is Transform)) c.destroy();
			if (transform.parent != null) transform.parent.children.Remove(transform);
			transform.destroyed = true;
			allObjects.Remove(this);
			base.destroy();
		}
		internal override Object cloneObject() {
			var copy = new GameObject(name + "(Clone)") { layer = layer, tag = tag, isStatic = isStatic };
			copy.cloneFrom(this);
			return copy;
		}
		void cloneFrom(GameObject source) {
			Transform t = transform, s = source.transform;
			t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
			// Copies are appended directly without activeChanged, so cloneFrom itself sends no
			// Awake or OnEnable.
			foreach (Component c in source.components) if (!(c is Transform)) {
				Component copy = (Component)c.cloneComponent();
				copy.owner = this;
				components.Add(copy);
			}
			foreach (Transform child in s.children) {
				// Child copies keep layer and tag but not isStatic, which Unity's Instantiate also
				// copies.
				var go = new GameObject(child.name) { layer = child.gameObject.layer, tag = child.gameObject.tag };
				go.transform.SetParent(t, false);
				go.cloneFrom(child.gameObject);
			}
			selfActive = source.selfActive;
		}
	}
}
