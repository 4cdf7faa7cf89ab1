/*
 * Shows the outcome of a raid boss gacha draw: gacha level and draws left to the next level, total
 * points and per-second rate before and after the draw, and one row per prize received.
 * RaidBossGachaScript.LotGacha fills the four static BigInteger fields before and after the prizes
 * are applied. The prize list comes from UserData.receivedRaidBossGacha, so both must be set
 * before this screen opens. Initialize wires the OK and ranking buttons once, and OnChangeScenery
 * resets the scroll and rebuilds the list on each visit.
 */
using System;
using ScottGarland;
using System.Collections.Generic;
using LS = com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
	public class RaidBossGachaResultScript : LS.SceneryBase,LS.ISceneryBase
	{
		/// <summary>
		/// Snapshot taken before any prize is applied; it is also multiplied by each gold prize's
		/// seconds to show that prize's gold amount.
		/// </summary>
		public static BigInteger beforTotalPoint;
		public static BigInteger beforPPS;
		/// <summary>
		/// The after values are taken once the prizes are applied and girl data is reloaded, so
		/// they include any booster just received.
		/// </summary>
		public static BigInteger afterTotalPoint;
		public static BigInteger afterPPS;
		

		public RaidBossGachaResultScript (string layoutName)
			:base(layoutName)
		{
		}
		
		public void Initialize()
		{
			// OK returns to the raid boss top screen.
			LS.ClickEvent.SetOnClickEvent(Find("Button/PopUp_ButtonOK"), ()=>{
				LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossTop");
			},UIButtonMessage.Trigger.OnClick);
			
			// The static page field is set before the scene change so the library opens on its
			// ranking page.
			LS.ClickEvent.SetOnClickEvent(Find("Button/GachaResult_ButtonKakunin"), ()=>{
				LibraryScene.LibraryScript.viewingPage = "ranking";
				LS.SceneControl.ChangeSceneWithBlackOut("LibraryScene","Library");
			},UIButtonMessage.Trigger.OnClick);
		}
		
		public void OnChangeScenery()
		{
			LS.Control.subLayouts["BottomButtons"].SetActive(true);
			LS.Control.subLayouts["HeaderCounter"].SetActive(true);
			
			// Both the scroll position and the panel's clip offset are reset, so each visit starts
			// at the top even if the last visit was scrolled.
			Find("Scroll").transform.localPosition = new UnityEngine.Vector3(0,0,0);
	        Find("Scroll").GetComponent<UIPanel>().clipOffset = new UnityEngine.Vector3(0,0,0);
			Sound.GachaBGM();
			Sound.GachaResult_ItemGet();
			
			SetListImage();
		}
		
		public void Loop()
		{
		}
		
		public void SetListImage()
		{
			// Level 16 is shown as MAX; any other level is shown as its number.
			Find("Scroll/GachaLV").GetComponent<UILabel>().text = RaidBossGachaSetting.GachaLevel()==16?"MAX":string.Empty+RaidBossGachaSetting.GachaLevel();
			Find("Scroll/Info").GetComponent<UILabel>().text = "あと"+RaidBossGachaSetting.GetNextGachaLevelCount()+"回ガチャを\n引くとLVアップ！";
			Find("Scroll/BeforTotal").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(beforTotalPoint,0);
			Find("Scroll/AfterTotal").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(afterTotalPoint,0);
			Find("Scroll/BeforPPS").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(beforPPS,0)+"/秒";
			Find("Scroll/AfterPPS").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(afterPPS,0)+"/秒";

			// Each sword sprite goes at x = 507 minus the printed width of its rate label, so it
			// shifts left as the text widens; a 120-wide label puts it at 387.
			float beforPPSFinalPositionX = 507f-Find("Scroll/BeforPPS").GetComponent<UILabel>().printedSize.x;
			Find("Scroll/BeforSword").transform.localPosition = new UnityEngine.Vector3(beforPPSFinalPositionX,30,0);
			float afterPPSFinalPositionX = 507f-Find("Scroll/AfterPPS").GetComponent<UILabel>().printedSize.x;
			Find("Scroll/AfterSword").transform.localPosition = new UnityEngine.Vector3(afterPPSFinalPositionX,-115,0);

			// The hidden ListBase row is the template that new rows are cloned from.
			UnityEngine.GameObject listBase = Find("Scroll/ListBase").gameObject;
			listBase.SetActive(false);	
			
			float itemListEndPosition = 0f;
			
			// Every existing row is deactivated first, so rows left over from a longer earlier
			// result stay hidden; rows used this time are reactivated at the end of their
			// iteration.
			LS.Control.SetChildrenActive(Find("Scroll/List").gameObject, false);

			int i=0;
			foreach (RaidBoss.RaidBossPrizeSettingBase prize in UserData.receivedRaidBossGacha) {
				i++;

				UnityEngine.GameObject newPrize;
				// Rows named list_1, list_2 and so on are cloned on first need and reused on later
				// visits; the clone gets unit scale after reparenting.
				if( LS.Control.layouts["RaidBossGachaResult"].transform.Find("Scroll/List/list_"+i)==null ){
					newPrize = UnityEngine.Object.Instantiate(listBase) as UnityEngine.GameObject;
					newPrize.transform.parent = Find("Scroll/List").transform;
					newPrize.name = "list_"+i;
					newPrize.transform.localScale = new UnityEngine.Vector3(1,1,1);
				} else {
					newPrize = Find("Scroll/List/list_"+i).gameObject;
				}

				// Rows are spaced 150 units apart from -270: the first at -270, the third at -570.
				float position = -270 - (i-1)*150;
				itemListEndPosition = position;
				newPrize.transform.localPosition = new UnityEngine.Vector3(0,position,0);
				switch( prize.type ){
				case RaidBoss.RaidBossPrizeType.Gold:
					newPrize.transform.Find("Data").gameObject.SetActive(false);
					newPrize.transform.Find("Gold").gameObject.SetActive(true);
					newPrize.transform.Find("GachaResult_ListGold").gameObject.SetActive(true);
					newPrize.transform.Find("Title").GetComponent<UILabel>().text = "[000000]"+prize.goldSecond+"秒分の[936a14]ゴールド";
					// Gold shown is the pre-draw rate times the prize seconds, formatted with one
					// argument of 1 instead of 0.
					newPrize.transform.Find("Gold").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(beforPPS*prize.goldSecond,1);
					// Icon tier by seconds: 300 or more gives Icon_Gold3, 180 to 299 Icon_Gold2,
					// below 180 Icon_Gold1; 200 seconds gives Icon_Gold2.
					if( prize.goldSecond>=300 ){
						newPrize.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Icon_Gold3";
					} else if( prize.goldSecond>=180 ){
						newPrize.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Icon_Gold2";
					} else {
						newPrize.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Icon_Gold1";
					}
					break;
				case RaidBoss.RaidBossPrizeType.Booster:
					newPrize.transform.Find("Data").gameObject.SetActive(true);
					newPrize.transform.Find("Gold").gameObject.SetActive(false);
					newPrize.transform.Find("GachaResult_ListGold").gameObject.SetActive(false);
					newPrize.transform.Find("Title").GetComponent<UILabel>().text = "[b22727]攻撃力UP";
					// Target 0 means a boost for all regular characters; any other value is a girl
					// id.
					if( prize.boosterTarget==0 ){
						newPrize.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Icon_allMember";
						newPrize.transform.Find("Data").GetComponent<UILabel>().text = "通常キャラ全員　"+prize.boosterEffective+"%UP";
					} else {
						// When the matching RaidBossBonus flag is set (RaidBossPrizeGetScript
						// raises the alice and darkalice ones), the icon id is shifted by a fixed
						// offset, while the name label still uses the unshifted boosterTarget.
						int girlId = prize.boosterTarget;
						if( UserData.RaidBossBonus["surapr"] && girlId==GirlSetting.GirlId.Lightsaber01 ){
							girlId+=10;
						}
						if( UserData.RaidBossBonus["dragonpri"] && girlId==GirlSetting.GirlId.KnightSpade01 ){
							girlId+=11;
						}
						if( UserData.RaidBossBonus["kyouka_su"] && girlId==GirlSetting.GirlId.KnightDia01 ){
							girlId+=11;
						}
						if( UserData.RaidBossBonus["minami_su"] && girlId==GirlSetting.GirlId.Magician01 ){
							girlId+=14;
						}
						if( UserData.RaidBossBonus["alice"] && girlId==GirlSetting.GirlId.KnightHeart01 ){
							girlId+=22;
						}
						if( UserData.RaidBossBonus["darkalice"] && girlId==GirlSetting.GirlId.Hammer01 ){
							girlId+=22;
						}
						newPrize.transform.Find("Icon").GetComponent<UISprite>().spriteName = "Icon_girl"+girlId;
						newPrize.transform.Find("Data").GetComponent<UILabel>().text = GirlSetting.GetRealGirlData(prize.boosterTarget).name+"　"+prize.boosterEffective+"%UP";
					}
	
					break;
				}
				
				// The dummy sits 150 units below the last row, at -720 for three prizes; it is
				// only moved when at least one prize exists.
				Find("Scroll/dummy").SetActive(true);
				Find("Scroll/dummy").transform.localPosition = new UnityEngine.Vector3(0,itemListEndPosition-150,0);

				newPrize.SetActive(true);
			}
		}
	}
}
