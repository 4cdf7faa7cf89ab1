/*
 * Runs a shop screen where two summon upgrades and six item upgrades are bought with stones.
 * Initialize wires every button once. OnChangeScenery resets the screen and calls SetListImage,
 * which reads each upgrade level and fills the itemPrice table. A buy button records which entry
 * was chosen in the static buyingItem fields and opens a confirmation popup priced from that
 * table. BuyItem then spends stones through GentlemanStone and, on success, applies the upgrade
 * and redraws the list, so the table and labels always reflect the new level.
 */
using UnityEngine;
using System.Collections.Generic;
using static com.dornetro.unityLibraries.LS;
using net.talvira.cs.game.IndependentModules;

namespace RaidBossScene
{
    public class RaidBossShopScript : SceneryBase, ISceneryBase
    {
        public static RaidBoss.RankingDataBase selfRankingData;
        public static RaidBoss.RankingDataBase[] rankingData;
        public static int rankingIndex = 0;
        /// <summary>
        /// Either "summon" or "item"; joined with buyingItemNumber it forms the itemPrice key, for
        /// example "item" and 4 give "item4".
        /// </summary>
        public static string buyingItemType = string.Empty;
        public static int buyingItemNumber = 0;
        /// <summary>
        /// Copied from itemPrice when the popup opens, so BuyItem charges the price that the popup
        /// showed.
        /// </summary>
        public static int buyingItemPrice = 0;
        /// <summary>
        /// Maps "summon1".."summon2" and "item1".."item6" to the price of the next level. Only
        /// SetListImage writes it, and only for entries below level 3, so a key is missing until
        /// that entry has been listed at least once.
        /// </summary>
        public static Dictionary<string, int> itemPrice = new Dictionary<string, int>();

        public RaidBossShopScript(string layoutName) : base(layoutName)
        {
        }

