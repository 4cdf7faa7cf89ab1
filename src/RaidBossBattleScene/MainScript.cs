/*
 * Boots the raid boss battle scene: Start points LS at the layout and atlas, initializes app and
 * ad settings, registers the battle layout and script, chooses the first scenery and starts the
 * game. After that, Update advances LS once per frame.
 */
using UnityEngine;
using com.dornetro.unityLibraries;
using LS = com.dornetro.unityLibraries.LS;

namespace RaidBossBattleScene
{
	public class MainScript : MonoBehaviour
	{
		public MainScript ()
		{
		}

		void Start ()
		{
			com.dornetro.unityLibraries.LS.Set_LS_Layout (GameObject.Find ("Layout_LS"));
			com.dornetro.unityLibraries.LS.Set_LS_AtlasFromHierarchy (GameObject.Find ("Layout_LS").GetComponent<UIAtlas> ());

			AppSetting.Initialize ();
			AdSetting.Initialize ();

			com.dornetro.unityLibraries.LS.RefreshAllLSStatics ();
			dornetroUnityPlugin2.setStageSizeFitBaseSize (GameObject.Find ("Camera"));
			LS.Effect.InstantBlackOut ();
			LS.Control.SetChildrenActive (GameObject.Find ("Camera"), true);

			// スクリプトクラスをディクショナリーへ格納。
			LS.Control.layouts ["RaidBossBattle"] = GameObject.Find ("Layout_RaidBossBattle");
			// Both entries use the key "RaidBossBattle", which is also the default first scenery
			// when no target scenery name is set.
			LS.Control.scripts ["RaidBossBattle"] = new RaidBossBattleScript ("Layout_RaidBossBattle");

			// デフォルトの最初に出現するシーンを指定する場合はここで処理する
			LS.Control.gameFirstSencery = LS.SceneControl.targetSceneryName == string.Empty ? "RaidBossBattle" : LS.SceneControl.targetSceneryName;

			LS.debugMode = true;
			// ゲームスタート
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
			// Going to background quits the app outright, while resuming (false) does nothing.
			if (pauseStatus) {
				Application.Quit ();
			}
		}
	}
}
