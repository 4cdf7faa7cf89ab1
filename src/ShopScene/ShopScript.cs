/*
 * Runs the shop screen, where diamonds buy five special characters and the clock, double-tap, gold
 * and ad-removal items. Initialize binds every button once, OnChangeScenery rebuilds the page each
 * time it is shown, and SetListImages redraws prices, levels and effects from UserData and
 * GirlSetting. Each buy button only fills the shared buyingItemType, buyingItemNumber and
 * buyingItemPrice fields and opens the confirmation popup. One of those handlers must therefore
 * run before BuyItem, which the popup's Get button calls. BuyItem checks the balance, spends
 * stones through GentlemanStone and, on success, applies the item and redraws the page.
 */
using UnityEngine;
using System.Collections.Generic;
using com.dornetro.unityLibraries;
using static com.dornetro.unityLibraries.LS;

namespace ShopScene {
	public class ShopScript : SceneryBase,ISceneryBase
    {

        public ShopScript(string layoutName) : base(layoutName) { }
        
        /// <summary>
        /// Chooses which branch of BuyItem applies; it is set by the click handler that opened the
        /// confirmation popup.
        /// </summary>
        private enum BuyType { EXChara,Clock,DoubleTap,Gold, OffAd }
        private BuyType buyingItemType;
        /// <summary>
        /// Holds the character number 21 to 25 for EXChara, or the hour multiplier 1 or 5 for Gold;
        /// the other item types leave it as it was and never read it.
        /// </summary>
        private int buyingItemNumber;
        /// <summary>
        /// Diamond price fixed when the popup opened; BuyItem checks and spends this exact amount
        /// rather than working it out again.
        /// </summary>
        private int buyingItemPrice;

