/*
 * Checks the diamond shop: opening it from the top screen, refusing every purchase without
 * diamonds, applying each item kind when paid, and the stone-buy page reached from both shop tabs.
 * The wallet is filled by setting GentlemanStone's balance directly. No game server is started.
 * Gold is compared as BigInteger parsed from the text of Counter.GetTotalPoint.
 */
using System.Numerics;
using Xunit;

public class ShopTests
{
	const string Shop = "Layout_Shop/";

	[Fact]
	public void BottomButton4OnTheTopScreenOpensTheShop ()
	{
		GameSession game = new GameSession ();
		game.Run ("wait 1", "click Sub_BottomButtons/BottomButton/Bottom_Button4", "wait 1");
		Assert.False (game.Showing ("Layout_Top"));
		Assert.Equal ("[4c2401]現在：0ダイヤ", game.Shown (Shop + "Scroll/HeaderItems/NowStone"));
		Assert.Equal ("500", game.Shown (Shop + "Scroll/ExChara1/BuyButton/Label"));
	}

	[Theory]
	[InlineData ("ExChara1", 0, 500)]
	[InlineData ("ExChara1", 1, 1000)]
	[InlineData ("SpecialItem1Clock", 0, 400)]
	[InlineData ("SpecialItem2DoubleTap", 0, 200)]
	[InlineData ("SpecialItem3Gold1", 0, 100)]
	[InlineData ("SpecialItem5OffAd", 0, 200)]
	public void WithNoDiamondsEachItemShowsItsPriceThenTheNotEnoughPopUpAndChangesNothing (string item, int owned, int price)
	{
		// Null means a fresh save. Only the owned == 1 row reuses a prepared save, which makes
		// ExChara1 cost 1,000 instead of 500.
		string dataDir = null;
		if (owned == 1) {
			// A save where the Ex character was already bought, as the game writes it.
			GameSession first = new GameSession ("ShopScene");
			first.Call ("UserData", "BuyNewGirl", 21);
			first.Run ("wait 1");
			dataDir = first.DataDir;
		}
		GameSession game = new GameSession ("ShopScene", dataDir);
		// Captures the whole shop scroll as shown text, so the end of the test can prove nothing
		// on it changed.
		string before = game.Run ("wait 1", "show " + Shop + "Scroll");
		game.Run ("click " + Shop + "Scroll/" + item + "/BuyButton");
		Assert.Equal (price + "ダイヤで購入", game.Shown (Shop + "PopUp_Kakunin/Price"));
		game.Run ("click " + Shop + "PopUp_Kakunin/PopUp_Get");
		Assert.False (game.Showing (Shop + "PopUp_Kakunin"));
		Assert.True (game.Showing (Shop + "PopUp_Tarinai"));
		game.Run ("click " + Shop + "PopUp_Tarinai/PopUp_Peke");
		Assert.False (game.Showing (Shop + "PopUp_Tarinai"));
		Assert.Equal (before, game.Run ("show " + Shop + "Scroll"));
	}

