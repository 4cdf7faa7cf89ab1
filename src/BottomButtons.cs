/*
 * Sets up the bottom navigation bar and the two header banners of a screen. Initialize decides
 * which of the six buttons are visible, binds each button to one of the static actions below, and
 * binds the banners. Most actions switch scene with a black-out transition to a named view. The
 * two banner actions open an external page or call AdSetting's full-screen ad method.
 * ResetButtonImages and SetRaidBossNotice can be called again later to refresh visibility without
 * rebinding clicks.
 */
using UnityEngine;

public class BottomButtons {
	

	/** [Action] ボス画面へ */
	private static System.Action	actionToBossButton = delegate () {
		// Bound to Bottom_Button1 in Initialize. The first argument names the scene and the second
		// names the view inside it, so buttons 1 and 2 load the same scene with different views.
		com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("TopScene", "Top");
	};

	/** [Action] 敵画面へ */
	private static System.Action	actionToEnemyButton = delegate () {
		com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("TopScene", "PowerUp");
	};

	/** [Action] 大魔王レイド戦画面 */
	private static System.Action	actionToRaidBossButton = delegate () {
		// Bound to Bottom_Button3, which ResetButtonImages hides until tutorial 3 has been seen.
		com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop");
	};

	/** [Action] ショップ画面 */
	private static System.Action	actionToShopButton = delegate () {
		com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop");
	};

	/** [Action] 大魔王レイド戦ランキング */
	private static System.Action	actionToExtraSkillButton = delegate () {
		// Bound to Bottom_Button5 in spite of the field name, and opens the ranking view of the
		// same scene that button 3 uses.
		com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossRanking");
	};

	/** [Action] 図書館画面 */
	private static System.Action	actionToLibraryButton = delegate () {
		com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("LibraryScene", "Library");
	};

	/** [Action] バナー画像 */
	private static System.Action	actionToLpvButton = delegate () {
		// Bound to HeaderBanner_self; it does not change scene and hands the page to the
		// platform's URL handler.
		Application.OpenURL("http://moe.example/");
	};

	/** [Action] バナー画像 */
	private static System.Action	actionToHarmonyButton = delegate () {
		// Bound to HeaderBanner_osusume.
		AdSetting.IMobileFullScreenAd();
	};

	// ////////////////////////////////////////////////////////////////
	// public function
	// ////////////////////////////////////////////////////////////////
	/// <summary>
	/// 初期化
	/// </summary>
	public static void Initialize( GameObject GO ) {
		// Tutorial-based visibility is applied first so that the stage check below can override
		// it. Reversing the order would hide buttons that a player with two cleared stages should
		// see.
		ResetButtonImages( GO );

		// Once the cleared stage id reaches 2, buttons 3 to 6 are shown and their _hatena
		// placeholders hidden whatever the tutorial state; below 2 the ResetButtonImages result
		// stands.
		if( UserData.GetClearStageId() >= 2 ) {
			GO.transform.Find( "Bottom_Button3").gameObject.SetActive( true );
			GO.transform.Find( "Bottom_Button3_hatena").gameObject.SetActive( false );
			GO.transform.Find( "Bottom_Button4").gameObject.SetActive( true );
			GO.transform.Find( "Bottom_Button4_hatena").gameObject.SetActive( false );
			GO.transform.Find( "Bottom_Button5").gameObject.SetActive( true );
			GO.transform.Find( "Bottom_Button5_hatena").gameObject.SetActive( false );
			GO.transform.Find( "Bottom_Button6").gameObject.SetActive( true );
			GO.transform.Find( "Bottom_Button6_hatena").gameObject.SetActive( false );
		}

		// レイドボスお知らせ
		GO.transform.Find( "Bottom_RaidBossIs").gameObject.SetActive( RaidBossSetting.noCheckNoticeSelfBoss );
		// Each notice badge is active exactly when its RaidBossSetting flag is true;
		// SetRaidBossNotice repeats these two lines for later refreshes.
		GO.transform.Find( "Bottom_RaidBossRequest").gameObject.SetActive( RaidBossSetting.noCheckNoticeRequest );

		//ボタンアクション設定
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent( GO.transform.Find("Bottom_Button1"), actionToBossButton );
		// Clicks are bound even for buttons that ResetButtonImages left inactive, so a button
		// needs no rebinding when it later becomes visible.
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent( GO.transform.Find("Bottom_Button2"), actionToEnemyButton );
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent( GO.transform.Find("Bottom_Button3"), actionToRaidBossButton );
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent( GO.transform.Find("Bottom_Button4"), actionToShopButton );
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent( GO.transform.Find("Bottom_Button5"), actionToExtraSkillButton );
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent( GO.transform.Find("Bottom_Button6"), actionToLibraryButton );

		// バナー
		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent( GameObject.Find( "HeaderBanner_self") , actionToLpvButton, UIButtonMessage.Trigger.OnClick );
		// The banners are looked up scene-wide with GameObject.Find rather than under GO, and that
		// call returns only active objects. Counter.HeaderBannerRotation keeps one banner hidden
		// at a time, so each banner must be active when this runs for its click to bind.
		com.dornetro.unityLibraries.LS.ClickEvent.ModificationColliderSize( GameObject.Find( "HeaderBanner_self" ), 1.0f, 1.4f );

		com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent( GameObject.Find( "HeaderBanner_osusume") , actionToHarmonyButton, UIButtonMessage.Trigger.OnClick );
		com.dornetro.unityLibraries.LS.ClickEvent.ModificationColliderSize( GameObject.Find( "HeaderBanner_osusume" ), 1.0f, 1.4f );
	}


