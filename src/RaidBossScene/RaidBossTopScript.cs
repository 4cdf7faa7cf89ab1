/*
 * Drives the raid-boss top screen: Initialize wires every button and popup once, OnChangeScenery
 * resets the screen on each entry and starts a server login, Loop ticks the stamina and self-boss
 * countdowns each frame, and SetListImage redraws the whole screen from RaidBossSetting and the
 * boss lists. The class keeps its state in static fields, so the static SetListImage,
 * OpenAttackPopup and popup helpers can work on the "RaidBossTop" layout. OpenAttackPopup records
 * the chosen boss in the attackingBoss* fields, and the attack confirm button reads them back.
 * allPrizeList collects the prizes of every defeated boss as SetListImage finds them, for the
 * collect-all button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;
using ScottGarland;
using net.talvira.cs.game.IndependentModules;

namespace RaidBossScene
{
	/// <summary>
	/// Screen controller for the raid-boss top layout; Find, Show and Hide resolve paths inside
	/// that layout, while static methods reach it through Control.layouts["RaidBossTop"].
	/// </summary>
	public class RaidBossTopScript : SceneryBase, ISceneryBase
	{
		/// <summary>
		/// The player's own boss as last drawn; null means the player has none, and OnChangeScenery
		/// clears it before each login.
		/// </summary>
		public static RaidBoss.RaidBossInformationBase selfBoss;
		/// <summary>
		/// Help-request bosses fetched by SetListImage from RaidBoss.GetRequestBossList each time
		/// it redraws.
		/// </summary>
		public static RaidBoss.RaidBossInformationBase[] requestBoss;
		/// <summary>
		/// The attackingBoss* fields are a snapshot that OpenAttackPopup takes, so the confirm
		/// button attacks the boss that opened the popup.
		/// </summary>
		private static int attackingBossId  = 0;
		private static BigInteger attackingBossHp  = 0;
		private static BigInteger attackingBossMaxHp  = 0;
		private static int attackingBossLevel = 0;
		/// <summary>
		/// Set by whichever attack button was pressed; it decides whether an analytics event is
		/// sent and what RaidBoss.Attack is told.
		/// </summary>
		private static bool attackingBossIsSelf = false;
		/// <summary>
		/// Only set for request bosses; the analytics label adds one to it.
		/// </summary>
		private static int attackingBossSelfAttackCount = 0;
		/// <summary>
		/// Maps prizeId to gacha points for every defeated boss shown; assigning by key means a
		/// repeated prizeId keeps only the last value.
		/// </summary>
		private static Dictionary<int, int> allPrizeList = new Dictionary<int, int>();
		/// <summary>
		/// Tells RaidBoss.AllPrizeGet whether the player's own defeated boss is part of
		/// allPrizeList.
		/// </summary>
		private static bool selfBossInAllPrizeListFlag = false;
		
		///////////////////////////////
		// animation

		private static float staminaRestoreTime_forAnimation = 0;
		/// <summary>
		/// Seconds left on the self boss, counted down in Loop; the battle button only works while
		/// it is above zero.
		/// </summary>
		private static float selfBossRestTime_forAnimation = 0;

		public RaidBossTopScript (string layoutName) : base (layoutName)
		{

		}

		/// <summary>

		/// 初期化.

		/// </summary>
		public void Initialize()
		{
			// The setup helpers run before any click handler is bound.
			GentlemanStone.Initialize();
			BattleMemberController.Initialize();
			BottomButtons.Initialize(Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);


			//[top]
			//*stamina
			ClickEvent.SetOnClickEvent(Find("Scroll/Stamina/Top_StaminaCharge"),                 ()=>{
				// Opens the same stamina-buy popup that the shortage popup's repair button uses.
				OpenStaminaBuyPopup();
			}, UIButtonMessage.Trigger.OnClick);


			//*self-boss
			ClickEvent.SetOnClickEvent(Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonBattle"),//戦う
			                           ()=>{
				// SetListImage sets this countdown only for a living self boss and resets it to 0
				// otherwise, so defeated or missing bosses cannot be attacked from here.
				if(selfBossRestTime_forAnimation<=0){//まだ戦えない
					return;
				}
				attackingBossIsSelf = true;
				// The prize screen is told in advance whether the coming battle is against the
				// player's own boss.
				RaidBossPrizeGetScript.selfBossFlag = true;
				OpenAttackPopup(RaidBossSetting.raidBossInformation);
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest"),//応援リクエスト
			                           ()=>{
				// Sends a help request for the current self boss; the result popup and sound
				// appear only in the success callback.
				RaidBoss.HelpRequest(RaidBossSetting.raidBossInformation.id , RaidBossSetting.raidBossInformation.bossLevel , delegate{
					Show("PopUp_RequestResult");
					Sound.RaidBoss_Request();
				});
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonGetPrize"),//報酬受け取り
			                           ()=>{
				// Claims the prize of the player's own defeated boss; this button is only made
				// visible in the defeated-boss branch of SetListImage.
				RaidBoss.PrizeGet(selfBoss.prizeId , selfBoss.prizeGachaPoint , selfBoss.bossLevel , selfBossFlag:true);
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonHistory"),//履歴を見る
			                           ()=>{
				// The history screen reads its boss from this static, so it must be set before the
				// scene change.
				RaidBossHistoryScript.bossData = selfBoss;
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossHistory");
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("Scroll/Header/Top_HeaderButtonHelp"),//ヘルプ
			                           ()=>{
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossHowTo");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Scroll/Header/Top_HeaderButtonRanking"),//大討伐ランキング
			                           ()=>{
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossPrize");
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Find("Scroll/Button/Top_ButtonRaidBossShop"),//大討伐ショップ
			                           ()=>{
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossShop");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Scroll/Button/Top_ButtonRanking"),//討伐ランキング
			                           ()=>{
				// Resets the ranking screen to its first tab each time it opens.
				RaidBossRankingScript.rankingIndex = 0;
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossRanking");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Scroll/Button/Top_ButtonGacha"),//大討伐ガチャ
			                           ()=>{
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossGacha");
			}, UIButtonMessage.Trigger.OnClick);

			//宣伝（ボタンの下）
			ClickEvent.SetOnClickEvent(Find("Scroll/Banner/Top_Banner1"),//所持アイテム交換所
			                           ()=>{
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossShop");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Scroll/Banner/Top_Banner2"),
			                           ()=>{
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossShop");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Scroll/Banner/Top_Banner3"),
			                           ()=>{
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossShop");
			}, UIButtonMessage.Trigger.OnClick);

			
			//宣伝（一番下）
			ClickEvent.SetOnClickEvent(Find("Scroll/Banner/Top_BannerBig"),//交換所
			                           ()=>{
				SceneControl.ChangeSceneWithBlackOut("ShopScene","Shop");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Scroll/Banner/Top_BannerBig2"),//ショップ
			                           ()=>{
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossShop");
			}, UIButtonMessage.Trigger.OnClick);

			//requestlist
			ClickEvent.SetOnClickEvent(Find("Scroll/RequestList/Top_HelpListButtonPrizeAllGet"),//報酬を全部受け取る
			                           ()=>{
				// A missing self boss sends level 0; the whole dictionary and the self flag go in
				// one call.
				RaidBoss.AllPrizeGet(allPrizeList , selfBoss == null ? 0 : selfBoss.bossLevel , selfBossInAllPrizeListFlag);
				// A fresh empty dictionary replaces the sent one, so a second click before the
				// next redraw sends no prizes.
				allPrizeList = new Dictionary<int, int>();
			}, UIButtonMessage.Trigger.OnClick);
			
			
			//[name input]
			ClickEvent.SetOnClickEvent(Find("PopUp_NameInput/PopUp_ButtonOK"),
			                           ()=>{
				// Newlines, ASCII spaces and full-width spaces are stripped before the length
				// check, so "  ab c" counts as 3 characters.
				string str = Find("PopUp_NameInput/Input/Label").GetComponent<UILabel>().text;
				str = str.Replace("\n", string.Empty);
				str = str.Replace(" ", string.Empty);
				str = str.Replace("　", string.Empty);
				// An empty name does nothing; more than 12 characters swaps the prompt text for an
				// error text and keeps the popup open.
				if(str.Length==0){
					return;
				}
				else if(str.Length>12){
					Hide("PopUp_NameInput/Text1");
					Show("PopUp_NameInput/Text3");
						return;
				}
				// The cleaned name is shown in the confirm popup, but the confirm button re-reads
				// and re-cleans the input label itself.
				Find("PopUp_NameInputKakunin/Text3").GetComponent<UILabel>().text = "ニックネーム\n"+str;
				Hide("PopUp_NameInput");
				Show("PopUp_NameInputKakunin");
			}, UIButtonMessage.Trigger.OnClick);
			
			
			//[name kakunin]
			ClickEvent.SetOnClickEvent(Find("PopUp_NameInputKakunin/PopUp_ButtonBack"),
			                           ()=>{
				Show("PopUp_NameInput");
				Hide("PopUp_NameInputKakunin");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("PopUp_NameInputKakunin/PopUp_ButtonOK"),
			                           ()=>{
				// The same cleaning and 1–12 length rule is applied again, because this handler
				// reads the raw input label rather than the confirmed text.
				string str = Find("PopUp_NameInput/Input/Label").GetComponent<UILabel>().text;
				str = str.Replace("\n", string.Empty);
				str = str.Replace(" ", string.Empty);
				str = str.Replace("　", string.Empty);
				if(str.Length==0){
					return;
				}
				else if(str.Length>12){
					return;
				}
				
				UserData.saveUserName(str);
				// Reloading this scene runs OnChangeScenery again, which now finds a name and
				// starts the login.
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop");
			}, UIButtonMessage.Trigger.OnClick);

			
			//[attack kakunin]//////////////////////////////////////////////////////////
			ClickEvent.SetOnClickEvent(Find("PopUp_AttackKakunin/Popup_ButtonAttack"),
			                           ()=>{
				// The prize screen gets the level of the boss about to be fought, own or
				// requested.
				RaidBossPrizeGetScript.selfBossLevel = attackingBossLevel;
				if(!attackingBossIsSelf){
					//大討伐挑戦回数アクセス解析 boss_ouenbattle1等
					dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "boss_ouenbattle" + (attackingBossSelfAttackCount+1), string.Empty);
				}
				Sound.RaidBoss_BattleStart();
				// Uses the snapshot that OpenAttackPopup stored, not the live boss lists.
				RaidBoss.Attack(attackingBossId , attackingBossHp ,attackingBossMaxHp , attackingBossLevel , attackingBossIsSelf);
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("PopUp_AttackKakunin/Popup_ButtonYameru"),
			                           ()=>{
				Hide("PopUp_AttackKakunin");
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("PopUp_RequestResult/Popup_ButtonLookRequest"),
			                           ()=>{
				RaidBossHistoryScript.bossData = selfBoss;
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossHistory");
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("PopUp_RequestResult/PopUp_ButtonClose"),
			                           ()=>{
				Hide("PopUp_RequestResult");
			}, UIButtonMessage.Trigger.OnClick);


			///tarinai
			
			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaTarinai/Popup_ButtonStaminaRepair"),
			                           ()=>{
				Hide("PopUp_StaminaTarinai");
				OpenStaminaBuyPopup();
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaTarinai/Popup_ButtonYameru"),
			                           ()=>{
				Hide("PopUp_StaminaTarinai");
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaBuy/PopUp_Peke"),
			                           ()=>{
				Hide("PopUp_StaminaBuy");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaBuy/PopUp_Get"),
			                           ()=>{
				// Filling stamina costs 100 stones; without enough, the buy popup closes and the
				// shared shortage popup opens.
				int price = 100;
				if(!GentlemanStone.IsBuyable(price)){
					Hide("PopUp_StaminaBuy");
					Control.subLayouts["PopUp_Tarinai"].SetActive(true);
					return;
				}
				// UseStone takes a success and a failure callback; only success changes stamina.
				GentlemanStone.UseStone(price, "BuyRaidBossStamibaMax" , delegate{// 行動力もりもりで消費
					RaidBoss.StaminaMax();
					// Local stamina is set to its maximum of 3 with no restore time, so
					// SetListImage shows all three stars and Loop stops the restore countdown.
					RaidBossSetting.stamina = 3;
					RaidBossSetting.staminaRestoreRestTime = 0;
					Sound.RaidBoss_StaminaMax();
					SetListImage();
					Hide("PopUp_StaminaBuy");
					// The stone count display is refreshed after the purchase.
					GentlemanStone.SetGentlemanStoneImages();
				} , delegate {
					Hide("PopUp_StaminaBuy");
					// A failed purchase closes the buy popup and shows the shared error popup.
					Control.subLayouts["PopUp_Error"].SetActive(true);
				});
				
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaBuy/PopUp_BuyStone"), //ストーン購入
			                           ()=>{
				SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy");
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(Find("PopUp_StaminaBuy/PopUp_FreeStone"), //ストーン無料
			                           ()=>{
				AppSetting.launchOfferWall_metaps();
			}, UIButtonMessage.Trigger.OnClick);
			
			ClickEvent.SetOnClickEvent(
				Control.subLayouts["PopUp_Error"].transform.Find("PopUp_Peke"),
				()=>{
					Control.subLayouts["PopUp_Error"].SetActive(false);
				});
			ClickEvent.SetOnClickEvent(
				Control.subLayouts["PopUp_Tarinai"].transform.Find("PopUp_Peke"),
				()=>{
					Control.subLayouts["PopUp_Tarinai"].SetActive(false);
				});
			ClickEvent.SetOnClickEvent(
				Control.subLayouts["PopUp_Tarinai"].transform.Find("PopUp_BuyStone"),//ダイヤ購入
				()=>{
					SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy");
				});
			
			ClickEvent.SetOnClickEvent(
				Control.subLayouts["PopUp_Tarinai"].transform.Find("PopUp_FreeStone"),//ダイヤ無料
				()=>{
					AppSetting.launchOfferWall_metaps();
				});
			
			ClickEvent.SetOnClickEvent(Control.subLayouts["PopUp_ServerError"].transform.Find("PopUp_ButtonOK"),
			                           ()=>{
				// After a server error, OK leaves the raid-boss screens for the top scene.
				SceneControl.ChangeSceneWithBlackOut("TopScene", "Top");
			});
		}

		/// <summary>
		/// Runs on each entry to this screen: resets scroll, sound and popups, then either asks for
		/// a name or logs in and fetches the boss data.
		/// </summary>
		public void OnChangeScenery()
		{
			if(!UserData.GetOffAdFlag()){
				AdManager ad = AdManager.GetInstance();
				ad.ShowSelect ("IMobileIconAd_top");
			}

			// Any raid-boss server error while this screen is active opens the server-error popup.
			RaidBossSetting.ServerErrorAction = delegate{
				Debug.Log("server error");
				Control.subLayouts["PopUp_ServerError"].SetActive(true);
			};

			// Both the panel position and its clip offset are zeroed so the scroll view starts at
			// the top.
			Find("Scroll").transform.localPosition = new Vector3(0,0,0);
			Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(0,0,0);
			Sequencer.ResetAll();
			Sound.attackSeEnable = true;
			Sound.RaidBossBGM();
			Control.subLayouts["BottomButtons"].SetActive(true);
			Control.subLayouts["HeaderCounter"].SetActive(true);
			// Range(0,2) returns 0 or 1, so each of the two bottom banners is shown half of the
			// time.
			if(UnityEngine.Random.Range(0,2) == 0){
				Show("Scroll/Banner/Top_BannerBig");
				Hide("Scroll/Banner/Top_BannerBig2");				
			}
			else{
				Hide("Scroll/Banner/Top_BannerBig");
				Show("Scroll/Banner/Top_BannerBig2");	
			}
			
			Hide("PopUp_NameInput");
			Hide("PopUp_NameInputKakunin");
			Hide("PopUp_AttackKakunin");
			Hide("PopUp_RequestResult");
			Hide("PopUp_StaminaTarinai");
			Hide("PopUp_StaminaBuy");
			// A player with no saved name only sees the name popup; no login happens until a name
			// is saved.
			if(UserData.getUserName()==string.Empty){
				Hide("PopUp_NameInputKakunin");
				Hide("PopUp_NameInput/Text3");
				Show("PopUp_NameInput/Text1");
				Show("PopUp_NameInput");
			}
			else{
				// Cached boss data is cleared before the login so nothing stale is drawn before
				// fresh data arrives.
				selfBoss = null;
				RaidBossSetting.raidBossInformation = null;
				RaidBossSetting.requestBossInformation = null;
				RaidBoss.ServerLogin(delegate{
					RaidBoss.GetSelfBossData();
				},true);
				// Both self-boss panels stay hidden here; SetListImage is what turns one of them
				// back on.
				Hide("Scroll/SelfBoss/BossIs");
				Hide("Scroll/SelfBoss/BossIsNot");
			}
		}
		
		/// <summary>
		/// Called every frame: updates the battle members, runs the Sequencer and counts down the
		/// two timers shown on screen.
		/// </summary>
		public void Loop()
		{
			BattleMemberController.Loop();
			// Without a saved name nothing past this point runs, so the countdowns never start
			// logins while the name popup is open.
			if(UserData.getUserName()==string.Empty){
				return;
			}
			Sequencer.Update(Time.time);

			
			// Stamina is captured before the asynchronous login, so the callback decides from the
			// value at the time the countdown ran out.
			int stamina_copy =  RaidBossSetting.stamina;
			// The countdown only runs while stamina is below the maximum of 3 and time is left.
			if(RaidBossSetting.stamina != 3 && staminaRestoreTime_forAnimation>0){
				staminaRestoreTime_forAnimation -= Time.deltaTime;
				if(staminaRestoreTime_forAnimation<0){
					RaidBoss.ServerLogin(delegate{
						RaidBoss.GetSelfBossData();
						// The callback restarts the countdown only when the captured stamina was
						// not 2; with more than 120 seconds reported it uses that time plus half a
						// second, otherwise 0.9 seconds so another login follows soon.
						if(stamina_copy != 2){
							if(RaidBossSetting.staminaRestoreRestTime>120){
								staminaRestoreTime_forAnimation = RaidBossSetting.staminaRestoreRestTime+0.5f;
							}
							else{
								staminaRestoreTime_forAnimation = 0.9f;
							}
						}
					});
				}
				// Minutes and seconds are integer parts without zero padding: 125.7 seconds shows
				// "2:5".
				Find("Scroll/Stamina/Time").GetComponent<UILabel>().text = string.Empty + (int)staminaRestoreTime_forAnimation/60+":"+ (int)staminaRestoreTime_forAnimation%60;
			}

			if(selfBossRestTime_forAnimation>0){
				selfBossRestTime_forAnimation-= Time.deltaTime;
				// On reaching zero the timer is clamped to 0, and a login fetches the self boss
				// again to pick up its end.
				if(selfBossRestTime_forAnimation<0){
					selfBossRestTime_forAnimation = 0;
					RaidBoss.ServerLogin(delegate{
						RaidBoss.GetSelfBossData();
					},false);
				}
				// Whole hours, then the leftover minutes: 7384 seconds shows 2 hours and 3
				// minutes.
				Find("Scroll/SelfBoss/BossIs/RestTime").GetComponent<UILabel>().text = "あと"+ (int)selfBossRestTime_forAnimation/3600+"時間" + (int)selfBossRestTime_forAnimation%3600/60+"分";
			}
			
		}
		
		
		/// <summary>
		/// Sets the gentleman stone image.
		/// </summary>
		/// <param name="stoneCount">Stone count.</param>
		public static void SetGentlemanStoneImage(int stoneCount){
			// These static setters can run while another layout is loaded, so they do nothing if
			// "RaidBossTop" is not registered.
			if(!Control.layouts.ContainsKey("RaidBossTop")){
				return;
			}

			// The leading tag sets the label colour to black; the error version uses red.
			Control.layouts["RaidBossTop"].transform.Find("PopUp_StaminaBuy/NowStone").GetComponent<UILabel>().text = "[000000]現在："+stoneCount+"ダイヤ"; 
		}
		
		/// <summary>
		/// 宝石プラグインのエラー用
		/// </summary>
		public static void SetGentlemanStoneErrorImage(){
			if(!Control.layouts.ContainsKey("RaidBossTop")){
				return;
			}
			
			Control.layouts["RaidBossTop"].transform.Find("PopUp_StaminaBuy/NowStone").GetComponent<UILabel>().text = "[ff0000]インターネットに\n接続されていません";
		}


		/// <summary>
		/// Redraws the whole screen from RaidBossSetting, UserData, selfBoss and a fresh request
		/// list, and rebuilds allPrizeList and both countdowns along the way.
		/// </summary>
		public static void SetListImage(){
			// Both countdowns are cleared first; only the later branches that have live data set
			// them again.
			staminaRestoreTime_forAnimation = 0;
			selfBossRestTime_forAnimation = 0;
			
			//通知削除
			RaidBossSetting.noCheckNoticeSelfBoss = false;
			RaidBossSetting.noCheckNoticeRequest = false;
			BottomButtons.SetRaidBossNotice(Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);


			// The prize list is rebuilt from scratch on each redraw, so a boss no longer shown
			// drops out.
			allPrizeList = new Dictionary<int, int>();
			selfBossInAllPrizeListFlag = false;

			//ヘッダーの文字
			string headerStr ="出現期間：";
			// Campaign times are seconds counted from the Unix epoch plus nine hours, so the month
			// and day shown are nine hours ahead of UTC; the end hour in the label is fixed text.
			DateTime campStart = new DateTime(1970, 1,1,9,0,0,DateTimeKind.Utc);
			DateTime campEnd = new DateTime(1970, 1,1,9,0,0,DateTimeKind.Utc);
			campStart = campStart.AddSeconds(RaidBossSetting.campaignStartTime);
			campEnd = campEnd.AddSeconds(RaidBossSetting.campaignEndTime);
			headerStr += campStart.Month+"月";
			headerStr += campStart.Day+"日～";
			headerStr += campEnd.Month+"月";
			headerStr += campEnd.Day+"日6:00まで";
			Control.layouts["RaidBossTop"].transform.Find("Scroll/Header/Time").GetComponent<UILabel>().text = headerStr;

			//ボタンのスター
			for(int i=1; i<=3; i++){
				// Star i is shown when i is at most the stamina, so stamina 2 lights stars 1 and 2
				// on both the main screen and the attack popup.
				Control.layouts["RaidBossTop"].transform.Find("Scroll/Stamina/Top_StaminaStar"+i).gameObject.SetActive(i<=RaidBossSetting.stamina);
				Control.layouts["RaidBossTop"].transform.Find("PopUp_AttackKakunin/StaminaStar"+i).gameObject.SetActive(i<=RaidBossSetting.stamina);
			}
			// Integer division and remainder: a restore time of 125 seconds shows "2:5".
			Control.layouts["RaidBossTop"].transform.Find("Scroll/Stamina/Time").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.staminaRestoreRestTime/60+":"+ RaidBossSetting.staminaRestoreRestTime%60;
			// The extra half second is the value Loop counts down from.
			staminaRestoreTime_forAnimation = RaidBossSetting.staminaRestoreRestTime+0.5f;

			Control.layouts["RaidBossTop"].transform.Find("Scroll/Button/GachaPoint").GetComponent<UILabel>().text = string.Empty + UserData.GetRaidBossStatusInt("gachaPoint");
			// The gacha notice appears once points reach 100, and its number is how many whole
			// hundreds there are: 250 points shows 2.
			Control.layouts["RaidBossTop"].transform.Find("Scroll/Button/GachaNotice").gameObject.SetActive((UserData.GetRaidBossStatusInt("gachaPoint")>=100));
			Control.layouts["RaidBossTop"].transform.Find("Scroll/Button/GachaNoticeText").gameObject.SetActive((UserData.GetRaidBossStatusInt("gachaPoint")>=100));
			Control.layouts["RaidBossTop"].transform.Find("Scroll/Button/GachaNoticeText").GetComponent<UILabel>().text = string.Empty + UserData.GetRaidBossStatusInt("gachaPoint") / 100;

			//self-boss
			if(selfBoss == null){
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIsNot").gameObject.SetActive(true);
			}
			else if(selfBoss.bossHp>0){
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs").gameObject.SetActive(true);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIsNot").gameObject.SetActive(false);

				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest").gameObject.SetActive(true);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonBattle").gameObject.SetActive(true);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonGetPrize").gameObject.SetActive(false);
				
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/OwnerName").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(selfBoss.ownerName);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/BossHp").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(selfBoss.bossHp,1);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/BossLevel").GetComponent<UILabel>().text = "LV"+selfBoss.bossLevel+"出現中";
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/RestTime").GetComponent<UILabel>().text = "あと"+ selfBoss.restTime/3600+"時間" + selfBoss.restTime%3600/60+"分";
				// The HP meter is drawn by scaling its x axis by bossHpPercent.
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataMeter").transform.localScale = new Vector3(selfBoss.bossHpPercent,1,1);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/BossIcon").GetComponent<UISprite>().spriteName = "BossIcon"+RaidBossSetting.GetBossTypeByCampaignId(selfBoss.campaignId);

				// With no helper object the plain request button shows; otherwise its "_h" variant
				// replaces it.
				if(selfBoss.helper == null){
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest_h").gameObject.SetActive(false);
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest").gameObject.SetActive(true);
				}
				else{
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest_h").gameObject.SetActive(true);
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest").gameObject.SetActive(false);
				}
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonBattle_h").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonBattle").gameObject.SetActive(true);
				
				// Marks this boss as seen so its notice is not raised again.
				UserData.SetRaidBossStatusBool("noticeCheckedSelfBoss_"+selfBoss.id , true);
				
				selfBossRestTime_forAnimation = selfBoss.restTime;
				// The speech bubble depends on level: above 100 it is hidden, 51–100 points to the
				// level-100 reward, 50 and below to the level-50 reward.
				if(selfBoss.bossLevel>100){
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataFukidashi").gameObject.SetActive(false);
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/FukidashiText").gameObject.SetActive(false);
				}
				else if(selfBoss.bossLevel>50){
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/FukidashiText").GetComponent<UILabel>().text = "LV100ボス撃破で\n豪華報酬！";
				}
				else{
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/FukidashiText").GetComponent<UILabel>().text = "LV50ボス撃破で\n豪華報酬！";
				}
			}
			else{//boss dead
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs").gameObject.SetActive(true);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIsNot").gameObject.SetActive(false);

				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/BossIcon").GetComponent<UISprite>().spriteName = "BossIcon"+RaidBossSetting.GetBossTypeByCampaignId(selfBoss.campaignId);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonBattle").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonRequest_h").gameObject.SetActive(false);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonBattle_h").gameObject.SetActive(false);

				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataButtonGetPrize").gameObject.SetActive(true);//报酬を受け取る
			
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/OwnerName").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(selfBoss.ownerName);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/BossHp").GetComponent<UILabel>().text = "[000000]終了";
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/BossLevel").GetComponent<UILabel>().text = "LV"+selfBoss.bossLevel+"撃破";
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/RestTime").GetComponent<UILabel>().text = "終了";
				Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataMeter").transform.localScale = new Vector3(selfBoss.bossHpPercent,1,1);
				// The defeated self boss's prize joins the collect-all list, and the flag tells
				// AllPrizeGet it is included.
				allPrizeList[selfBoss.prizeId] = selfBoss.prizeGachaPoint;
				selfBossInAllPrizeListFlag = true;
			
				if(selfBoss.bossLevel>100){
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/Top_BossDataFukidashi").gameObject.SetActive(false);
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/FukidashiText").gameObject.SetActive(false);
				}
				else if(selfBoss.bossLevel>50){
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/FukidashiText").GetComponent<UILabel>().text = "LV100ボス撃破で\n豪華報酬！";
				}
				else{
					Control.layouts["RaidBossTop"].transform.Find("Scroll/SelfBoss/BossIs/FukidashiText").GetComponent<UILabel>().text = "LV50ボス撃破で\n豪華報酬！";
				}
			}

			//request
			float requestBaseY = 0;
			GameObject requestListBase = Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/RequestListBase").gameObject;
			// The template row stays hidden; visible rows are copies of it.
			requestListBase.SetActive(false);
			requestBoss = RaidBoss.GetRequestBossList();
			
			// Every existing row is hidden before the rebuild, so rows left over from a longer
			// earlier list stay invisible.
			Control.SetChildrenActive(Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/List").gameObject,false);
			for(int i=0; i<requestBoss.Length; i++){
				// Every defeated request boss adds its prize, including ones past the tenth
				// displayed row; a prizeId of 0 or less gets half the points with integer
				// division, so 7 becomes 3.
				if(requestBoss[i].bossHp == 0){
					if(requestBoss[i].prizeId>0){
						allPrizeList[requestBoss[i].prizeId] = requestBoss[i].prizeGachaPoint;
					}
					else{
						allPrizeList[requestBoss[i].prizeId] = requestBoss[i].prizeGachaPoint/2;
					}
				}
			}
			// realIndex counts rows actually shown, so skipped bosses leave no gap.
			int realIndex = -1; 
			for(int i=0; i<requestBoss.Length; i++){
				UserData.SetRaidBossStatusBool("noticeCheckedRequest_"+requestBoss[i].id , true);
				// An "Air" request that is still alive but past its finish time is deleted from
				// saved data and gets no row.
				if(requestBoss[i].type == RaidBoss.FriendType.Air && requestBoss[i].bossHp != 0 &&requestBoss[i].finishTime < Utils.GetUnixTime_JP()){
					//広場の場合リストから消す
					UserData.DeleteAirRequest(requestBoss[i].id);
					continue;
				}
				realIndex ++;
				GameObject go;
				// Rows are named list_0, list_1 and so on and reused when they already exist, so
				// repeated redraws do not keep adding copies.
				if(Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/List/list_"+realIndex) == null){
					go = GameObject.Instantiate(requestListBase) as GameObject;
					go.transform.parent = Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/List");
					go.name = "list_"+realIndex;
					go.transform.localScale = new Vector3(1f,1,1);
				}
				else{
					go = Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/List/list_"+realIndex).gameObject;
				}
				// Rows are 176 units apart from a base of -590: row 2 sits at -942.
				float posY = -590 - realIndex*176;
				requestBaseY = posY;
				go.transform.localPosition = new Vector3(0,posY,0);
				
				// The shown attack count is the owner's attacks plus every helper's.
				int attackCount = requestBoss[i].ownerAttackCount;
				foreach(RaidBoss.HelperBase help in requestBoss[i].helper){
					attackCount += help.attackCount;
				}
				
				go.transform.Find("BossIcon").GetComponent<UISprite>().spriteName = "BossIcon"+RaidBossSetting.GetBossTypeByCampaignId(requestBoss[i].campaignId);
				go.transform.Find("OwnerName").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(requestBoss[i].ownerName);
				go.transform.Find("AttackCount").GetComponent<UILabel>().text = string.Empty +attackCount;
				go.transform.Find("Top_HelpListMeter").transform.localScale = new Vector3(requestBoss[i].bossHpPercent,1,1);
				
				
				go.transform.Find("BossHp").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(requestBoss[i].bossHp,1);
				
				// The click handler captures this per-row copy; a lambda capturing requestBoss[i]
				// would read the shared loop variable i at click time.
				RaidBoss.RaidBossInformationBase requestBoss_copy =	requestBoss[i];
				ClickEvent.SetOnClickEvent(go.transform.Find("Top_HelpListButtonHistory"),
				                           ()=>{
					RaidBossHistoryScript.bossData = requestBoss_copy;
					SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossHistory");
				});

				if(requestBoss[i].bossHp == 0){
					go.transform.Find("RestTime").GetComponent<UILabel>().text = "終了";
					go.transform.Find("Top_HelpListButtonGetPrize").gameObject.SetActive(true);
					go.transform.Find("Top_HelpListButtonAttack").gameObject.SetActive(false);
					go.transform.Find("Top_HelpListFukidashi").gameObject.SetActive(false);
					go.transform.Find("BossLevel").GetComponent<UILabel>().text = "LV"+requestBoss[i].bossLevel+"撃破";
					// Prize values are copied into locals for the same capture reason before the
					// button is bound.
					int prizeId_copy = requestBoss[i].prizeId;
					int prizeGachaPoint_copy =requestBoss[i].prizeGachaPoint;
					int bossLevel_copy = requestBoss[i].bossLevel;
					ClickEvent.SetOnClickEvent(go.transform.Find("Top_HelpListButtonGetPrize"),
					                           ()=>{
						RaidBoss.PrizeGet(prizeId_copy , prizeGachaPoint_copy , bossLevel_copy , selfBossFlag:false);
					});
				}
				else{
					go.transform.Find("RestTime").GetComponent<UILabel>().text = "あと"+ requestBoss[i].restTime/3600+"時間" + requestBoss[i].restTime%3600/60+"分";
					go.transform.Find("Top_HelpListButtonGetPrize").gameObject.SetActive(false);
					go.transform.Find("Top_HelpListButtonAttack").gameObject.SetActive(true);
					// The bubble shows only while the player has not yet attacked this boss.
					go.transform.Find("Top_HelpListFukidashi").gameObject.SetActive(requestBoss[i].selfAttackCount == 0);
					go.transform.Find("BossLevel").GetComponent<UILabel>().text = "LV"+requestBoss[i].bossLevel+"出現中";
					RaidBoss.RaidBossInformationBase bossData_copy =	requestBoss[i];
					ClickEvent.SetOnClickEvent(go.transform.Find("Top_HelpListButtonAttack"),
					                           ()=>{
						attackingBossIsSelf = false;
						// The attack count is stored here because the confirm button's analytics
						// label is built from it.
						attackingBossSelfAttackCount = bossData_copy.selfAttackCount;
						RaidBossPrizeGetScript.selfBossFlag = false;
						OpenAttackPopup(bossData_copy);
					});
				}
				go.SetActive(true);
				int max = 10;
				
				
				// At most 10 rows are shown; the loop stops after the row with index 9.
				if(realIndex>=max-1){
					break;
				}
			}
			// With no rows shown the whole request section is hidden.
			if(realIndex == -1){//申請中ボスがいない時はrequestlist非表示
				Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList").gameObject.SetActive(false);
			}
			else{
				Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList").gameObject.SetActive(true);
			}
			// A row's y is never 0 because rows start at -590, so a non-zero value means at least
			// one row was placed and the spacer goes one row below it.
			if(requestBaseY != 0){
				Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/dummy").gameObject.SetActive(true);
				Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/dummy").localPosition = new Vector3(0,requestBaseY-176,0);
			}
			else{
				Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/dummy").gameObject.SetActive(false);
			}
			
			
			// The collect-all button appears only when some defeated boss added a prize.
			Control.layouts["RaidBossTop"].transform.Find("Scroll/RequestList/Top_HelpListButtonPrizeAllGet").gameObject.SetActive(allPrizeList.Count!=0);
		}
			
		/// <summary>
		/// Stores the boss in the attackingBoss* fields and opens either the stamina-shortage popup
		/// or the attack confirm popup.
		/// </summary>
		public static void OpenAttackPopup(RaidBoss.RaidBossInformationBase raidbossData){
			attackingBossId = raidbossData.id;
			attackingBossHp = raidbossData.bossHp;
			attackingBossMaxHp = raidbossData.bossMaxHp;
			attackingBossLevel = raidbossData.bossLevel;

			// With stamina 0, another owner's boss that the player has attacked before, or the
			// player's own boss, opens the shortage popup; a first attack on another owner's boss
			// still reaches the confirm popup.
			if(RaidBossSetting.stamina==0 && raidbossData.ownerUUID != string.Empty+RaidBossSetting.playerId && raidbossData.selfAttackCount != 0){// when helper boss and tarinai
				Control.layouts["RaidBossTop"].transform.Find("PopUp_StaminaTarinai").gameObject.SetActive(true);
				return;
			}
			else if(RaidBossSetting.stamina==0 && raidbossData.ownerUUID == string.Empty+Globals.UUID){// when selfboss
				Control.layouts["RaidBossTop"].transform.Find("PopUp_StaminaTarinai").gameObject.SetActive(true);
				return;
			}
			else{
				// A first attack on another owner's boss is described as free of stamina; every
				// other attack as costing one.
				if(raidbossData.ownerUUID != string.Empty+Globals.UUID && raidbossData.selfAttackCount == 0){//other people's boss and no attack before
					Control.layouts["RaidBossTop"].transform.Find("PopUp_AttackKakunin/Text2").GetComponent<UILabel>().text = "※初回攻撃は行動力の消費はありません";
				}
				else{
					Control.layouts["RaidBossTop"].transform.Find("PopUp_AttackKakunin/Text2").GetComponent<UILabel>().text = "※戦うと行動力が1つ減ります";
				}
				Control.layouts["RaidBossTop"].transform.Find("PopUp_AttackKakunin").gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Only opens the popup; the stone count on it is set by the stone image setters above.
		/// </summary>
		public static void OpenStaminaBuyPopup(){
			Control.layouts["RaidBossTop"].transform.Find("PopUp_StaminaBuy").gameObject.SetActive(true);
		}
	}
}