		public void Initialize() {
			BattleMemberController.Initialize();
			BottomButtons.Initialize(Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);


            // List rows 1 to 5 become character numbers 21 to 25 inside OnClickEXCharaBuyButton.
            ClickEvent.SetOnClickEvent(Find("Scroll/ExChara1/BuyButton"), () => { OnClickEXCharaBuyButton(1); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Scroll/ExChara2/BuyButton"), () => { OnClickEXCharaBuyButton(2); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Scroll/ExChara3/BuyButton"), () => { OnClickEXCharaBuyButton(3); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Scroll/ExChara4/BuyButton"), () => { OnClickEXCharaBuyButton(4); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Scroll/ExChara5/BuyButton"), () => { OnClickEXCharaBuyButton(5); }, UIButtonMessage.Trigger.OnClick);

            ClickEvent.SetOnClickEvent(Find("Scroll/SpecialItem1Clock/BuyButton"), () => { OnClickClockBuyButton(); },UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Scroll/SpecialItem2DoubleTap/BuyButton"), () => { OnClickDoubleTapBuyButton(); }, UIButtonMessage.Trigger.OnClick);
            // The argument is both the price multiplier (100 diamonds each) and the number of
            // hours of income granted, so the 5 item costs 500.
            ClickEvent.SetOnClickEvent(Find("Scroll/SpecialItem3Gold1/BuyButton"), () => { OnClickGoldBuyButton(1); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Scroll/SpecialItem4Gold5/BuyButton"), () => { OnClickGoldBuyButton(5); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Scroll/SpecialItem5OffAd/BuyButton"), () => { OnClickOffAdBuyButton(); }, UIButtonMessage.Trigger.OnClick);



            // Buttons of the confirmation popup: the close button only hides it, Get spends stones
            // through BuyItem, and the last two open the stone store scenery or the offer wall.
            ClickEvent.SetOnClickEvent(Find("PopUp_Kakunin/PopUp_Peke"), ()=>{Hide("PopUp_Kakunin");}, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("PopUp_Kakunin/PopUp_Get"), ()=> { BuyItem(); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("PopUp_Kakunin/PopUp_BuyStone"), ()=> { Control.changeScenery("StoneBuy"); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("PopUp_Kakunin/PopUp_FreeStone"), ()=> { AppSetting.launchOfferWall_metaps(); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Scroll/HeaderItems/BuyStone"), ()=> { Control.changeScenery("StoneBuy"); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Scroll/HeaderItems/FreeStone"), ()=> { AppSetting.launchOfferWall_metaps(); }, UIButtonMessage.Trigger.OnClick);

            // The shortage popup, which BuyItem shows instead of spending when the balance is too
            // low.
            ClickEvent.SetOnClickEvent(Find("PopUp_Tarinai/PopUp_Peke"), ()=>{Hide("PopUp_Tarinai");}, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("PopUp_Tarinai/PopUp_BuyStone"), ()=> { Control.changeScenery("StoneBuy"); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("PopUp_Tarinai/PopUp_FreeStone"), ()=> { AppSetting.launchOfferWall_metaps(); }, UIButtonMessage.Trigger.OnClick);

            // The error popup, which every UseStone failure callback shows.
            ClickEvent.SetOnClickEvent(Find("PopUp_Error/PopUp_Peke"), ()=>{Hide("PopUp_Error");}, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Scroll/Banner/Texture"), ()=>{Application.OpenURL("http://moe.example/");}, UIButtonMessage.Trigger.OnClick);
			// Leaves this scene for the raid boss scene behind a blackout and asks that scene to
			// open its RaidBossShop scenery.
			ClickEvent.SetOnClickEvent(Find("Scroll/Shop_TabRaidBossShop_g"), ()=>{ SceneControl.ChangeSceneWithBlackOut("RaidBossScene","RaidBossShop");}, UIButtonMessage.Trigger.OnClick);
        }

        /// <summary>
        /// Runs each time the shop becomes the current scenery, so all page state is rebuilt here
        /// rather than in Initialize.
        /// </summary>
        public void OnChangeScenery() {
            // The icon ad is requested only while ad removal has not been bought.
            if (!UserData.GetOffAdFlag()) {
                var ad = AdManager.GetInstance();
                ad.ShowSelect("IMobileIconAd_top");
            }
            Control.subLayouts["BottomButtons"].SetActive(true);
            Control.subLayouts["HeaderCounter"].SetActive(true);
            // Hiding all three popups stops one left open on a previous visit from showing again.
            Hide("PopUp_Kakunin");
            Hide("PopUp_Tarinai");
            Hide("PopUp_Error");
            if (EnemyController.IsBoss) { Sound.BossBGM(); } else { Sound.TestBGM(); }
            Counter.SetTotalPointImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject, true);
            Counter.SetPPSImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);
            EnemyController.enemyDeathEnable = false;
            SetListImages();
            // Retries any pending stone consumption first, and refreshes the diamond display only
            // when that call reports back through the callback.
            GentlemanStone.RetryConsumeAndPointUp(() => { GentlemanStone.SetGentlemanStoneImages(); });
        }

		/// <summary>
		/// Redraws the header total with false as its second argument, where entry uses true, and
		/// then advances BattleMemberController.
		/// </summary>
		public void Loop ()
		{
			Counter.SetTotalPointImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject, false);
			BattleMemberController.Loop ();
		}

        /// <summary>
        /// Redraws every row from saved data; it runs on entry and after each successful purchase,
        /// so prices and levels always follow the new state.
        /// </summary>
        private void SetListImages() {
            for (int i = 1; i <= 5; i++) {
                // Row i reads character i + 20; for example, row 3 shows character 23.
                var exGirlData = GirlSetting.GetRealGirlData(i + 20);
                Find("Scroll/ExChara" + i + "/exChara_notbuy").SetActive(exGirlData.level == 0);
                if (exGirlData.level == 0) { Find("Scroll/ExChara" + i + "/CharacterImage").GetComponent<UISprite>().spriteName = exGirlData.fileName + "_a"; }
                else if (exGirlData.limitOverLevel == 2) { Find("Scroll/ExChara" + i + "/CharacterImage").GetComponent<UISprite>().spriteName = exGirlData.fileName + "_a"; } 
                else { Find("Scroll/ExChara" + i + "/CharacterImage").GetComponent<UISprite>().spriteName = exGirlData.fileName + "_a"; }
                // The aura shows the tier a purchase would reach: an unowned character shows its
                // current limitOverLevel, an owned one below 2 shows limitOverLevel + 1, and one
                // at 2 stays at 2.
                if (exGirlData.level == 0) { Find("Scroll/ExChara" + i + "/Aura").GetComponent<UISprite>().spriteName = exGirlData.uniqueName + "_aura_" + exGirlData.limitOverLevel; }
                else if (exGirlData.limitOverLevel == 2) { Find("Scroll/ExChara" + i + "/Aura").GetComponent<UISprite>().spriteName = exGirlData.uniqueName + "_aura_" + exGirlData.limitOverLevel; } 
                else { Find("Scroll/ExChara" + i + "/Aura").GetComponent<UISprite>().spriteName = exGirlData.uniqueName +  "_aura_" + (exGirlData.limitOverLevel + 1); }
                Find("Scroll/ExChara" + i + "/CharacterName").GetComponent<UISprite>().spriteName = "exCharaName_" + exGirlData.uniqueName + "_" + (exGirlData.limitOverLevel + 1);
                // The price follows the same rule: an unowned character uses its own exStonePrice,
                // limitOverLevel 2 hides the button, and otherwise the row shows the price of tier
                // limitOverLevel + 1 from GirlSetting.
                if (exGirlData.level == 0) { Find("Scroll/ExChara" + i + "/BuyButton/Label").GetComponent<UILabel>().text = "" + exGirlData.exStonePrice; }
                else if (exGirlData.limitOverLevel == 2) { Hide("Scroll/ExChara" + i + "/BuyButton"); }
                else { Find("Scroll/ExChara" + i + "/BuyButton/Label").GetComponent<UILabel>().text = "" + GirlSetting.GetGirlSettingBase(exGirlData.id, (exGirlData.limitOverLevel + 1)).exStonePrice; }
                // Row 5 gets a different fixed description from rows 1 to 4.
                if (i != 5) { Find("Scroll/ExChara" + i + "/Text").GetComponent<UILabel>().text = "通常キャラ全員分の攻撃力"; }
                else { Find("Scroll/ExChara" + i + "/Text").GetComponent<UILabel>().text = "通常キャラ全員分の攻撃力×2倍"; }
                // The attack label shows the current magnification and, below tier 2, an arrow to
                // the next tier's magnification read from GirlSetting.
                if (exGirlData.level == 0) { Find("Scroll/ExChara" + i + "/Attack").GetComponent<UILabel>().text = "現在：未購入"; }
                else if (exGirlData.limitOverLevel == 0) { Find("Scroll/ExChara" + i + "/Attack").GetComponent<UILabel>().text = "現在：" + exGirlData.exAttackMagnification + " → " + GirlSetting.GetGirlSettingBase(exGirlData.id, (exGirlData.limitOverLevel + 1)).exAttackMagnification + "倍"; }
                else if (exGirlData.limitOverLevel == 1) { Find("Scroll/ExChara" + i + "/Attack").GetComponent<UILabel>().text = "現在：" + exGirlData.exAttackMagnification + " → " + GirlSetting.GetGirlSettingBase(exGirlData.id, (exGirlData.limitOverLevel + 1)).exAttackMagnification + "倍"; }
                else if (exGirlData.limitOverLevel == 2) { Find("Scroll/ExChara" + i + "/Attack").GetComponent<UILabel>().text = "現在：" + exGirlData.exAttackMagnification + "倍"; }
            }
            // Auto attack time is shown in levels of 1800 and in hours of 3600. For example, 5400
            // gives level 3, 1.5 hours and a price of 500, while anything up to 3600 costs 400.
            Find("Scroll/SpecialItem1Clock/LV").GetComponent<UILabel>().text = "" + (UserData.GetAutoAttackTime()/1800f);
            Find("Scroll/SpecialItem1Clock/Effect").GetComponent<UILabel>().text = "現在：" + UserData.GetAutoAttackTime() / (float)3600 + "時間";
            if (UserData.GetAutoAttackTime() > 3600)
            {
                Find("Scroll/SpecialItem1Clock/BuyButton/Label").GetComponent<UILabel>().text = "500";
            }
            else
            {
                Find("Scroll/SpecialItem1Clock/BuyButton/Label").GetComponent<UILabel>().text = "400";
            }
            // At 28800 or more the level reads MAX and the button is hidden, which caps the item
            // at 16 levels of 1800.
            if ((UserData.GetAutoAttackTime())>=(28800))
            {
                Find("Scroll/SpecialItem1Clock/LV").GetComponent<UILabel>().text = "MAX";
                Hide("Scroll/SpecialItem1Clock/BuyButton");
            }

            var doubleTapLevel = UserData.GetDoubleTapLevel();
            // Prices step from 200 at level 1 to 300 at level 2 and 500 at any other level; at
            // level 4 the button is hidden, so no price is offered there.
            if (UserData.GetDoubleTapLevel() == 1) { Find("Scroll/SpecialItem2DoubleTap/BuyButton/Label").GetComponent<UILabel>().text = "200"; }
            else if (UserData.GetDoubleTapLevel() == 2) { Find("Scroll/SpecialItem2DoubleTap/BuyButton/Label").GetComponent<UILabel>().text = "300"; }
            else { Find("Scroll/SpecialItem2DoubleTap/BuyButton/Label").GetComponent<UILabel>().text = "500"; }
            if (doubleTapLevel == 4) {
                Find("Scroll/SpecialItem2DoubleTap/LV").GetComponent<UILabel>().text = "MAX";
                Hide("Scroll/SpecialItem2DoubleTap/BuyButton");
            }
            else { Find("Scroll/SpecialItem2DoubleTap/LV").GetComponent<UILabel>().text =  "" + doubleTapLevel; }
            Find("Scroll/SpecialItem2DoubleTap/Effect").GetComponent<UILabel>().text = "現在：" + UserData.GetDoubleTapEffect() + "倍";
            // The gold items show one hour (3600) and five hours (18000) of total PPS, the same
            // amounts BuyItem adds for numbers 1 and 5.
            Find("Scroll/SpecialItem3Gold1/Effect").GetComponent<UILabel>().text = "[000000]+" + Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS() * 3600, 1) + "[000000]G";
            Find("Scroll/SpecialItem4Gold5/Effect").GetComponent<UILabel>().text = "[000000]+" + Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS() * 18000, 1) + "[000000]G";

            // Once ad removal is owned, its button is hidden and its effect label is replaced.
            if (UserData.GetOffAdFlag()) { Hide("Scroll/SpecialItem5OffAd/BuyButton"); Find("Scroll/SpecialItem5OffAd/Effect").GetComponent<UILabel>().text = "購入済みです"; }
        }
		
