/*
 * Raid boss prize screen showing the current campaign period, the boss icon, and the title and
 * prize panel for the boss type. Only the back button is wired, and the content is rebuilt on each
 * visit.
 */
using System;
using LS = com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
	public class RaidBossPrizeScript : LS.SceneryBase,LS.ISceneryBase
	{
		

		public RaidBossPrizeScript (string layoutName)
			:base(layoutName)
		{
		}
		
		public void Initialize()
		{
			LS.ClickEvent.SetOnClickEvent(Find("Scroll/Header/History_HeaderBackToTop"), ()=>{
				LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossTop");
			},UIButtonMessage.Trigger.OnClick);
		}
		
		public void OnChangeScenery()
		{
			LS.Control.subLayouts["BottomButtons"].SetActive(true);
			SetImage();
		}
		
		public void Loop()
		{
		}
		
		public void SetImage()
		{
			string campainTime = "出現期間：";
			// The base is the Unix epoch plus nine hours, so the campaign timestamps in seconds
			// come out nine hours ahead of UTC; only month and day are shown, and the end time is
			// fixed text.
			System.DateTime campaignStart = new DateTime(1970,1,1,9,0,0,DateTimeKind.Utc);
			System.DateTime campaignEnd = new DateTime(1970,1,1,9,0,0,DateTimeKind.Utc);
			campaignStart = campaignStart.AddSeconds(RaidBossSetting.campaignStartTime);
			campaignEnd = campaignEnd.AddSeconds(RaidBossSetting.campaignEndTime);
			
			campainTime += campaignStart.Month+"月";
			campainTime += campaignStart.Day+"日～";
			campainTime += campaignEnd.Month+"月";
			campainTime += campaignEnd.Day+"日6:00まで";
			
			Find("Scroll/CampainTime").GetComponent<UILabel>().text = campainTime;

			Find("Scroll/BossIcon").GetComponent<UISprite>().spriteName="BossIcon"+RaidBossSetting.GetBossTypeByCampaignId(RaidBossSetting.currentCampaignId);
			
			// Dragon shows its own panel; any other boss type shows the slime panel.
			if( RaidBossSetting.bossType==RaidBossSetting.BossType.Dragon ){
				Find("Scroll/BossTitle").GetComponent<UILabel>().text = "現在のレイドボス：ドラゴン";
				Show(new string[]{"Scroll/Dragon"});
				Hide(new string[]{"Scroll/Slime"});				
			} else {
				Find("Scroll/BossTitle").GetComponent<UILabel>().text = "現在のレイドボス：スライム";
				Hide(new string[]{"Scroll/Dragon"});
				Show(new string[]{"Scroll/Slime"});				
			}
		}
	}
}
