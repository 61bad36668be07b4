// Stand-in for Unity's SerializedObject and SerializedProperty: they work by reflection over the
// target's serialized fields (public or [SerializeField], of a type Unity serializes; for engine
// components their settable properties). Writes go straight into the field, or into the array or
// list element, so ApplyModifiedProperties only reports whether anything was written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

namespace UnityEditor {
	public class SerializedObject {
		readonly Object target;
		internal bool modified;
		public SerializedObject(Object obj) { target = obj; }
		public Object targetObject { get { return target; } }
		/// <summary>
		/// Reads here go straight to the target's fields, so there is nothing to refresh, whereas
		/// in Unity, Update pulls the object's current values into the serialized copy.
		/// </summary>
		public void Update() { }
		/// <summary>
		/// Unity's ApplyModifiedProperties also records an undo step for the change, and this stub
		/// does not.
		/// </summary>
		public bool ApplyModifiedProperties() { bool was = modified; modified = false; return was; }
		// A field name, a dotted path ("a.b") or an element path ("a.Array.data[2]"); null when there is none.
		public SerializedProperty FindProperty(string propertyPath) {
			SerializedProperty p = null;
			string[] parts = propertyPath.Split('.');
			for (int i = 0; i < parts.Length; i++) {
				if (p != null && p.isArray && parts[i] == "Array" && i + 1 < parts.Length && parts[i + 1].StartsWith("data[")) {
					p = p.GetArrayElementAtIndex(int.Parse(parts[++i].Substring(5).TrimEnd(']')));
					continue;
				}
				p = p == null ? property(parts[i]) : p.FindPropertyRelative(parts[i]);
				if (p == null) return null;
			}
			return p;
		}
		SerializedProperty property(string name) {
			MemberInfo m = SerializedProperty.members(target.GetType()).FirstOrDefault(x => x.Name == name);
			return m == null ? null : SerializedProperty.member(this, null, m);
		}
		// The target's properties in declaration order, base class first.
		internal IEnumerable<SerializedProperty> properties { get { return SerializedProperty.members(target.GetType()).Select(m => SerializedProperty.member(this, null, m)); } }
	}

	public class SerializedProperty {
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		readonly SerializedObject owner;
		readonly Func<object> read;
		readonly Action<object> write;
		internal readonly Type type;
		internal bool visible = true;
		public string name { get; private set; }
		public string displayName { get; private set; }
		public string propertyPath { get; private set; }

		SerializedProperty(SerializedObject owner, string name, string displayName, string path, Type type, Func<object> read, Action<object> write) {
			this.owner = owner; this.name = name; this.displayName = displayName; propertyPath = path; this.type = type; this.read = read; this.write = write;
		}
		// A field (or engine property) of the target object, or of the parent property's value.
		internal static SerializedProperty member(SerializedObject owner, SerializedProperty parent, MemberInfo m) {
			var f = m as FieldInfo; var p = m as PropertyInfo;
			Func<object, object> get = o => f != null ? f.GetValue(o) : p.GetValue(o, null);
			Action<object, object> set = (o, v) => { if (f != null) f.SetValue(o, v); else p.SetValue(o, v, null); };
			Func<object> container = () => parent == null ? owner.targetObject : parent.value;
			Action<object> write = v => {
				object c = container();
				if (c == null) c = Activator.CreateInstance(parent.type, true);
				set(c, v);
				if (parent != null) parent.value = c;
			};
			var prop = new SerializedProperty(owner, m.Name, nicify(m.Name), parent == null ? m.Name : parent.propertyPath + "." + m.Name, f != null ? f.FieldType : p.PropertyType,
				() => { object c = container(); return c == null ? null : get(c); }, write);
			prop.visible = f == null || !f.IsDefined(typeof(HideInInspector), false);
			return prop;
		}