		/// <summary>
		/// Static, so it can be called without a ShopScript instance. It writes the count into both
		/// the page header and the confirmation popup, finding them through the Shop entry of
		/// Control.layouts, which must already be set.
		/// </summary>
		public static void SetGentlemanStoneImage(int stoneCount) {
			Control.layouts["Shop"].transform.Find("Scroll/HeaderItems/NowStone").GetComponent<UILabel>().text = "[4c2401]現在：" + stoneCount + "ダイヤ";
			Control.layouts["Shop"].transform.Find("PopUp_Kakunin/NowStone").GetComponent<UILabel>().text = "[000000]現在：" + stoneCount + "ダイヤ";
		
		}

		/// <summary>
		/// Replaces both diamond labels with a red no-connection message.
		/// </summary>
		public static void SetGentlemanStoneErrorImage() {
			Control.layouts["Shop"].transform.Find("Scroll/HeaderItems/NowStone").GetComponent<UILabel>().text = "[ff0000]インターネットに\n接続されていません";
			Control.layouts["Shop"].transform.Find("PopUp_Kakunin/NowStone").GetComponent<UILabel>().text = "[ff0000]インターネットに\n接続されていません";
		}
			

        /// <summary>
        /// Stores character 20 + listNumber in the shared purchase fields and fills the
        /// confirmation popup. For example, list 2 with an owned character at limitOverLevel 1 is
        /// priced from tier 2 and uses name sprite suffix 3; an unowned character uses suffix 1.
        /// </summary>
        private void OnClickEXCharaBuyButton(int listNumber) {
            int charaNumber = 20 + listNumber;
            buyingItemType = BuyType.EXChara;
            buyingItemNumber = charaNumber;
            var exGirlData = GirlSetting.GetRealGirlData(charaNumber);
            if (exGirlData.level == 0) { 
                buyingItemPrice = exGirlData.exStonePrice;
                Find("PopUp_Kakunin/aura").GetComponent<UISprite>().spriteName = exGirlData.uniqueName + "_aura_" + exGirlData.limitOverLevel; 
            }
            else { 
                buyingItemPrice = GirlSetting.GetGirlSettingBase(exGirlData.id, (exGirlData.limitOverLevel + 1)).exStonePrice;
                Find("PopUp_Kakunin/aura").GetComponent<UISprite>().spriteName = exGirlData.uniqueName +  "_aura_" + (exGirlData.limitOverLevel + 1); 
            }
            Find("PopUp_Kakunin/ItemImage").GetComponent<UISprite>().spriteName = "PopUp_CharaIcon_" + exGirlData.uniqueName + "_" + 3;
            // The aura is shown only for characters; the other handlers hide it, because all of
            // them share this popup.
            Show("PopUp_Kakunin/aura");
            if (exGirlData.level == 0) { Find("PopUp_Kakunin/ItemName").GetComponent<UISprite>().spriteName = "PopUp_CharaName_" + exGirlData.uniqueName + "_1"; }
            else { Find("PopUp_Kakunin/ItemName").GetComponent<UISprite>().spriteName = "PopUp_CharaName_" + exGirlData.uniqueName + "_" + (exGirlData.limitOverLevel + 2); }
            Find("PopUp_Kakunin/Price").GetComponent<UILabel>().text = "" + buyingItemPrice + "ダイヤで購入";
            Show("PopUp_Kakunin");
        }