	[Fact]
	public void WithDiamondsEachKindOfItemTakesItsPriceAndApplies ()
	{
		GameSession game = new GameSession ("ShopScene");
		game.Set ("GentlemanStone", "balance", 3000);
		game.Run ("wait 1");
		// Taps buy and confirm, checks that neither pop-up is left, and returns the balance label.
		string Buy (string item)
		{
			game.Run ("click " + Shop + "Scroll/" + item + "/BuyButton", "click " + Shop + "PopUp_Kakunin/PopUp_Get");
			Assert.False (game.Showing (Shop + "PopUp_Kakunin"));
			Assert.False (game.Showing (Shop + "PopUp_Tarinai"));
			return game.Shown (Shop + "Scroll/HeaderItems/NowStone");
		}
		BigInteger Gold () { return BigInteger.Parse (game.Call ("Counter", "GetTotalPoint").ToString ()); }

		BigInteger gold = Gold ();
		// Prices here follow the balance: 3000 → 2900 → 2400 → 2000 → 1800 → 1600 → 1100 → 100,
		// for prices of 100, 500, 400, 200, 200, 500 and 1000. Gold1 gives 18,000 gold and Gold5
		// gives 5 × 18,000 = 90,000.
		Assert.Equal ("[4c2401]現在：2900ダイヤ", Buy ("SpecialItem3Gold1"));
		Assert.Equal (18000, Gold () - gold);
		gold = Gold ();
		Assert.Equal ("[4c2401]現在：2400ダイヤ", Buy ("SpecialItem4Gold5"));
		Assert.Equal (90000, Gold () - gold);

		Assert.Equal ("[4c2401]現在：2000ダイヤ", Buy ("SpecialItem1Clock"));
		Assert.Equal ("現在：1時間", game.Shown (Shop + "Scroll/SpecialItem1Clock/Effect"));
		Assert.Equal ("[4c2401]現在：1800ダイヤ", Buy ("SpecialItem2DoubleTap"));
		Assert.Equal ("2", game.Shown (Shop + "Scroll/SpecialItem2DoubleTap/LV"));
		Assert.Equal ("現在：2倍", game.Shown (Shop + "Scroll/SpecialItem2DoubleTap/Effect"));
		Assert.Equal ("[4c2401]現在：1600ダイヤ", Buy ("SpecialItem5OffAd"));
		Assert.Equal ("購入済みです", game.Shown (Shop + "Scroll/SpecialItem5OffAd/Effect"));
		Assert.False (game.Showing (Shop + "Scroll/SpecialItem5OffAd/BuyButton"));

		Assert.Equal ("[4c2401]現在：1100ダイヤ", Buy ("ExChara1"));
		Assert.False (game.Showing (Shop + "Scroll/ExChara1/exChara_notbuy"));
		Assert.Equal ("現在：1 → 2倍", game.Shown (Shop + "Scroll/ExChara1/Attack"));
		Assert.Equal ("1000", game.Shown (Shop + "Scroll/ExChara1/BuyButton/Label"));
		// The second Ex purchase doubles the attack again, and it shows in saved data as a
		// limit-over level of 1 for character 21, the one BuyNewGirl bought above.
		Assert.Equal ("[4c2401]現在：100ダイヤ", Buy ("ExChara1"));
		Assert.Equal ("現在：2 → 4倍", game.Shown (Shop + "Scroll/ExChara1/Attack"));
		Assert.Equal (1, game.Call ("UserData", "GetGirlLimitOverLevel", 21));
	}

	[Fact]
	public void TheStoreButtonOpensStoneBuyWithTheBalanceAndLeadsBack ()
	{
		GameSession game = new GameSession ("ShopScene");
		game.Set ("GentlemanStone", "balance", 300);
		game.Run ("wait 1", "click " + Shop + "Scroll/HeaderItems/BuyStone");
		Assert.False (game.Showing ("Layout_Shop"));
		Assert.Equal ("現在：300ダイヤ", game.Shown ("Layout_StoneBuy/NowStone"));
		Assert.Equal ("ダイヤの購入はここではできません", game.Shown ("Layout_StoneBuy/Message"));
		game.Run ("click Layout_StoneBuy/ButtonBack");
		Assert.False (game.Showing ("Layout_StoneBuy"));
		Assert.Equal ("[4c2401]現在：300ダイヤ", game.Shown (Shop + "Scroll/HeaderItems/NowStone"));
	}

	[Fact]
	public void TheRaidBossShopShowsTheBalanceAndItsStoreButtonOpensStoneBuy ()
	{
		GameSession game = new GameSession ("ShopScene");
		game.Set ("GentlemanStone", "balance", 300);
		// The raid-boss tab shows the same 300-diamond balance in its own Info label, and its
		// store button opens the same stone-buy page.
		game.Run ("wait 1", "click " + Shop + "Scroll/Shop_TabRaidBossShop_g", "wait 1");
		Assert.Equal ("[000000]現在：300ダイヤ", game.Shown ("Layout_Shop/Scroll/Info/NowStone"));
		game.Run ("click Layout_Shop/Scroll/Info/Shop_ButtonBuyStone", "wait 1");
		Assert.Equal ("現在：300ダイヤ", game.Shown ("Layout_StoneBuy/NowStone"));
	}
}
