// Stand-in for the Unity engine's object model: objects, components, the hierarchy, and scene objects that materialise on Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		string objectName;
		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>Deep-clones a GameObject with its children and components; the clone is a root.</summary>
		public static Object Instantiate (Object original) {
			GameObject source = (GameObject)original;
			GameObject clone = source.CloneTree ();
			clone.name = source.name + "(Clone)";
			GameObject.roots.Add (clone);
			return clone;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> roots = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		bool active = true;
		internal bool loose; // made by a bare-name Find before its place in the scene was known

		public GameObject (string name) : this (name, true) { }

		internal GameObject (string name, bool isRoot) {
			this.name = name;
			Attach (new Transform ());
			if (isRoot) { roots.Add (this); }
		}

		public Transform transform { get { return (Transform)components [0]; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive (bool value) { active = value; }

		/// <summary>Returns the object at the hierarchy path, active or not, creating what is missing; a bare name is looked for anywhere in the scene.</summary>
		public static GameObject Find (string path) {
			string[] parts = path.Split (new[] { '/' }, 2, StringSplitOptions.RemoveEmptyEntries);
			GameObject root = roots.FirstOrDefault (r => r.name == parts [0]);
			if (root == null && parts.Length == 1) { root = roots.SelectMany (r => r.Descendants ()).FirstOrDefault (d => d.name == path) ?? new GameObject (path) { loose = true }; }
			root = root ?? new GameObject (parts [0]);
			return parts.Length == 1 ? root : root.transform.Find (parts [1]).gameObject;
		}

		public T GetComponent<T> () where T : Component {
			return (T)GetComponent (typeof (T));
		}

		public T AddComponent<T> () where T : Component {
			return (T)AddComponent (typeof (T));
		}

		internal Component GetComponent (Type type) {
			return components.FirstOrDefault (type.IsInstanceOfType) ?? AddComponent (type);
		}

		internal Component AddComponent (Type type) {
			return Attach ((Component)Activator.CreateInstance (type));
		}

		Component Attach (Component component) {
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		IEnumerable<GameObject> Descendants () {
			return transform.children.SelectMany (c => new[] { c.gameObject }.Concat (c.gameObject.Descendants ()));
		}

		internal GameObject CloneTree () {
			GameObject clone = new GameObject (name, false);
			clone.active = active;
			clone.layer = layer;
			clone.components.Clear ();
			foreach (Component c in components) { clone.Attach (c.Clone ()); }
			foreach (Transform child in transform.children) { child.gameObject.CloneTree ().transform.parent = clone.transform; }
			return clone;
		}

		/// <summary>Calls the named method on every component that has it, as Unity's SendMessage does.</summary>
		internal void SendMessage (string method, params object[] args) {
			foreach (Component c in components.ToList ()) {
				var m = c.GetType ().GetMethod (method, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic, null, args.Select (a => a.GetType ()).ToArray (), null);
				if (m != null) { SceneRunner.Invoke (m, c, args); }
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }

		internal virtual Component Clone () { return (Component)MemberwiseClone (); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal override Component Clone () {
			MonoBehaviour clone = (MonoBehaviour)base.Clone ();
			clone.started = false;
			return clone;
		}
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null) { parentTransform.children.Remove (this); } else { GameObject.roots.Remove (gameObject); }
				parentTransform = value;
				if (value != null) { value.children.Add (this); } else { GameObject.roots.Add (gameObject); }
			}
		}

		/// <summary>Walks the children by name along the path, finding inactive ones too and creating what is missing; an object a bare-name Find made is taken in where the path ends.</summary>
		public Transform Find (string path) {
			Transform current = this;
			string[] parts = path.Split (new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < parts.Length; i++) {
				string part = parts [i];
				Transform next = current.children.FirstOrDefault (c => c.name == part);
				if (next == null) {
					GameObject loose = i < parts.Length - 1 ? null : GameObject.roots.FirstOrDefault (r => r.loose && r.name == part);
					next = (loose ?? new GameObject (part, false)).transform;
					next.gameObject.loose = false;
					next.parent = current;
				}
				current = next;
			}
			return current;
		}

		/// <summary>Children missing from the scene materialise here too, as on Find.</summary>
		public Transform GetChild (int index) {
			while (children.Count <= index) { Find ("Child" + children.Count); }
			return children [index];
		}

		public void Rotate (float x, float y, float z) {
			eulerAngles = new Vector3 (eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
		}

		internal override Component Clone () {
			Transform clone = (Transform)base.Clone ();
			clone.children = new List<Transform> ();
			clone.parentTransform = null;
			return clone;
		}
	}

	public class Collider : Component { }

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size;
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }
	/// <summary>Placeholder clips are blank: nothing to play, so their length is 0.</summary>
	public class AudioClip : Object { public float length; }
}