        private void OnClickClockBuyButton() {
            buyingItemType = BuyType.Clock;
            buyingItemPrice = 400;
            // Uses the same 400/500 threshold as the list label, so the popup and the row agree.
            if ((UserData.GetAutoAttackTime() > 3600)) { buyingItemPrice = 500; }
            Find("PopUp_Kakunin/ItemImage").GetComponent<UISprite>().spriteName = "PopUp_SpecialClockIcon";
            Find("PopUp_Kakunin/ItemName").GetComponent<UISprite>().spriteName = "PopUp_SpecialClockName";
            Hide("PopUp_Kakunin/aura");
            Find("PopUp_Kakunin/Price").GetComponent<UILabel>().text = "" + buyingItemPrice + "ダイヤで購入";
            Show("PopUp_Kakunin");
        }

        private void OnClickDoubleTapBuyButton() {
            buyingItemType = BuyType.DoubleTap;
            // Matches the tier prices shown in the list.
            if (UserData.GetDoubleTapLevel() == 1) { buyingItemPrice = 200; }
            else if (UserData.GetDoubleTapLevel() == 2) { buyingItemPrice = 300; }
            else { buyingItemPrice = 500; }
            Hide("PopUp_Kakunin/aura");
            Find("PopUp_Kakunin/ItemImage").GetComponent<UISprite>().spriteName = "PopUp_SpecialDoubleTapIcon";
            Find("PopUp_Kakunin/ItemName").GetComponent<UISprite>().spriteName = "PopUp_SpecialDoubleTapName";
            Find("PopUp_Kakunin/Price").GetComponent<UILabel>().text = buyingItemPrice + "ダイヤで購入";
            Show("PopUp_Kakunin");
        }

