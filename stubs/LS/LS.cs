// Replacement for the maker's framework com.dornetro.unityLibraries.LS: sceneries, scene changes with a black-out, taps, input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace com.dornetro.unityLibraries {
	public static partial class LS {
		public static bool debugMode;
		static GameObject lsLayout;
		static UIAtlas lsAtlas;
		static string currentScenery;

		public static void Set_LS_Layout (GameObject layout) { lsLayout = layout; }
		public static void Set_LS_AtlasFromHierarchy (UIAtlas atlas) { lsAtlas = atlas; }

		/// <summary>Empties the registries of the scene that was left; statics such as targetSceneryName survive.</summary>
		public static void RefreshAllLSStatics () {
			Control.layouts.Clear ();
			Control.scripts.Clear ();
			Control.subLayouts.Clear ();
			Control.backKeyEvent = null;
			currentScenery = null;
			SceneControl.changing = false;
			Effect.blackOut = lsLayout.transform.Find ("BlackOut").gameObject;
		}

		/// <summary>Initializes every registered screen, then shows the first one and fades in, unless that screen already asked for a scene change.</summary>
		public static void GameStart () {
			foreach (ISceneryBase script in Control.scripts.Values.ToList ()) { script.Initialize (); }
			Control.changeScenery (Control.gameFirstSencery);
			if (!SceneControl.changing) { Effect.Fade (0f, null); }
		}

		/// <summary>Runs once a frame: first-loop hooks, the fade, and the current screen's Loop.</summary>
		public static void Loop () {
			AppStartTimeRectangleAd.waitingFirstLoop = false;
			FiveStarReview.waitingFirstLoop = false;
			Effect.Loop ();
			if (currentScenery != null) { Control.scripts [currentScenery].Loop (); }
		}

		public interface ISceneryBase {
			void Initialize ();
			void OnChangeScenery ();
			void Loop ();
		}

		/// <summary>A screen: its layout root is resolved once, while the layouts are all active.</summary>
		public class SceneryBase {
			GameObject layout;

			public SceneryBase (string layoutName) { layout = GameObject.Find (layoutName); }

			public GameObject Find (string path) { return layout.transform.Find (path).gameObject; }

			public void Show (params string[] paths) { foreach (string p in paths) { Find (p).SetActive (true); } }

			public void Hide (params string[] paths) { foreach (string p in paths) { Find (p).SetActive (false); } }
		}

		public static class Control {
			public static Dictionary<string, GameObject> layouts = new Dictionary<string, GameObject> ();
			public static Dictionary<string, ISceneryBase> scripts = new Dictionary<string, ISceneryBase> ();
			public static Dictionary<string, GameObject> subLayouts = new Dictionary<string, GameObject> ();
			public static string gameFirstSencery;
			internal static Action backKeyEvent;

			/// <summary>Hides every layout and sub-layout, shows the one screen and tells it so.</summary>
			public static void changeScenery (string key) {
				foreach (GameObject go in layouts.Values.Concat (subLayouts.Values)) { go.SetActive (false); }
				layouts [key].SetActive (true);
				currentScenery = key;
				scripts [key].OnChangeScenery ();
			}

			/// <summary>Direct children only, not the root.</summary>
			public static void SetChildrenActive (GameObject root, bool active) {
				foreach (Transform child in root.transform.children.ToList ()) { child.gameObject.SetActive (active); }
			}

			/// <summary>What the device's back key does on this screen; this host has no back key.</summary>
			public static void SetBackKeyEvent (Action action) { backKeyEvent = action; }
		}

		public static class SceneControl {
			public static string targetSceneryName = string.Empty;
			internal static bool changing;

			/// <summary>Fades to black, then loads the scene opening on the screen; a second request while one is under way is ignored.</summary>
			public static void ChangeSceneWithBlackOut (string scene, string scenery) {
				if (changing) { return; }
				changing = true;
				Effect.Fade (1f, () => {
					targetSceneryName = scenery;
					Application.LoadLevel (scene);
				});
			}
		}

		public static class Effect {
			const float FadeSeconds = 0.3f;
			internal static GameObject blackOut;
			static float target;
			static Action onFaded;

			public static bool fading { get { return onFaded != null || blackOut != null && Alpha != target; } }

			static float Alpha {
				get { return blackOut.GetComponent<UISprite> ().alpha; }
				set { blackOut.GetComponent<UISprite> ().alpha = value; blackOut.SetActive (value > 0f); }
			}

			public static void InstantBlackOut () { Alpha = 1f; target = 1f; }

			internal static void Fade (float to, Action done) { target = to; onFaded = done; }

			internal static void Loop () {
				float step = Time.deltaTime / FadeSeconds;
				Alpha = target > Alpha ? Math.Min (target, Alpha + step) : Math.Max (target, Alpha - step);
				if (Alpha == target && onFaded != null) {
					Action done = onFaded;
					onFaded = null;
					done ();
				}
			}
		}

		/// <summary>Binds actions to NGUI's touch messages; a new action replaces the earlier one. Taps are ignored during a fade.</summary>
		public static class ClickEvent {
			public class Receiver : MonoBehaviour {
				internal Action onClick, onPress, onRelease;

				void OnClick () { if (!Effect.fading && onClick != null) { onClick (); } }

				void OnPress (bool isDown) {
					Action action = isDown ? onPress : onRelease;
					if (!Effect.fading && action != null) { action (); }
				}
			}

			static Receiver ReceiverOf (GameObject go) {
				go.GetComponent<BoxCollider> ();
				return go.GetComponent<Receiver> ();
			}

			public static void SetOnClickEvent (GameObject go, Action action, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick) { ReceiverOf (go).onClick = action; }
			public static void SetOnClickEvent (Transform t, Action action, UIButtonMessage.Trigger trigger = UIButtonMessage.Trigger.OnClick) { SetOnClickEvent (t.gameObject, action, trigger); }
			public static void SetOnPressEvent (Transform t, Action action) { ReceiverOf (t.gameObject).onPress = action; }
			public static void SetOnReleaseEvent (Transform t, Action action) { ReceiverOf (t.gameObject).onRelease = action; }

			public static void ModificationColliderSize (GameObject go, float scaleX, float scaleY) {
				BoxCollider collider = go.GetComponent<BoxCollider> ();
				collider.size = new Vector3 (collider.size.x * scaleX, collider.size.y * scaleY, collider.size.z);
			}
			public static void ModificationColliderSize (Transform t, float scaleX, float scaleY) { ModificationColliderSize (t.gameObject, scaleX, scaleY); }
		}

		public static class Input {
			/// <summary>The touch in UI coordinates centred on the screen.</summary>
			public static Vector3 GetMousePosition () { return UnityEngine.Input.mousePosition; }
		}
	}
}