	// ////////////////////////////////////////////////////////////////
	// public function
	// ////////////////////////////////////////////////////////////////
	/// <summary>
	/// 初期化
	/// </summary>
	public static void ResetButtonImages( GameObject GO ) {
		// Buttons 3 and 5 share one gate, tutorial 3. Button 4 is always shown and button 6
		// depends on tutorial 2. Each button and its _hatena placeholder are always set to
		// opposite states.
		if( UserData.IsLookedTutorial(3) ) {
			GO.transform.Find( "Bottom_Button3").gameObject.SetActive( true );
			GO.transform.Find( "Bottom_Button3_hatena").gameObject.SetActive( false );
		}else{
			GO.transform.Find( "Bottom_Button3").gameObject.SetActive( false );
			GO.transform.Find( "Bottom_Button3_hatena").gameObject.SetActive( true );
		}

		if( UserData.IsLookedTutorial(3) ) {
			GO.transform.Find( "Bottom_Button5").gameObject.SetActive( true );
			GO.transform.Find( "Bottom_Button5_hatena").gameObject.SetActive( false );
		}else{
			GO.transform.Find( "Bottom_Button5").gameObject.SetActive( false );
			GO.transform.Find( "Bottom_Button5_hatena").gameObject.SetActive( true );
		}

		// Unconditionally visible here, so the stage check in Initialize changes nothing for
		// button 4.
		GO.transform.Find( "Bottom_Button4").gameObject.SetActive( true );
		GO.transform.Find( "Bottom_Button4_hatena").gameObject.SetActive( false );

		if( UserData.IsLookedTutorial(2) ) {
			GO.transform.Find( "Bottom_Button6").gameObject.SetActive( true );
			GO.transform.Find( "Bottom_Button6_hatena").gameObject.SetActive( false );
		}else{
			GO.transform.Find( "Bottom_Button6").gameObject.SetActive( false );
			GO.transform.Find( "Bottom_Button6_hatena").gameObject.SetActive( true );
		}
	}

	// ////////////////////////////////////////////////////////////////
	// public function
	// ////////////////////////////////////////////////////////////////
	/// <summary>
	/// レイドボスお知らせ設定
	/// </summary>
	public static void SetRaidBossNotice ( GameObject GO ) {
		// レイドボスお知らせ
		GO.transform.Find( "Bottom_RaidBossIs").gameObject.SetActive( RaidBossSetting.noCheckNoticeSelfBoss );
		// Lets callers refresh the two notice badges alone, without touching button visibility or
		// click bindings.
		GO.transform.Find( "Bottom_RaidBossRequest").gameObject.SetActive( RaidBossSetting.noCheckNoticeRequest );
	}
}
