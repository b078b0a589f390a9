// Stand-in for the Unity engine: not Unity, no renderer. The frame step that the host calls, with
// time, input and trigger overlap.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> scene = new List<GameObject> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();

		/// <summary>
		/// Empties the scene and the input, for a new scene.
		/// </summary>
		public static void Reset ()
		{
			scene.Clear ();
			touching.Clear ();
			Input.Hold ();
			Input.Hold (); // nothing held now, nor in the frame before
		}

		/// <summary>
		/// One frame: Start on components not yet started, then Update, on active scene objects in
		/// order of creation (what is created during the frame waits for the next), then
		/// OnTriggerEnter on both objects whose colliders began to overlap.
		/// </summary>
		public static void Step (float dt, params KeyCode[] held)
		{
			Time.deltaTime = dt;
			Input.Hold (held);
			MonoBehaviour[] all = scene.SelectMany (g => g.components).OfType<MonoBehaviour> ().ToArray ();
			foreach (MonoBehaviour m in all) {
				if (m.Live && !m.started) {
					m.started = true;
					Send (m, "Start");
				}
			}
			foreach (MonoBehaviour m in all) {
				if (m.Live && m.started)
					Send (m, "Update");
			}

			Collider[] cs = scene.SelectMany (g => g.components).OfType<Collider> ().Where (c => c.Live).ToArray ();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < cs.Length; i++) {
				for (int j = i + 1; j < cs.Length; j++) {
					if (cs [i].Overlaps (cs [j]) && now.Add ((cs [i], cs [j])) && !touching.Contains ((cs [i], cs [j]))) {
						Enter (cs [i], cs [j]);
						Enter (cs [j], cs [i]);
					}
				}
			}
			touching = now;
		}

		static void Enter (Collider c, Collider other)
		{
			foreach (MonoBehaviour m in c.gameObject.components.OfType<MonoBehaviour> ().ToArray ())
				Send (m, "OnTriggerEnter", other);
		}

		/// <summary>
		/// Calls a Unity message, a method of any access found by name, if the component has it.
		/// </summary>
		internal static void Send (Component c, string message, params object[] args)
		{
			MethodInfo m = c.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke (c, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		LeftArrow,
		RightArrow,
		Mouse0,
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode> (), was = held;

		internal static void Hold (params KeyCode[] keys)
		{
			was = held;
			held = new HashSet<KeyCode> (keys);
		}

		public static bool GetKey (KeyCode key)
		{
			return held.Contains (key);
		}

		/// <summary>
		/// True only in the frame in which the key is first seen released.
		/// </summary>
		public static bool GetKeyUp (KeyCode key)
		{
			return was.Contains (key) && !held.Contains (key);
		}

		public static bool GetMouseButton (int button)
		{
			return GetKey (KeyCode.Mouse0 + button);
		}

		public static bool GetMouseButtonUp (int button)
		{
			return GetKeyUp (KeyCode.Mouse0 + button);
		}
	}
}