		// The serialized members of a type: script fields Unity would serialize, base class first;
		// for engine types (components, the GameObject) their public settable properties.
		internal static IEnumerable<MemberInfo> members(Type t) {
			var chain = new List<Type>();
			for (Type b = t; b != null && b != typeof(object) && b.Assembly != typeof(Object).Assembly; b = b.BaseType) chain.Insert(0, b);
			foreach (Type b in chain)
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && serializable(f.FieldType)) yield return f;
			if (t.Assembly == typeof(Object).Assembly && (typeof(Component).IsAssignableFrom(t) || t == typeof(GameObject)))
				foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public))
					if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(Object) && p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(Behaviour) && serializable(p.PropertyType)) yield return p;
		}
		static bool serializable(Type t) {
			Type e = elementOf(t);
			if (e != null) return (!t.IsArray || t.GetArrayRank() == 1) && elementOf(e) == null && serializable(e);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.Assembly == typeof(Object).Assembly && (t.IsValueType || t == typeof(AnimationCurve))) || composite(t);
		}
		// A [Serializable] class or struct of the scripts: a property with children.
		internal static bool composite(Type t) {
			return t.IsSerializable && !t.IsAbstract && !t.IsGenericType && !t.IsPrimitive && !t.IsEnum && elementOf(t) == null && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly && t.Assembly != typeof(Object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}
		static Type elementOf(Type t) {
			if (t.IsArray) return t.GetElementType();
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}
		// "vehicleRPMSounds" -> "Vehicle RPM Sounds", as Unity's inspector labels.
		internal static string nicify(string name) {
			if (name.StartsWith("m_")) name = name.Substring(2);
			name = name.TrimStart('_');
			var sb = new StringBuilder();
			for (int i = 0; i < name.Length; i++) {
				char c = name[i];
				if (i > 0 && char.IsUpper(c) && (char.IsLower(name[i - 1]) || (char.IsUpper(name[i - 1]) && i + 1 < name.Length && char.IsLower(name[i + 1])))) sb.Append(' ');
				sb.Append(i == 0 ? char.ToUpperInvariant(c) : c);
			}
			return sb.ToString();
		}

		internal object value {
			get { return read(); }
			set { write(value); owner.modified = true; }
		}
		internal Type elementType { get { return elementOf(type); } }
		public bool isArray { get { return elementType != null; } }
		public bool hasChildren { get { return isArray || composite(type); } }

		public float floatValue { get { return Convert.ToSingle(value); } set { this.value = Convert.ChangeType(value, type); } }

		public SerializedProperty FindPropertyRelative(string relativePropertyPath) {
			SerializedProperty p = this;
			foreach (string part in relativePropertyPath.Split('.')) {
				MemberInfo m = members(p.type).FirstOrDefault(x => x.Name == part);
				if (m == null) return null;
				p = member(owner, p, m);
			}
			return p;
		}
		internal IEnumerable<SerializedProperty> children { get { return members(type).Select(m => member(owner, this, m)); } }

		public int arraySize {
			get { IList list = value as IList; return list == null ? 0 : list.Count; }
			set { int size = Math.Max(0, value); edit(l => { while (l.Count > size) l.RemoveAt(l.Count - 1); while (l.Count < size) l.Add(copy(l.Count > 0 ? l[l.Count - 1] : null)); }); }
		}
		public SerializedProperty GetArrayElementAtIndex(int index) {
			if (index < 0 || index >= arraySize) return null;
			return new SerializedProperty(owner, "data", "Element " + index, propertyPath + ".Array.data[" + index + "]", elementType,
				() => { IList l = (IList)value; return l != null && index < l.Count ? l[index] : null; }, v => { ((IList)value)[index] = v; });
		}
		// As in Unity, a set object reference is first cleared; an empty element is removed.
		public void DeleteArrayElementAtIndex(int index) {
			edit(l => { if (l[index] is Object && (Object)l[index] != null) l[index] = null; else l.RemoveAt(index); });
		}
		// Changes the list in place, or an array through a new array of the new length.
		void edit(Action<IList> change) {
			IList current = (IList)value;
			if (type.IsArray) {
				var list = current == null ? new List<object>() : current.Cast<object>().ToList();
				change(list);
				Array a = Array.CreateInstance(elementType, list.Count);
				for (int i = 0; i < list.Count; i++) a.SetValue(list[i], i);
				value = a;
			} else {
				if (current == null) value = current = (IList)Activator.CreateInstance(type);
				change(current);
				owner.modified = true;
			}
		}
		/// <summary>
		/// When an array grows, the new element here is a shallow copy of the last one: for a
		/// script class it uses MemberwiseClone, so any lists or class objects inside it stay
		/// shared with that last element, while Unity copies the serialized data by value.
		/// </summary>
		object copy(object source) {
			Type e = elementType;
			if (source == null) return e == typeof(string) ? "" : e.IsValueType ? Activator.CreateInstance(e) : composite(e) ? Activator.CreateInstance(e, true) : null;
			return composite(e) && !e.IsValueType ? memberwiseClone.Invoke(source, null) : source;
		}
	}
}
