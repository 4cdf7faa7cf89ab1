/*
 * Shows one raid boss's history: boss icon, the owner's name, attack count and damage, HP meter
 * and amount, remaining time or defeat, and a helper list sorted by damage. The static bossData
 * must be filled before the scene opens. On each visit OnChangeScenery shows an icon ad unless ads
 * are switched off, then rebuilds the display from bossData.
 */
using System;
using System.Collections.Generic;
using LS = com.dornetro.unityLibraries.LS;


namespace RaidBossScene
{
	public class RaidBossHistoryScript : LS.SceneryBase,LS.ISceneryBase
	{
		/// <summary>
		/// Shared with the screen that opens this one and read on every OnChangeScenery.
		/// </summary>
		public static RaidBoss.RaidBossInformationBase bossData = new RaidBoss.RaidBossInformationBase();

		public RaidBossHistoryScript (string layoutName)
			:base(layoutName)
		{
		}
		
		public void Initialize()
		{
			BottomButtons.Initialize(LS.Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);
			LS.ClickEvent.SetOnClickEvent(Find("Scroll/Header/History_HeaderBackToTop"), ()=>{
				LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossTop");
			},UIButtonMessage.Trigger.OnClick);
		}
		
		public void OnChangeScenery()
		{
			// The icon ad is shown only when the off-ad flag is not set.
			if (!UserData.GetOffAdFlag ()) {
				LS.AdManager adManager = LS.AdManager.GetInstance ();
				adManager.ShowSelect ("IMobileIconAd_top");
			}
			LS.Control.subLayouts["BottomButtons"].SetActive(true);
			LS.Control.subLayouts["HeaderCounter"].SetActive(true);
			SetImages();
		}
		
		public void Loop()
		{
		}

		private void SetImages()
		{
			// A missing damage value becomes zero so the formatter below always gets a number.
			if (bossData.ownerTotalDamage==null) {
				bossData.ownerTotalDamage = new ScottGarland.BigInteger(0);
			}

			Find("Scroll/BossData/BossIcon").GetComponent<UISprite>().spriteName = "BossIcon"+RaidBossSetting.GetBossTypeByCampaignId(bossData.campaignId);
			// Owner and helper names pass through RaidBossSetting.CheckNGWord before display.
			Find("Scroll/BossData/OwnerName").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(bossData.ownerName);
			Find("Scroll/BossData/AttackCount").GetComponent<UILabel>().text = string.Empty+bossData.ownerAttackCount;
			Find("Scroll/BossData/Damage").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(bossData.ownerTotalDamage,1);
			// The HP percentage is used directly as the meter's horizontal scale, so 1 gives full
			// width and 0.25 a quarter.
			Find("Scroll/BossData/History_BossDataMeter").transform.localScale = new UnityEngine.Vector3(bossData.bossHpPercent,1,1);
			Find("Scroll/BossData/BossHp").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(bossData.bossHp,1);
			
			// Zero HP counts as defeated: an ended label and defeat level text replace the
			// remaining time.
			if( bossData.bossHp==0 ){
				Find("Scroll/BossData/RestTime").GetComponent<UILabel>().text = "終了";
				Find("Scroll/BossData/BossLevel").GetComponent<UILabel>().text = "LV"+bossData.bossLevel+"撃破";
			} else {
				// restTime is in seconds; 5400 shows 1 hour 30 minutes, with leftover seconds
				// dropped.
				Find("Scroll/BossData/RestTime").GetComponent<UILabel>().text = "あと"+bossData.restTime/(3600)+"時間"+(bossData.restTime%3600)/60+"分";
				Find("Scroll/BossData/BossLevel").GetComponent<UILabel>().text = "LV"+bossData.bossLevel+"出現中";
			}
			
			// Without helper data the whole helper section is hidden.
			if( bossData.helper==null ){
				Hide(new string[]{"Scroll/Helper"});
			} else {
				SetHelperList();
			}
		}


		private void SetHelperList()
		{
			UnityEngine.GameObject listBase = Find("Scroll/Helper/ListBase");
			listBase.SetActive(false);	
			
			float itemListEndPosition = 0f;
			int i=0;
			foreach (RaidBoss.HelperBase helper in RaidBoss.SortHelperByDamage(bossData.helper)) {
				i++;

				UnityEngine.GameObject helperList;
				// Rows list_1, list_2 and so on are cloned from the hidden template on first need
				// and reused afterwards.
				if( LS.Control.layouts["RaidBossHistory"].transform.Find("Scroll/Helper/List/list_"+i)==null ){
					helperList = UnityEngine.Object.Instantiate(listBase) as UnityEngine.GameObject;
					helperList.transform.parent = LS.Control.layouts["RaidBossHistory"].transform.Find("Scroll/Helper/List");
					helperList.name = "list_"+i;
					helperList.transform.localScale = new UnityEngine.Vector3(1,1,1);
				}
				else{
					helperList = LS.Control.layouts["RaidBossHistory"].transform.Find("Scroll/Helper/List/list_"+i).gameObject;
				}

				// Rows are 138 units apart from -100, so the second is at -238.
				float position = -100 - (i-1)*138;
				itemListEndPosition = position;
				helperList.transform.localPosition = new UnityEngine.Vector3(0,position,0);
				helperList.transform.Find("Name").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(helper.name);
				helperList.transform.Find("AttackCount").GetComponent<UILabel>().text = helper.attackCount+"回";
				helperList.transform.Find("Damage").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(helper.totalDamage,1);
	
				helperList.SetActive(true);
			}
			
			// The dummy sits one row below the last, or at -138 when there are no helpers.
			Find("Scroll/Helper/dummy").SetActive(true);
			Find("Scroll/Helper/dummy").transform.localPosition = new UnityEngine.Vector3(0,itemListEndPosition-138,0);
			Show(new string[]{"Scroll/Helper"});			
		}
	}
}
