/*
 * Starts the top scene: it registers the layout root and atlas with LS, initializes app and ad
 * settings, and maps layout objects and their scripts under the keys Top, PowerUp and Material
 * before calling GameStart. Update passes each frame to Loop, and pausing quits the app unless
 * antiOnPauseQuit is set.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using static com.dornetro.unityLibraries.LS;

namespace TopScene {
	public class MainScript : MonoBehaviour {

		void Start () {
			Set_LS_Layout (GameObject.Find ("Layout_LS"));
			Set_LS_AtlasFromHierarchy (GameObject.Find ("Layout_LS").GetComponent<UIAtlas> ());
			AppSetting.Initialize ();
			AdSetting.Initialize ();
			LS.RefreshAllLSStatics ();
			dornetroUnityPlugin2.setStageSizeFitBaseSize (GameObject.Find ("Camera"));
			Effect.InstantBlackOut ();
			Control.SetChildrenActive (GameObject.Find ("Camera"), true);

			// Each layout and its script share a key, and each script receives its layout's object
			// name.
			Control.layouts ["Top"] = GameObject.Find ("Layout_Top");
			Control.scripts ["Top"] = new TopScript ("Layout_Top");

			Control.layouts ["PowerUp"] = GameObject.Find ("Layout_PowerUp");
			Control.scripts ["PowerUp"] = new PowerUpScript ("Layout_PowerUp");

			Control.layouts ["Material"] = GameObject.Find ("Layout_Material");
			Control.scripts ["Material"] = new MaterialScript ("Layout_Material");

			Control.subLayouts ["BottomButtons"] = GameObject.Find ("Sub_BottomButtons");
			Control.subLayouts ["HeaderCounter"] = GameObject.Find ("Sub_HeaderCounter");

			// Uses the scenery requested through SceneControl, or Top when that is empty.
			Control.gameFirstSencery = SceneControl.targetSceneryName == string.Empty ? "Top" : SceneControl.targetSceneryName;
			AppStartTimeRectangleAd.waitingFirstLoop = true;
			FiveStarReview.waitingFirstLoop = true;
			debugMode = true;
			GameStart ();
		}

		void Update () {
			Loop ();
		}

		public static bool antiOnPauseQuit = false;
		/// <summary>
		/// Runs the finish-time confirm ad instead of quitting directly.
		/// </summary>
		public static void GameQuit() {
			LS.AppFinishTimeConfirmAd.Run ();
		}

		public void OnApplicationPause(bool pauseStatus) {
			if (pauseStatus && !antiOnPauseQuit) { Application.Quit(); }
		}
	}
}
