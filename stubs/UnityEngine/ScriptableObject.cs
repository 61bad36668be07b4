// Stand-in for Unity's ScriptableObject: an object made by CreateInstance, which sends Awake and
// OnEnable as Unity does; destroying it sends OnDisable and OnDestroy.
using System;

namespace UnityEngine {
	public class ScriptableObject : Object {
		public static ScriptableObject CreateInstance(Type type) {
			ScriptableObject so = construct(type);
			so.enable();
			return so;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }

		internal static ScriptableObject construct(Type type) {
			if (!typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract) throw new ArgumentException("Instance of " + type + " couldn't be created because it is not a ScriptableObject.");
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}
		internal void enable() {
			Behaviour.call(this, "Awake");
			Behaviour.call(this, "OnEnable");
		}
		internal override void destroy() {
			Behaviour.call(this, "OnDisable");
			Behaviour.call(this, "OnDestroy");
			base.destroy();
		}
	}
}
