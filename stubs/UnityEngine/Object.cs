// Stand-in for the Unity engine: not Unity, no renderer. Objects, components and their cloning.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		/// <summary>
		/// False once destroyed, as in <c>if (gameObject)</c>.
		/// </summary>
		public static implicit operator bool (Object o)
		{
			return (object)o != null && !o.destroyed;
		}

		/// <summary>
		/// Clones the whole GameObject, its Transform values and each component with its field
		/// values, into the scene; returns the clone's counterpart of original.
		/// </summary>
		public static Object Instantiate (Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			GameObject clone = new GameObject (src.name);
			clone.SetActive (src.activeSelf);
			clone.components.Clear ();
			foreach (Component c in src.components) {
				Component copy = (Component)c.MemberwiseClone ();
				copy.gameObject = clone;
				copy.started = false;
				clone.components.Add (copy);
			}
			clone.transform = (Transform)clone.components [0];
			clone.transform.parent = null;
			foreach (Component c in clone.components)
				Engine.Send (c, "Awake");
			return original is GameObject ? clone : clone.components [src.components.IndexOf ((Component)original)];
		}

		public static void Destroy (Object o)
		{
			o.destroyed = true;
			if (o is GameObject g) {
				Engine.scene.Remove (g);
				g.components.ForEach (c => c.destroyed = true);
			}
		}

		/// <summary>
		/// The components of type T on active scene objects, in order of creation.
		/// </summary>
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return Engine.scene.Where (g => g.activeSelf).SelectMany (g => g.components).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		public Transform transform { get; internal set; }
		public bool activeSelf { get; private set; } = true;
		bool prefab;

		/// <summary>
		/// A prefab is an asset, not a scene object: it gets no messages and no collisions; only
		/// its clones do.
		/// </summary>
		public GameObject (string name, bool prefab = false)
		{
			this.name = name;
			this.prefab = prefab;
			transform = AddComponent<Transform> ();
			if (!prefab)
				Engine.scene.Add (this);
		}

		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add (c);
			if (!prefab)
				Engine.Send (c, "Awake");
			return c;
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}
	}

	public class Component : Object
	{
		internal bool started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		internal bool Live { get { return this && gameObject.activeSelf; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3 (1, 1, 1);
		public Transform parent { get; set; }

		public void Rotate (Vector3 eulers)
		{
			rotation = rotation * Quaternion.Euler (eulers);
		}
	}
}