        /// <summary>
        /// Binds handlers to fixed paths under this layout, so renaming a node in the layout breaks
        /// its binding here.
        /// </summary>
        public void Initialize()
        {
            ClickEvent.SetOnClickEvent(Find("Scroll/Header/History_HeaderBackToTop"), () => { SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop"); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Scroll/Info/Shop_ButtonBuyStone"), () => { SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy"); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Scroll/Info/Shop_ButtonFreeStone"), () => { AppSetting.launchOfferWall_metaps(); }, UIButtonMessage.Trigger.OnClick);
            for (int i = 1; i <= 2; i++)
            {
                // A C# for loop shares one variable across all iterations, and the lambda captures
                // it. Without this copy, every handler would read the final value, 3 here or 7 in
                // the item loop, instead of its own slot number.
                int i_copy = i;
                ClickEvent.SetOnClickEvent(Find("Scroll/Summon/Summon" + i_copy + "/BuyButton"), () =>
                {
                    buyingItemType = "summon";
                    buyingItemNumber = i_copy;
                    // The popup reads itemPrice through the fields set just above, so those
                    // assignments must come first. It uses prices from the previous SetListImage
                    // run, which OnChangeScenery has already done.
                    OpenKakuninPopUp();
                    SetListImage();
                }, UIButtonMessage.Trigger.OnClick);
            }
            for (int i = 1; i <= 6; i++)
            {
                int i_copy = i;
                ClickEvent.SetOnClickEvent(Find("Scroll/Item/Item" + i_copy + "/BuyButton"), () =>
                {
                    buyingItemType = "item";
                    buyingItemNumber = i_copy;
                    OpenKakuninPopUp();
                    SetListImage();
                }, UIButtonMessage.Trigger.OnClick);
            }
            ClickEvent.SetOnClickEvent(Find("PopUp_kakunin/PopUp_Peke"), () => { Hide("PopUp_kakunin"); }, UIButtonMessage.Trigger.OnClick);
            // Only the Get button starts a purchase. The close button just hides the popup, and no
            // stones are spent.
            ClickEvent.SetOnClickEvent(Find("PopUp_kakunin/PopUp_Get"), () => { BuyItem(); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("PopUp_kakunin/PopUp_BuyStone"), () => { SceneControl.ChangeSceneWithBlackOut("ShopScene", "StoneBuy"); }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("PopUp_kakunin/PopUp_FreeStone"), () => { AppSetting.launchOfferWall_metaps(); }, UIButtonMessage.Trigger.OnClick);

            ClickEvent.SetOnClickEvent(Find("Scroll/Info/Shop_TabBattleShop_g"), () => { SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop"); }, UIButtonMessage.Trigger.OnClick);
        }

        /// <summary>
        /// Runs on every entry to this screen, so the popup starts closed and prices and labels are
        /// recomputed from the current levels.
        /// </summary>
        public void OnChangeScenery()
        {
            Sequencer.ResetAll();
            Control.subLayouts["BottomButtons"].SetActive(true);
            Control.subLayouts["HeaderCounter"].SetActive(true);
            Hide("PopUp_kakunin");
            SetListImage();
        }

        public void Loop()
        {
        }

        /// <summary>
        /// Level 3 counts as the cap. An entry at the cap has its buy controls and price hidden.
        /// Below the cap, the price and effect shown are those of level+1.
        /// </summary>
        public void SetListImage()
        {
            for (int i = 1; i <= 2; i++)
            {
                if (UserData.GetRaidBossStatusInt("common" + i + "Level") >= 3)
                {
                    Hide("Scroll/Summon/Summon" + i + "/BuyButton");
                    Hide("Scroll/Summon/Summon" + i + "/BuyButton_g");
                    Hide("Scroll/Summon/Summon" + i + "/Price");
                    // At the cap, the sprite uses the current level's effect value, because there
                    // is no next level to index.
                    Find("Scroll/Summon/Summon" + i + "/Damage").GetComponent<UISprite>().spriteName = "Shop_SummonDamage" + RaidBossSetting.summonEffective[i][UserData.GetRaidBossStatusInt("common" + i + "Level")];
                    Find("Scroll/Summon/Summon" + i + "/Effective").GetComponent<UILabel>().text = 60 + "%";
                }
                else
                {
                    Hide("Scroll/Summon/Summon" + i + "/BuyButton_g");
                    // Example: if common2Level is 1, the price is summonPrice[2][2] and is stored
                    // under "summon2" for OpenKakuninPopUp.
                    itemPrice["summon" + i] = RaidBossSetting.summonPrice[i][UserData.GetRaidBossStatusInt("common" + i + "Level") + 1];
                    Find("Scroll/Summon/Summon" + i + "/Price").GetComponent<UILabel>().text = string.Empty + itemPrice["summon" + i];
                    Find("Scroll/Summon/Summon" + i + "/Damage").GetComponent<UISprite>().spriteName = "Shop_SummonDamage" + RaidBossSetting.summonEffective[i][UserData.GetRaidBossStatusInt("common" + i + "Level") + 1];
                    // Builds "current⇒next%" from the same effect row. For level 1 with a row of
                    // {…, 20, 40}, it shows "20⇒40%".
                    Find("Scroll/Summon/Summon" + i + "/Effective").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.summonEffective[i][UserData.GetRaidBossStatusInt("common" + i + "Level")] + "⇒" + RaidBossSetting.summonEffective[i][UserData.GetRaidBossStatusInt("common" + i + "Level") + 1] + "%";
                }
            }
            for (int i = 1; i <= 6; i++)
            {
                if (UserData.GetRaidBossStatusInt("item" + i + "Level") >= 3)
                {
                    Hide("Scroll/Item/Item" + i + "/BuyButton");
                    Hide("Scroll/Item/Item" + i + "/BuyButton_g");
                    Hide("Scroll/Item/Item" + i + "/Price");
                }
                else
                {
                    Hide("Scroll/Item/Item" + i + "/BuyButton_g");
                    itemPrice["item" + i] = RaidBossSetting.itemPrice[i][UserData.GetRaidBossStatusInt("item" + i + "Level") + 1];
                    Find("Scroll/Item/Item" + i + "/Price").GetComponent<UILabel>().text = string.Empty + itemPrice["item" + i];
                }
            }
            // The info labels on these lines always show the next level's value. Each item has a
            // fixed unit suffix in the text.
            Find("Scroll/Item/Item1/Info").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.itemEffective[1][UserData.GetRaidBossStatusInt("item1Level") + 1] + "倍";
            Find("Scroll/Item/Item2/Info").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.itemEffective[2][UserData.GetRaidBossStatusInt("item2Level") + 1] + "％";
            Find("Scroll/Item/Item3/Info").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.itemEffective[3][UserData.GetRaidBossStatusInt("item3Level") + 1] + "倍";
            Find("Scroll/Item/Item4/Info").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.itemEffective[4][UserData.GetRaidBossStatusInt("item4Level") + 1] + "倍";
            Find("Scroll/Item/Item5/Info").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.itemEffective[5][UserData.GetRaidBossStatusInt("item5Level") + 1] + "％";
            Find("Scroll/Item/Item6/Info").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.itemEffective[6][UserData.GetRaidBossStatusInt("item6Level") + 1] + "倍";
            // These two items use 1 as their base multiplier. It is rewritten to 0 below, so the
            // "current ⇒ next" label reads 0 while the item is at its base value.
            int item1Effective = RaidBossSetting.itemEffective[1][UserData.GetRaidBossStatusInt("item1Level")];
            int item4Effective = RaidBossSetting.itemEffective[4][UserData.GetRaidBossStatusInt("item4Level")];
            if (item1Effective == 1)
            {
                item1Effective = 0;
            }
            if (item4Effective == 1)
            {
                item4Effective = 0;
            }
            Find("Scroll/Item/Item1/Effective").GetComponent<UILabel>().text = string.Empty + item1Effective + " ⇒ " + RaidBossSetting.itemEffective[1][UserData.GetRaidBossStatusInt("item1Level") + 1] + "倍";
            Find("Scroll/Item/Item2/Effective").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.itemEffective[2][UserData.GetRaidBossStatusInt("item2Level")] + " ⇒ " + RaidBossSetting.itemEffective[2][UserData.GetRaidBossStatusInt("item2Level") + 1] + "％";
            Find("Scroll/Item/Item3/Effective").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.itemEffective[3][UserData.GetRaidBossStatusInt("item3Level")] + " ⇒ " + RaidBossSetting.itemEffective[3][UserData.GetRaidBossStatusInt("item3Level") + 1] + "倍";
            Find("Scroll/Item/Item4/Effective").GetComponent<UILabel>().text = string.Empty + item4Effective + " ⇒ " + RaidBossSetting.itemEffective[4][UserData.GetRaidBossStatusInt("item4Level") + 1] + "倍";
            Find("Scroll/Item/Item5/Effective").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.itemEffective[5][UserData.GetRaidBossStatusInt("item5Level")] + " ⇒ " + RaidBossSetting.itemEffective[5][UserData.GetRaidBossStatusInt("item5Level") + 1] + "％";
            Find("Scroll/Item/Item6/Effective").GetComponent<UILabel>().text = string.Empty + RaidBossSetting.itemEffective[6][UserData.GetRaidBossStatusInt("item6Level")] + " ⇒ " + RaidBossSetting.itemEffective[6][UserData.GetRaidBossStatusInt("item6Level") + 1] + "倍";
        }

        /// <summary>
        /// Static, so stone-count updates can reach this screen from elsewhere. The key check makes
        /// the call a no-op when the layout is not loaded, and both the list header and the popup
        /// labels are kept in step.
        /// </summary>
        public static void SetGentlemanStoneImage(int stoneCount)
        {
            if (!Control.layouts.ContainsKey("RaidBossShop")) return;
            // The bracketed hex prefix is a label color tag. It is black here and red in the error
            // variant.
            Control.layouts["RaidBossShop"].transform.Find("Scroll/Info/NowStone").GetComponent<UILabel>().text = "[000000]現在：" + stoneCount + "ダイヤ";
            Control.layouts["RaidBossShop"].transform.Find("PopUp_kakunin/NowStone").GetComponent<UILabel>().text = "[000000]現在：" + stoneCount + "ダイヤ";
        }

        /// <summary>
        /// Replaces both stone labels with a red error text, using the same existence guard as
        /// SetGentlemanStoneImage.
        /// </summary>
        public static void SetGentlemanStoneErrorImage()
        {
            if (!Control.layouts.ContainsKey("RaidBossShop")) return;
            Control.layouts["RaidBossShop"].transform.Find("Scroll/Info/NowStone").GetComponent<UILabel>().text = "[ff0000]インターネットに\n接続されていません";
            Control.layouts["RaidBossShop"].transform.Find("PopUp_kakunin/NowStone").GetComponent<UILabel>().text = "[ff0000]インターネットに\n接続されていません";
        }

        public void OpenKakuninPopUp()
        {
            // Throws if SetListImage has not yet stored a price under the key built from the
            // current type and number.
            Find("PopUp_kakunin/Price").GetComponent<UILabel>().text = string.Empty + itemPrice[buyingItemType + buyingItemNumber] + "ダイヤで購入";
            Find("PopUp_kakunin/ItemImage").GetComponent<UISprite>().spriteName = "ShopPopUp_" + buyingItemType + buyingItemNumber;
            buyingItemPrice = itemPrice[buyingItemType + buyingItemNumber];
            Show("PopUp_kakunin");
        }

        /// <summary>
        /// Checks the balance locally first. If it falls short, the confirmation popup is swapped
        /// for the shortage popup and UseStone is never called. Otherwise the stones are spent
        /// through UseStone, with one callback for success and one for failure.
        /// </summary>
        private void BuyItem()
        {
            if (!GentlemanStone.IsBuyable(buyingItemPrice))
            {
                Hide("PopUp_kakunin");
                Control.subLayouts["PopUp_Tarinai"].SetActive(true);
                return;
            }
            switch (buyingItemType)
            {
                case "summon":
                    // The second argument names the purchase for GentlemanStone, built from the
                    // kind and slot, for example "BuyRaidBossSummon2".
                    GentlemanStone.UseStone(
                        buyingItemPrice,
                        "BuyRaidBossSummon" + buyingItemNumber,
                        () =>
                        {
                            UserData.BuyRaidBossSummon(buyingItemNumber);
                            Sound.RaidBoss_BuySummon();
                            // The list is redrawn after the level changes, so itemPrice and the
                            // labels move on to the next level or hide the controls once level 3
                            // is reached.
                            SetListImage();
                            Hide("PopUp_kakunin");
                            GentlemanStone.SetGentlemanStoneImages();
                            // Slot numbers start at 1, so index 0 is an empty filler and the slot
                            // number picks the analytics label directly.
                            var labelName = new string[] { string.Empty, "dragon", "slime" }[buyingItemNumber];
                            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "boss-syoukanju", labelName);
                        },
                        () =>
                        {
                            Hide("PopUp_kakunin");
                            Control.subLayouts["PopUp_Error"].SetActive(true);
                        });
                    break;
                case "item":
                    GentlemanStone.UseStone(
                        buyingItemPrice,
                        "BuyRaidBossBomb" + buyingItemNumber,
                        () =>
                        {
                            // Mirrors the summon branch with the item upgrade, item sound and item
                            // analytics category. The numbers 1 to 6 match the six item slots
                            // wired in Initialize.
                            UserData.BuyRaidBossItem(buyingItemNumber);
                            Sound.RaidBoss_BuyItem();
                            SetListImage();
                            Hide("PopUp_kakunin");
                            GentlemanStone.SetGentlemanStoneImages();
                            // The analytics labels are indexed the same way as in the summon
                            // branch, with an empty entry at index 0.
                            var labelName = new string[] { string.Empty, "dragon_bougyo", "doragon_HPcut", "doragon_kougeki", "slime_bougyo", "slime_HPcut", "slime_kougeki" }[buyingItemNumber];
                            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "boss-bakudan", labelName);
                        },
                        () =>
                        {
                            Hide("PopUp_kakunin");
                            Control.subLayouts["PopUp_Error"].SetActive(true);
                        });
                    break;
            }
        }
    }
}
