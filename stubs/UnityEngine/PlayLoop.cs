// Stand-in for Unity's player loop, driven by the host: Start once, then FixedUpdate, Update,
// coroutines and LateUpdate for every active behaviour each frame, then the render messages, with
// time advancing.
using System;
using System.Linq;

namespace UnityEngine {
	public static class PlayLoop {
		public static void enter() { Application.isPlaying = true; }
		public static void exit() { Application.isPlaying = false; }
		static Behaviour[] active() { return Object.FindObjectsOfType<Behaviour>().Where(b => b.isActiveAndEnabled).ToArray(); }
		public static void frame(Action fixedUpdate = null, Action update = null, Action lateUpdate = null) {
			foreach (Behaviour b in active()) if (!b.started) { b.started = true; Behaviour.call(b, "Start"); }
			foreach (Behaviour b in active()) Behaviour.call(b, "FixedUpdate");
			if (fixedUpdate != null) fixedUpdate();
			foreach (Behaviour b in active()) Behaviour.call(b, "Update");
			if (update != null) update();
			// Coroutines run on while their behaviour is disabled, not while its object is inactive.
			foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>()) {
				foreach (Coroutine c in m.coroutines.ToArray()) c.step();
				m.coroutines.RemoveAll(c => c.done);
			}
			foreach (Behaviour b in active()) Behaviour.call(b, "LateUpdate");
			if (lateUpdate != null) lateUpdate();
			// Rendering: the behaviours on each enabled camera's object hear OnPreRender/OnPostRender; a
			// renderer is seen while enabled on an active object with an enabled camera in the scene,
			// and hears OnBecameVisible/OnBecameInvisible when that changes.
			Camera[] cameras = Object.FindObjectsOfType<Camera>().Where(c => c.isActiveAndEnabled).ToArray();
			foreach (Camera c in cameras) c.gameObject.SendMessage("OnPreRender");
			foreach (Renderer r in GameObject.allObjects.SelectMany(g => g.GetComponents<Renderer>()).ToArray()) {
				bool seen = cameras.Length > 0 && r.enabled && r.gameObject.activeInHierarchy;
				if (seen != r.seen) { r.seen = seen; r.gameObject.SendMessage(seen ? "OnBecameVisible" : "OnBecameInvisible"); }
			}
			foreach (Camera c in cameras) c.gameObject.SendMessage("OnPostRender");
			Time.time += Time.deltaTime;
			Time.frameCount++;
		}
	}
}
