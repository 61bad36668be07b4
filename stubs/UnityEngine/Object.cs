// Stand-in for Unity's UnityEngine.Object: names, instance ids, destruction (a destroyed object
// compares equal to null, as in Unity), Instantiate and the Find calls over the open scene.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2 }

	public class Object {
		static int nextId;
		readonly int instanceId = ++nextId;
		string objectName = "";
		internal bool destroyed;
		public HideFlags hideFlags;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public override int GetHashCode() { return instanceId; }
		public override bool Equals(object other) { return other == null ? destroyed : ReferenceEquals(this, other); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		static bool alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
		public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b) || (!alive(a) && !alive(b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return alive(o); }

		internal virtual void destroy() { destroyed = true; }
		/// <summary>
		/// Destroy acts at once here, so the object equals null straight away; Unity destroys it
		/// only at the end of the current frame.
		/// </summary>
		public static void Destroy(Object obj) { if (alive(obj)) obj.destroy(); }
		public static void DestroyImmediate(Object obj) { Destroy(obj); }

		public static Object Instantiate(Object original) {
			if (!alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return original.cloneObject();
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			Object copy = Instantiate(original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : copy is Component ? ((Component)copy).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}
		internal virtual Object cloneObject() {
			// MemberwiseClone copies instanceId too, so a clone shares its original's hash code;
			// Unity gives each instance a new id.
			Object copy = (Object)MemberwiseClone();
			copy.name = name + "(Clone)";
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type) {
			var found = new List<Object>();
			foreach (GameObject go in GameObject.allObjects.ToArray())
				if (go.activeInHierarchy) {
					if (type.IsInstanceOfType(go)) found.Add(go);
					foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
				}
			return found.ToArray();
		}
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}
}
