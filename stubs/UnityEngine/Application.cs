// Stand-in for Unity's application, scene loading, PlayerPrefs and Resources: scenes are MainScript classes found by reflection, saves a JSON file, resources blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.Json;

[assembly: InternalsVisibleTo ("Host")]

namespace UnityEngine {
	public static class Application {
		internal static string pendingLevel;
		public static bool quitting { get; private set; }

		/// <summary>GAME_DATA_DIR, default save/ under the working directory.</summary>
		public static string persistentDataPath {
			get { return Path.GetFullPath (Environment.GetEnvironmentVariable ("GAME_DATA_DIR") ?? "save"); }
		}

		/// <summary>Loads the scene at the end of the current frame.</summary>
		public static void LoadLevel (string name) { pendingLevel = name; }

		public static void Quit () { PlayerPrefs.Save (); quitting = true; }

		public static void OpenURL (string url) { Console.WriteLine ("open url " + url); }
	}

	/// <summary>Runs what Unity runs: scene loads, frames (Start then Update of each behaviour of active objects) and taps.</summary>
	public static class SceneRunner {
		public const float FrameTime = 1f / 30f;
		static Dictionary<Type, MethodInfo[]> messages = new Dictionary<Type, MethodInfo[]> ();

		public static string currentScene { get; private set; }

		/// <summary>What the game's code threw, logged and passed over as Unity does.</summary>
		public static List<Exception> errors = new List<Exception> ();

		internal static void Invoke (MethodInfo method, object target, object[] args) {
			try {
				method.Invoke (target, args);
			} catch (TargetInvocationException e) {
				errors.Add (e.InnerException);
				Debug.LogError (e.InnerException);
			}
		}

		/// <summary>Drops the scene's objects, then starts the scene's MainScript.</summary>
		public static void LoadScene (string scene) {
			Type type = typeof (SceneRunner).Assembly.GetType (scene + ".MainScript");
			if (type == null) { throw new ArgumentException ("no scene " + scene); }
			GameObject.roots.Clear ();
			currentScene = scene;
			Run ((MonoBehaviour)new GameObject ("MainScript").AddComponent (type), 0);
		}

		public static void RunFrame () {
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			foreach (GameObject root in GameObject.roots.ToList ()) { RunTree (root); }
			PlayerPrefs.Save ();
			if (Application.pendingLevel != null) {
				string level = Application.pendingLevel;
				Application.pendingLevel = null;
				LoadScene (level);
			}
		}

		static void RunTree (GameObject go) {
			if (!go.activeSelf) { return; }
			foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour> ().ToList ()) { Run (behaviour, 1); }
			foreach (Transform child in go.transform.children.ToList ()) { RunTree (child.gameObject); }
		}

		static void Run (MonoBehaviour behaviour, int message) {
			MethodInfo[] methods;
			Type type = behaviour.GetType ();
			if (!messages.TryGetValue (type, out methods)) {
				BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
				methods = new[] { type.GetMethod ("Start", flags, null, Type.EmptyTypes, null), type.GetMethod ("Update", flags, null, Type.EmptyTypes, null) };
				messages [type] = methods;
			}
			if (!behaviour.started) {
				behaviour.started = true;
				if (methods [0] != null) { Invoke (methods [0], behaviour, null); }
			}
			if (message == 1 && methods [1] != null) { Invoke (methods [1], behaviour, null); }
		}

		/// <summary>A touch reaching an object, as NGUI delivers it: OnPress(true), OnPress(false), OnClick.</summary>
		public static void Press (GameObject go) { go.SendMessage ("OnPress", true); }
		public static void Release (GameObject go) { go.SendMessage ("OnPress", false); }
		public static void Click (GameObject go) { Press (go); Release (go); go.SendMessage ("OnClick"); }

		/// <summary>The active objects under a root, with their hierarchy paths.</summary>
		public static IEnumerable<KeyValuePair<string, GameObject>> ActiveObjects () {
			return GameObject.roots.ToList ().SelectMany (r => Walk (r, r.name));
		}

		static IEnumerable<KeyValuePair<string, GameObject>> Walk (GameObject go, string path) {
			if (!go.activeSelf) { yield break; }
			yield return new KeyValuePair<string, GameObject> (path, go);
			foreach (Transform child in go.transform.children.ToList ()) {
				foreach (var entry in Walk (child.gameObject, path + "/" + child.name)) { yield return entry; }
			}
		}
	}

	/// <summary>Saved in one JSON file, PlayerPrefs.json, in Application.persistentDataPath.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, string> values;
		static bool dirty;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath)) : new Dictionary<string, string> ();
				}
				return values;
			}
		}

		public static string GetString (string key, string defaultValue) {
			string value;
			return Values.TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetString (string key, string value) {
			Values [key] = value;
			dirty = true;
		}

		public static void Save () {
			if (!dirty) { return; }
			Directory.CreateDirectory (Application.persistentDataPath);
			File.WriteAllText (FilePath, JsonSerializer.Serialize (values));
			dirty = false;
		}
	}

	/// <summary>Blank placeholders for the files under Assets/Resources: a prefab gives a GameObject, an image a Texture2D, a sound an AudioClip.</summary>
	public static class Resources {
		static Dictionary<string, Object> loaded = new Dictionary<string, Object> ();
		static string folder;

		public static Object Load (string path) {
			Object asset;
			if (loaded.TryGetValue (path, out asset)) { return asset; }
			string dir = Path.Combine (Folder, Path.GetDirectoryName (path));
			string file = Directory.Exists (dir) ? Directory.GetFiles (dir, Path.GetFileName (path) + ".*").FirstOrDefault () : null;
			if (file == null) { return null; }
			string ext = Path.GetExtension (file).ToLowerInvariant ();
			string name = Path.GetFileName (path);
			if (ext == ".prefab") { asset = new GameObject (name, false); }
			else if (ext == ".png" || ext == ".jpg") { asset = new Texture2D { name = name }; }
			else { asset = new AudioClip { name = name }; }
			loaded [path] = asset;
			return asset;
		}

		/// <summary>Assets/Resources in the working directory or the nearest folder above it or above the program.</summary>
		static string Folder {
			get {
				if (folder == null) {
					foreach (string start in new[] { Directory.GetCurrentDirectory (), AppContext.BaseDirectory }) {
						for (DirectoryInfo d = new DirectoryInfo (start); d != null && folder == null; d = d.Parent) {
							if (Directory.Exists (Path.Combine (d.FullName, "Assets", "Resources"))) { folder = Path.Combine (d.FullName, "Assets", "Resources"); }
						}
					}
				}
				return folder ?? "Assets/Resources";
			}
		}
	}
}
