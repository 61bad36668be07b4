// Stand-in for the UnityEditor attributes scripts carry: CustomEditor, CanEditMultipleObjects and
// MenuItem; the host reads their fields to find the inspector of a component and the menu items.
using System;
using System.Runtime.CompilerServices;
[assembly: InternalsVisibleTo("UnityHost")]

namespace UnityEditor {
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class CustomEditor : Attribute {
		public readonly Type inspectedType;
		public readonly bool editorForChildClasses;
		public CustomEditor(Type inspectedType) : this(inspectedType, false) { }
		public CustomEditor(Type inspectedType, bool editorForChildClasses) { this.inspectedType = inspectedType; this.editorForChildClasses = editorForChildClasses; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class CanEditMultipleObjects : Attribute { }

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class MenuItem : Attribute {
		public string menuItem;
		public bool validate;
		public int priority;
		public MenuItem(string itemName) : this(itemName, false) { }
		public MenuItem(string itemName, bool isValidateFunction) : this(itemName, isValidateFunction, isValidateFunction ? -1 : 1000) { }
		public MenuItem(string itemName, bool isValidateFunction, int priority) { menuItem = itemName; validate = isValidateFunction; this.priority = priority; }
	}
}
