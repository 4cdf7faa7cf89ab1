/*
 * Sets up the shop scene. Start registers the Shop and StoneBuy layouts with their scripts, plus
 * two shared sub-layouts, in LS.Control and then starts LS. Update passes every frame to LS.Loop.
 */
using com.dornetro.unityLibraries;
using UnityEngine;

namespace ShopScene
{
	/// <summary>
	/// ショップのメインスクリプト
	/// </summary>
	public class MainScript : MonoBehaviour
	{
		void Start ()
		{
			LS.Set_LS_Layout (GameObject.Find ("Layout_LS"));
			LS.Set_LS_AtlasFromHierarchy (GameObject.Find ("Layout_LS").GetComponent<UIAtlas> ());
			// Only the first call in a run does any work; later scene loads return at once.
			AppSetting.Initialize ();
			AdSetting.Initialize ();
			LS.RefreshAllLSStatics ();
			dornetroUnityPlugin2.setStageSizeFitBaseSize (GameObject.Find ("Camera"));
			LS.Effect.InstantBlackOut ();
			LS.Control.SetChildrenActive (GameObject.Find ("Camera"), true);

			LS.Control.layouts ["Shop"] = GameObject.Find ("Layout_Shop");
			LS.Control.scripts ["Shop"] = new ShopScript ("Layout_Shop");

			LS.Control.layouts ["StoneBuy"] = GameObject.Find ("Layout_StoneBuy");
			LS.Control.scripts ["StoneBuy"] = new GentlemanStone.StoneBuyScript ("Layout_StoneBuy");

			LS.Control.subLayouts ["BottomButtons"] = GameObject.Find ("Sub_BottomButtons");
			LS.Control.subLayouts ["HeaderCounter"] = GameObject.Find ("Sub_HeaderCounter");

			// An empty target scenery name opens on "Shop"; any other name is used as given.
			LS.Control.gameFirstSencery = (LS.SceneControl.targetSceneryName == string.Empty) ? "Shop" : LS.SceneControl.targetSceneryName;
			LS.debugMode = true;
			LS.GameStart ();
		}

		void Update ()
		{
			LS.Loop ();
		}

		public static void GameQuit ()
		{
			LS.AppFinishTimeConfirmAd.Run ();
		}

		public void OnApplicationPause (bool pauseStatus)
		{
			if (pauseStatus) {
				Application.Quit ();
			}
		}
	}
}
