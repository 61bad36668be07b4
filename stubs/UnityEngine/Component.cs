// Stand-in for Unity's Component, Behaviour and MonoBehaviour: components reach their GameObject;
// Unity's messages (Awake, OnEnable, Start, Update...) are called by name, and coroutines are
// stepped by the play loop (PlayLoop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Component : Object {
		internal GameObject owner;
		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner == null ? null : owner.transform; } }
		public override string name { get { return owner == null ? base.name : owner.name; } set { if (owner != null) owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public Renderer renderer { get { return owner.renderer; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return owner.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInParent<T>(bool includeInactive = false) { return owner.GetComponentsInParent<T>(includeInactive); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }

		internal override void destroy() {
			if (this is Behaviour && ((Behaviour)this).isActiveAndEnabled) Behaviour.call(this, "OnDisable");
			Behaviour.call(this, "OnDestroy");
			if (owner != null) owner.components.Remove(this);
			base.destroy();
		}
		internal object cloneComponent() { return MemberwiseClone(); }
	}

	public class Behaviour : Component {
		bool isEnabled = true;
		internal bool awoken, started, wasActive;
		public bool enabled { get { return isEnabled; } set { if (isEnabled != value) { isEnabled = value; activeChanged(); } } }
		public bool isActiveAndEnabled { get { return isEnabled && gameObject != null && gameObject.activeInHierarchy; } }

		internal void activeChanged() {
			bool active = gameObject.activeInHierarchy;
			if (active && !awoken) { awoken = true; call(this, "Awake"); }
			bool now = active && isEnabled;
			if (now != wasActive) { wasActive = now; call(this, now ? "OnEnable" : "OnDisable"); }
		}

		internal static object call(object target, string method, object arg = null) {
			for (Type t = target.GetType(); t != null && t != typeof(Behaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == method && m.GetParameters().Length <= 1) {
						try {
							return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
						} catch (TargetInvocationException e) {
							Debug.LogException(e.InnerException);
							return null;
						}
					}
			}
			return null;
		}
	}

	public class MonoBehaviour : Behaviour {
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		/// <summary>
		/// Stored only and nothing here reads it, while Unity skips the GUI layout pass for a
		/// script that sets it to false.
		/// </summary>
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine) {
			var c = new Coroutine(routine);
			coroutines.Add(c);
			// Runs to the first yield even when the object is inactive; Unity refuses to start a
			// coroutine on an inactive GameObject and logs an error.
			c.step();
			return c;
		}
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction {
		internal readonly IEnumerator routine;
		internal bool done;
		float resumeAt = -1f;
		internal Coroutine(IEnumerator routine) { this.routine = routine; }
		// Runs the routine to its next yield unless what it waits for is still pending; an exception
		// is logged and ends the routine, as in Unity.
		internal void step() {
			if (done) return;
			object wait = routine.Current;
			if (resumeAt >= 0f && Time.time < resumeAt) return;
			if (wait is Coroutine && !((Coroutine)wait).done) return;
			resumeAt = -1f;
			try { if (!routine.MoveNext()) { done = true; return; } } catch (Exception e) { done = true; Debug.LogException(e); return; }
			if (routine.Current is WaitForSeconds) resumeAt = Time.time + ((WaitForSeconds)routine.Current).seconds;
		}
	}
}