        private void OnClickGoldBuyButton(int number) {
            buyingItemType = BuyType.Gold;
            buyingItemNumber = number;
            buyingItemPrice = 100 * number;
            Find("PopUp_Kakunin/ItemImage").GetComponent<UISprite>().spriteName = "PopUp_SpecialGold" + number + "Icon";
            Find("PopUp_Kakunin/ItemName").GetComponent<UISprite>().spriteName = "PopUp_SpecialGold" + number + "Name";
            Hide("PopUp_Kakunin/aura");
            Find("PopUp_Kakunin/Price").GetComponent<UILabel>().text = buyingItemPrice + "ダイヤで購入";
            Show("PopUp_Kakunin");
        }

        private void OnClickOffAdBuyButton() {
            buyingItemType = BuyType.OffAd;
            buyingItemPrice = 200;
            Find("PopUp_Kakunin/ItemImage").GetComponent<UISprite>().spriteName = "PopUp_SpecialOffAdIcon";
            Find("PopUp_Kakunin/ItemName").GetComponent<UISprite>().spriteName = "PopUp_SpecialOffAdName";
            Hide("PopUp_Kakunin/aura");
            // This label is fixed text, matching the buyingItemPrice of 200.
            Find("PopUp_Kakunin/Price").GetComponent<UILabel>().text = "200ダイヤで購入";
            Show("PopUp_Kakunin");
        }

