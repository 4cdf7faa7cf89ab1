/*
 * Raid boss gacha menu that shows current gacha points, the multi-draw banner and the gacha level,
 * and runs draws. Each draw costs 100 points, and both draw buttons open the shortage popup below
 * that. LotGacha snapshots totals, spends points, draws and applies each prize, and records the
 * prizes for the effect and result screens. It then snapshots again and moves to the effect scene.
 */
using LS = com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
	public class RaidBossGachaScript : LS.SceneryBase,LS.ISceneryBase
	{
		

		public RaidBossGachaScript (string layoutName)
			:base(layoutName)
		{
		}
		
		public void Initialize()
		{
			LS.ClickEvent.SetOnClickEvent(Find("Header/History_HeaderBackToTop"), ()=>{
				LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossTop");
			},UIButtonMessage.Trigger.OnClick);

			LS.ClickEvent.SetOnClickEvent(Find("Gacha_ButtonKakunin"), ()=>{
				LibraryScene.LibraryScript.viewingPage = "ranking";
				LS.SceneControl.ChangeSceneWithBlackOut("LibraryScene","Library");
			},UIButtonMessage.Trigger.OnClick);

			LS.ClickEvent.SetOnClickEvent(Find("Gacha_Button1"), ()=>{
				// A single draw needs 100 points.
				if( UserData.GetRaidBossStatusInt("gachaPoint")<100 ){
					Show(new string[]{"PopUp_Tarinai"});
				} else {
					LotGacha(1);
				}
			},UIButtonMessage.Trigger.OnClick);

			LS.ClickEvent.SetOnClickEvent(Find("Gacha_Button10"), ()=>{
				if( UserData.GetRaidBossStatusInt("gachaPoint")<100 ){
					Show(new string[]{"PopUp_Tarinai"});
				} else {
					// Draws as many as the points allow; LotGacha caps this at 10, so 750 points
					// gives 7 draws costing 700.
					LotGacha( UserData.GetRaidBossStatusInt("gachaPoint")/100 );
				}
			},UIButtonMessage.Trigger.OnClick);

			LS.ClickEvent.SetOnClickEvent(Find("PopUp_Tarinai/PopUp_ButtonClose"), ()=>{
				Hide(new string[]{"PopUp_Tarinai"});
			},UIButtonMessage.Trigger.OnClick);
		}
		
		public void OnChangeScenery()
		{
			LS.Control.subLayouts["BottomButtons"].SetActive(true);
			LS.Control.subLayouts["HeaderCounter"].SetActive(true);
			Hide(new string[]{"PopUp_Tarinai"});
			SetListImage();
		}
		
		public void Loop()
		{
		}
		
		public void SetListImage()
		{
			Find("NowPoint").GetComponent<UILabel>().text = string.Empty+UserData.GetRaidBossStatusInt("gachaPoint");

			// Above 1000 points the banner shows the 10-draw cap; otherwise integer division gives
			// the count and price, so 350 points shows 3 draws for 300, and below 100 it shows 0.
			if( UserData.GetRaidBossStatusInt("gachaPoint")>1000 ){
				Find("Gacha_Banner10/count").GetComponent<UILabel>().text = "10回連続";
				Find("Gacha_Banner10/price").GetComponent<UILabel>().text = "1000";
			} else {
				Find("Gacha_Banner10/count").GetComponent<UILabel>().text = string.Empty+UserData.GetRaidBossStatusInt("gachaPoint")/100+"回連続";
				Find("Gacha_Banner10/price").GetComponent<UILabel>().text = string.Empty+UserData.GetRaidBossStatusInt("gachaPoint")/100*100;
			}

			Find("GachaLV").GetComponent<UILabel>().text = RaidBossGachaSetting.GachaLevel()==16?"MAX":string.Empty+RaidBossGachaSetting.GachaLevel();
			Find("Info").GetComponent<UILabel>().text = "あと"+RaidBossGachaSetting.GetNextGachaLevelCount()+"回ガチャを引くとLVアップ！";
		}

		public void LotGacha(int gachaCount)
		{
			// The before snapshots must come ahead of spending and prize application so the result
			// screen can compare.
			RaidBossGachaResultScript.beforTotalPoint = Counter.GetTotalPoint();
			RaidBossGachaResultScript.beforPPS = BattleMemberController.GetTotalPPS();

			if( gachaCount>10 ){
				gachaCount=10;
			}
			UserData.UseRaidBossGachaPoint(gachaCount*100);
			// Both collections are replaced rather than appended to, so each call shows only this
			// call's prizes.
			UserData.receivedRaidBossGacha = new System.Collections.Generic.List<RaidBoss.RaidBossPrizeSettingBase>();
			RaidBossGachaEffectScript.effectSetting = new RaidBossGachaEffectScript.EffectSetting();
			for (int i=1; i<=gachaCount; i++) {
				RaidBoss.RaidBossPrizeSettingBase prize = RaidBossGachaSetting.LotPrizeFromGachaTable();
				UserData.AddRaidBossGachaUseCount(RaidBossSetting.currentCampaignId);
				UserData.ReceiveRaidBossPrize(prize);
				RaidBossGachaEffectScript.effectSetting.prizeList.Add(prize);
			}

			// The reload comes before the after snapshots so boosters just received count toward
			// the new rate.
			BattleMemberController.ReloadAllGirlData();

			RaidBossGachaResultScript.afterTotalPoint = Counter.GetTotalPoint();
			RaidBossGachaResultScript.afterPPS = BattleMemberController.GetTotalPPS();

			// The event label carries the draw count, such as gacha7.
			dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director","gacha"+gachaCount.ToString(),string.Empty);
			LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossGachaEffect");
		}
	}
}
