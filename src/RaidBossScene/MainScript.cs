/*
 * Boots the raid boss scene. Start sets up the LS layout and atlas, initializes app and ad
 * settings, fits the camera, blacks out the screen, then registers each screen's GameObject and
 * script under a shared key before choosing the first scenery and calling LS.GameStart. After
 * that, Update hands each frame to LS.Loop.
 */
using UnityEngine;
using com.dornetro.unityLibraries;

namespace RaidBossScene {

public class MainScript : MonoBehaviour
{
	private void Start ( )
	{

		LS.Set_LS_Layout( GameObject.Find( "Layout_LS" ) );
		// Looks up "Layout_LS" a second time to read its UIAtlas, the same object passed on the
		// line above.
		LS.Set_LS_AtlasFromHierarchy( GameObject.Find( "Layout_LS" ).GetComponent<UIAtlas>( ) );

		AppSetting.Initialize();
		AdSetting.Initialize();

		LS.RefreshAllLSStatics();

		dornetroUnityPlugin2.setStageSizeFitBaseSize( GameObject.Find( "Camera" ) ); 

		LS.Effect.InstantBlackOut();
		// Children are activated before the lookups below because GameObject.Find returns only
		// active objects, so inactive layouts would come back null.
		LS.Control.SetChildrenActive( GameObject.Find( "Camera" ) , true );

		// Each key pairs a GameObject in layouts with a script in scripts. The key can differ from
		// the hierarchy name passed to the script, as "RaidBossRankingPrize" does with
		// "Layout_RankingPrizeGet".
		LS.Control.layouts[	"RaidBossTop"		] = GameObject.Find( "Layout_Top"		);
		LS.Control.scripts[	"RaidBossTop"		] = new RaidBossTopScript(		"Layout_Top"		);

		LS.Control.layouts[	"RaidBossHistory"	] = GameObject.Find( "Layout_History"	);
		LS.Control.scripts[	"RaidBossHistory"	] = new RaidBossHistoryScript(	"Layout_History"	);

		LS.Control.layouts[	"RaidBossRanking"	] = GameObject.Find( "Layout_Ranking"	);
		LS.Control.scripts[	"RaidBossRanking"	] = new RaidBossRankingScript(	"Layout_Ranking"	);

		LS.Control.layouts[	"RaidBossShop"		] = GameObject.Find( "Layout_Shop"		);
		LS.Control.scripts[	"RaidBossShop"		] = new RaidBossShopScript(		"Layout_Shop"		);

		LS.Control.layouts["RaidBossGacha"] = GameObject.Find("Layout_Gacha");
		LS.Control.scripts["RaidBossGacha"] = new RaidBossGachaScript("Layout_Gacha");

		LS.Control.layouts["RaidBossGachaResult"] = GameObject.Find("Layout_GachaResult");
		LS.Control.scripts["RaidBossGachaResult"] = new RaidBossGachaResultScript("Layout_GachaResult");

		LS.Control.layouts[	"RaidBossGachaEffect"		] =	GameObject.Find( "Layout_GachaEffect"		);
		LS.Control.scripts[	"RaidBossGachaEffect"		] =	new RaidBossGachaEffectScript(	"Layout_GachaEffect"		);

		LS.Control.layouts[	"RaidBossPrizeGet"		] = GameObject.Find( "Layout_PrizeGet"		);
		LS.Control.scripts[	"RaidBossPrizeGet"		] = new RaidBossPrizeGetScript(		"Layout_PrizeGet"		);

		LS.Control.layouts[	"RaidBossHowTo"		] = GameObject.Find( "Layout_HowTo"		);
		LS.Control.scripts[	"RaidBossHowTo"		] = new RaidBossHowToScript(		"Layout_HowTo"		);

		LS.Control.layouts["RaidBossPrize"] = GameObject.Find("Layout_Prize");
		LS.Control.scripts["RaidBossPrize"] = new RaidBossPrizeScript("Layout_Prize");

		LS.Control.layouts[	"RaidBossRankingPrize"	] = GameObject.Find( "Layout_RankingPrizeGet"	);
		LS.Control.scripts[	"RaidBossRankingPrize"	] = new RaidBossRankingPrizeScript(	"Layout_RankingPrizeGet"	);

		// Popups and shared bars go into subLayouts with no paired script.
		LS.Control.subLayouts["PopUp_Error"			] = GameObject.Find( "PopUp_Error"			);
		LS.Control.subLayouts["PopUp_Tarinai"		] = GameObject.Find( "PopUp_Tarinai"		);
		LS.Control.subLayouts["PopUp_ServerError"	] = GameObject.Find( "PopUp_ServerError"	);

		LS.Control.subLayouts[ "BottomButtons" ] = GameObject.Find( "Sub_BottomButtons" );
		LS.Control.subLayouts[ "HeaderCounter" ] = GameObject.Find( "Sub_HeaderCounter" );

		// An empty targetSceneryName falls back to "RaidBossTop". A set name such as
		// "RaidBossShop" starts that scenery instead.
		LS.Control.gameFirstSencery = LS.SceneControl.targetSceneryName == string.Empty ? "RaidBossTop" : LS.SceneControl.targetSceneryName;

		LS.debugMode = true;
		LS.GameStart();

	}

	private void Update ( )
	{
		// One LS.Loop call per frame.
		LS.Loop();
	}

	public static void GameQuit ( )
	{
		// Static, so it can be called without a scene instance.
		LS.AppFinishTimeConfirmAd.Run();
	}
	public void OnApplicationPause ( bool pauseStatus )
	{
		if( pauseStatus )
		{
		}
	}
}

}
