/*
 * Sets up and runs the library scene as a Unity MonoBehaviour. Start finds scene objects by name,
 * runs the shared app and ad setup, and registers the library layout, its script and two
 * sub-layouts under string keys. It then picks the first scenery and calls LS.GameStart. From then
 * on, Update passes every frame to LS.Loop. GameQuit is a static hook for the exit ad, and any
 * pause quits the app.
 */
using com.dornetro.unityLibraries;
using UnityEngine;

namespace LibraryScene
{
    /// <summary>
    /// ライブラリーコンテンツのメインスクリプト
    /// </summary>
    /// <remarks>
    /// 初めに実行されるスクリプトです。
    /// </remarks>
    public class MainScript : MonoBehaviour
    {
        /// <summary>
        /// ゲーム開始時の処理
        /// </summary>
        void Start()
        {
            //LayoutLS取得
            LS.Set_LS_Layout(GameObject.Find("Layout_LS"));

            //Layout_LSのUIAtlasからAtlasを確保する
            LS.Set_LS_AtlasFromHierarchy(GameObject.Find("Layout_LS").GetComponent<UIAtlas>());

            /*** アプリケーションの共有設定 ***/
            AppSetting.Initialize();

            /*** 広告の共有設定 ***/
            AdSetting.Initialize();

            //共有レイアウトから共有レイヤーなどのセット
            LS.RefreshAllLSStatics();

            //ゲームを画面サイズに調整する
            dornetroUnityPlugin2.setStageSizeFitBaseSize(GameObject.Find("Camera"));

            //生成された画面を隠す
            LS.Effect.InstantBlackOut();

            //ゲーム開始準備OKの印
            LS.Control.SetChildrenActive(GameObject.Find("Camera"), true);

            // The "Library" key matches the fallback first-scenery name chosen below, so the two
            // strings must stay in step.
            LS.Control.layouts["Library"] = GameObject.Find("Layout_Library");
            LS.Control.scripts["Library"] = new LibraryScript("Layout_Library");

            LS.Control.subLayouts["BottomButtons"] = GameObject.Find("Sub_BottomButtons");
            LS.Control.subLayouts["HeaderCounter"] = GameObject.Find("Sub_HeaderCounter");

            // An empty target falls back to "Library", while any other name, such as "Settings",
            // is used as is; a null target is not equal to string.Empty and passes through
            // unchanged.
            LS.Control.gameFirstSencery = (LS.SceneControl.targetSceneryName == string.Empty) ? "Library" : LS.SceneControl.targetSceneryName;

            //起動時広告を最初のループまで待機させる
            LS.AppStartTimeRectangleAd.waitingFirstLoop = true;

            //デバッグ出力をする
            LS.debugMode = true;

            //開始
            LS.GameStart();
        }

        /// <summary>
        /// 毎フレーム実行される処理
        /// </summary>
        void Update()
        {
            LS.Loop();
        }

        /// <summary>
        /// ゲーム終了時の処理
        /// </summary>
        public static void GameQuit()
        {
            // Being static, this can be called without a MainScript instance.
            LS.AppFinishTimeConfirmAd.Run();
        }

        /// <summary>
        /// アプリケーションの一時停止時の処理
        /// </summary>
        /// <param name="pauseStatus">一時停止状態かどうか</param>
        public void OnApplicationPause(bool pauseStatus)
        {
            // Sending the app to the background quits it, while resuming (false) does nothing.
            if (pauseStatus == true) Application.Quit();
        }
    }
}