        /// <summary>
        /// Acts on whatever the last click handler stored. The balance check comes first and, when
        /// it fails, swaps the confirmation popup for the shortage popup without spending anything.
        /// </summary>
        private void BuyItem() {
            if (!GentlemanStone.IsBuyable(buyingItemPrice)){
                Hide("PopUp_Kakunin");
                Show("PopUp_Tarinai"); 
                return;
            }
            switch (buyingItemType) {
                case BuyType.EXChara:
                    // UseStone takes the price, an item name such as BuyExChara23, a success
                    // callback and a failure callback; each failure callback hides the
                    // confirmation and shows the error popup.
                    GentlemanStone.UseStone(buyingItemPrice, "BuyExChara" + buyingItemNumber, () => {
                        var exGirlData = GirlSetting.GetRealGirlData(buyingItemNumber);
                        // Level 0 means the character is not owned, so the first purchase grants
                        // it and each later one raises its limit over level.
                        if (exGirlData.level == 0) { UserData.BuyNewGirl(buyingItemNumber);  Sound.BuyExCharacter(); } 
                        else { UserData.SetGirlLimitOver(buyingItemNumber); Sound.ExCharacterLimitOver(); }
                        // Battle data is reloaded before the list is redrawn, so the change takes
                        // effect in battle too.
                        BattleMemberController.ReloadAllGirlData();
                        SetListImages();
                        Hide("PopUp_Kakunin");
                         GentlemanStone.SetGentlemanStoneImages();
                        // The analytics label maps character numbers 21 to 25 to names, and only
                        // those five have entries; the new limit over level plus one is appended.
                        var analyticsGirlName = new Dictionary<int, string>() { { 21, "sakura" }, { 22, "kyouka" }, { 23, "minami" }, { 24, "sanae" }, { 25, "charlotte" } };
                        dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "exgirl", analyticsGirlName[buyingItemNumber] + "_" + (UserData.GetGirlLimitOverLevel(buyingItemNumber) + 1));
                    }, () => {
                        Hide("PopUp_Kakunin");
                        Show("PopUp_Error");
                    });
                    break;

                case BuyType.Clock:
                    GentlemanStone.UseStone(buyingItemPrice, "BuyClock", () => {
                        // Each clock purchase adds 1800 to the auto attack time.
                        UserData.UpAutoAttackTime(1800);
                        Sound.BuyItem();
                        SetListImages();
                        Hide("PopUp_Kakunin");
                        GentlemanStone.SetGentlemanStoneImages();
                        // Logs the level before this purchase; for example, 3600 after buying logs
                        // 1.
                        dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "item", "tokei_" + (UserData.GetAutoAttackTime() - 1800)/1800f);
                    }, () => {
                        Hide("PopUp_Kakunin");
                        Show("PopUp_Error");
                    });
                    break;

                case BuyType.DoubleTap:
                    GentlemanStone.UseStone(buyingItemPrice, "BuyDoubleTap", () => {
                        // Raises the double tap level by one; the event then logs that level minus
                        // one, the level that was paid for.
                        UserData.UpDoubleTapLevel();
                        Sound.BuyItem();
                        SetListImages();
                        Hide("PopUp_Kakunin");
                        GentlemanStone.SetGentlemanStoneImages();
                        dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "item", "tappu_" + (UserData.GetDoubleTapLevel()-1));
                    }, () => {
                        Hide("PopUp_Kakunin");
                        Show("PopUp_Error");
                    });
                    break;

                case BuyType.Gold:
                    GentlemanStone.UseStone(buyingItemPrice, "BuyGold"+buyingItemNumber, () => {
                        // Adds total PPS × number × 3600; for example, number 5 grants 18000 times
                        // the PPS.
                        Counter.AddTotalPoint(BattleMemberController.GetTotalPPS() * buyingItemNumber * 3600);
                        Sound.BuyItem();
                        SetListImages();
                        Hide("PopUp_Kakunin");
                        GentlemanStone.SetGentlemanStoneImages();
                        dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "item", "gold_" + buyingItemNumber);
                    }, () => {
                        Hide("PopUp_Kakunin");
                        Show("PopUp_Error");
                    });
                    break;

                case BuyType.OffAd:
                    GentlemanStone.UseStone(buyingItemPrice, "BuyOffAd", () => {
                        // Sets the flag that makes SetListImages hide the ad-removal button and
                        // stops OnChangeScenery requesting the icon ad.
                        UserData.SetOffAdFlag();
                        Sound.BuyItem();
                        SetListImages();
                        Hide("PopUp_Kakunin");
                        GentlemanStone.SetGentlemanStoneImages();
                        dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "adoff", "");
                    }, () => {
                        Hide("PopUp_Kakunin");
                        Show("PopUp_Error");
                    });
                    break;
            }
        }

    }
}
