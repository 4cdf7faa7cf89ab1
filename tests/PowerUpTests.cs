/*
 * Plays the PowerUp screen with a chosen amount of gold and checks levelling a girl by tap and by
 * held press, buying a girl through her pop-up, raising a maxed girl's limit, and rows that follow
 * each girl's sort value. Gold is set through the save and reloaded into the counter, and spending
 * is measured by Spendable, which what the party earns meanwhile does not move.
 */
using Xunit;

public class PowerUpTests
{
	const string Row1 = "Layout_PowerUp/Scroll/girl_1/";
	const string Row2 = "Layout_PowerUp/Scroll/girl_2/";

	/// <summary>The PowerUp screen of a game holding this much gold.</summary>
	static GameSession PowerUp (string gold)
	{
		GameSession game = new GameSession ();
		SetGold (game, gold);
		game.Run ("wait 1", "click Sub_BottomButtons/BottomButton/Bottom_Button2", "wait 1");
		return game;
	}

	static void SetGold (GameSession game, string gold)
	{
		game.Call ("UserData", "SaveTotalGold", gold);
		// The counter is initialised again after saving so that it reads the new gold.
		game.Call ("Counter", "Initialize");
	}

	/// <summary>The gold held less all the party has earned so far: only spending moves it.</summary>
	static long Spendable (GameSession game)
	{
		// Earnings raise both numbers alike, so only spending changes the difference: gold 33 with
		// log L gives 33 - L; after earning 5 and spending 10 it is 28 - (L + 5), exactly 10 less.
		return long.Parse (game.Call ("Counter", "GetTotalPoint").ToString ()) - long.Parse (game.Call ("UserData", "GetGlobalLog").ToString ());
	}

	/// <summary>Whether the row's dark cover, which marks a price out of reach, is on.</summary>
	static bool Dimmed (GameSession game, string row)
	{
		object cover = game.Call ("UnityEngine.GameObject", "Find", row + "PowerUp_AlphaBlack");
		// activeSelf reads the cover's own flag, whatever state its parents are in.
		return (bool)cover.GetType ().GetProperty ("activeSelf").GetValue (cover);
	}

	[Fact]
	public void ATapLevelsAGirlUpForTheShownGoldAndAHeldPressKeepsLevellingWhileGoldLasts ()
	{
		GameSession game = PowerUp ("9");
		Assert.Equal ("1", game.Shown (Row1 + "NowLevel"));
		Assert.Equal ("[4c2401]　10", game.Shown (Row1 + "Cost"));
		// 9 gold is below the first price of 10, so the row is dimmed and a tap changes neither
		// the level nor the gold.
		Assert.True (Dimmed (game, Row1));
		long spendable = Spendable (game);
		game.Run ("click " + Row1 + "PowerUp_ListBase", "wait 0.3");
		Assert.Equal ("1", game.Shown (Row1 + "NowLevel"));
		Assert.Equal (spendable, Spendable (game));

		SetGold (game, "33");
		// The short wait lets the screen update for the new gold before it is checked.
		game.Run ("wait 0.2");
		Assert.False (Dimmed (game, Row1));
		spendable = Spendable (game);
		game.Run ("click " + Row1 + "PowerUp_ListBase", "wait 0.3");
		Assert.Equal ("2", game.Shown (Row1 + "NowLevel"));
		Assert.Equal ("[4c2401]　11", game.Shown (Row1 + "Cost"));
		Assert.Equal ("[000000][4c2401]　7[000000]/秒", game.Shown (Row1 + "NowPPS"));
		Assert.Equal (spendable - 10, Spendable (game));

		// Held, the row levels again at 0.2 s, 1 s, then every 0.1 s, until a price is out of reach:
		// 11, 12, then 13 with what the party earned meanwhile.
		game.Run ("press " + Row1 + "PowerUp_ListBase", "wait 2", "release " + Row1 + "PowerUp_ListBase");
		Assert.Equal ("5", game.Shown (Row1 + "NowLevel"));
		Assert.Equal ("[4c2401]　14", game.Shown (Row1 + "Cost"));
		// Four prices were paid in all: 10 for the tap and 11, 12 and 13 for the hold, leaving
		// level 5 with 14 next.
		Assert.Equal (spendable - 10 - 11 - 12 - 13, Spendable (game));
	}

	[Fact]
	public void AnUnownedGirlIsBoughtThroughHerPopUpAndAtMaxLevelTheLimitOverPopUpRaisesHerLimit ()
	{
		GameSession game = PowerUp ("99");
		Assert.Equal ("[000000]？？？？", game.Shown (Row2 + "Name"));
		Assert.Equal ("<sprite PowerUp_ListBase2>", game.Shown (Row2 + "PowerUp_ListBase"));
		game.Run ("click " + Row2 + "PowerUp_ListBase", "wait 0.3");
		// 99 gold is one short of her price of 100, so the tap opens no pop-up.
		Assert.False (game.Showing ("Layout_PowerUp/PopUp_Buy"));

		SetGold (game, "100");
		game.Run ("wait 0.2", "click " + Row2 + "PowerUp_ListBase", "wait 0.3");
		Assert.Equal ("[4c2401]　100", game.Shown ("Layout_PowerUp/PopUp_Buy/Cost"));
		Assert.Equal ("[000000]+[4c2401]　10[000000]/秒", game.Shown ("Layout_PowerUp/PopUp_Buy/Attack"));
		long spendable = Spendable (game);
		game.Run ("click Layout_PowerUp/PopUp_Buy/PopUp_Buy");
		Assert.False (game.Showing ("Layout_PowerUp/PopUp_Buy"));
		Assert.Equal ("[000000]グレープ [f33c81]", game.Shown (Row2 + "Name"));
		Assert.Equal ("1", game.Shown (Row2 + "NowLevel"));
		// The header rate goes from 5 a second to 15 with her 10 added.
		Assert.Equal ("[ffffff]　15/秒", game.Shown ("Sub_HeaderCounter/HeaderCounter/PPS"));
		Assert.Equal (spendable - 100, Spendable (game));
		game.Run ("click Sub_BottomButtons/BottomButton/Bottom_Button1", "wait 1");
		Assert.StartsWith ("<animation grape_03_", game.Shown ("Layout_Top/SSChara/Chara2"));

		// 49 level-ups take girl 1 from level 1 to 50, which the row then shows as MAX.
		for (int i = 1; i < 50; i++) { game.Call ("UserData", "SetGirlLevelUp", 1); }
		SetGold (game, "10000000");
		game.Run ("click Sub_BottomButtons/BottomButton/Bottom_Button2", "wait 1");
		Assert.Equal ("MAX", game.Shown (Row1 + "NowLevel"));
		game.Run ("click " + Row1 + "PowerUp_ListBase", "wait 0.3");
		Assert.Equal ("[e54886]　10,[4c2401]　000,000", game.Shown ("Layout_PowerUp/PopUp_LimitOver/Cost"));
		spendable = Spendable (game);
		game.Run ("click Layout_PowerUp/PopUp_LimitOver/PopUp_LimitOver");
		Assert.False (game.Showing ("Layout_PowerUp/PopUp_LimitOver"));
		// The limit over adds a 2 after her name and sets her level back to 1.
		Assert.Equal ("[000000]帽子屋 [f33c81]2", game.Shown (Row1 + "Name"));
		Assert.Equal ("1", game.Shown (Row1 + "NowLevel"));
		Assert.Equal ("[ffffff]　500,010/秒", game.Shown ("Sub_HeaderCounter/HeaderCounter/PPS"));
		Assert.Equal (spendable - 10000000, Spendable (game));
	}

	[Fact]
	public void InAListOrderedOtherThanByIdEachRowShowsLevelsBuysAndLimitsOverItsOwnGirl ()
	{
		// The list is ordered by each girl's sort value: with the first two swapped, row 1 shows
		// Grape and row 2 the Hatter.
		GameSession game = PowerUp ("33");
		for (int id = 1; id <= 2; id++) {
			for (int limitOver = 0; limitOver <= 2; limitOver++) {
				object setting = game.Call ("GirlSetting", "GetGirlSettingBase", id, limitOver);
				// 3 - id gives girl 1 sort value 2 and girl 2 sort value 1, set for limit-over 0
				// to 2 so the order still holds after the later limit over.
				setting.GetType ().GetField ("sort").SetValue (setting, 3 - id);
			}
		}
		// Leaving the screen and coming back shows the list in the new order.
		game.Run ("click Sub_BottomButtons/BottomButton/Bottom_Button1", "wait 1", "click Sub_BottomButtons/BottomButton/Bottom_Button2", "wait 1");
		Assert.Equal ("[000000]？？？？", game.Shown (Row1 + "Name"));
		Assert.Equal ("[000000]帽子屋 [f33c81]", game.Shown (Row2 + "Name"));
		Assert.Equal ("1", game.Shown (Row2 + "NowLevel"));
		game.Run ("click " + Row2 + "PowerUp_ListBase", "wait 0.3");
		Assert.Equal ("2", game.Shown (Row2 + "NowLevel"));
		Assert.Equal ("[4c2401]　11", game.Shown (Row2 + "Cost"));
		Assert.Equal ("[000000]？？？？", game.Shown (Row1 + "Name"));

		SetGold (game, "100");
		game.Run ("wait 0.2", "click " + Row1 + "PowerUp_ListBase", "wait 0.3");
		long spendable = Spendable (game);
		game.Run ("click Layout_PowerUp/PopUp_Buy/PopUp_Buy");
		Assert.Equal ("[000000]グレープ [f33c81]", game.Shown (Row1 + "Name"));
		Assert.Equal ("2", game.Shown (Row2 + "NowLevel"));
		// Buying through row 1 leaves row 2's level at 2: each row acts on its own girl.
		Assert.Equal (spendable - 100, Spendable (game));

		// 48 level-ups take girl 1 from level 2, reached above, to 50.
		for (int i = 2; i < 50; i++) { game.Call ("UserData", "SetGirlLevelUp", 1); }
		SetGold (game, "10000000");
		game.Run ("click Sub_BottomButtons/BottomButton/Bottom_Button1", "wait 1", "click Sub_BottomButtons/BottomButton/Bottom_Button2", "wait 1");
		game.Run ("click " + Row2 + "PowerUp_ListBase", "wait 0.3");
		spendable = Spendable (game);
		game.Run ("click Layout_PowerUp/PopUp_LimitOver/PopUp_LimitOver");
		Assert.Equal ("[000000]帽子屋 [f33c81]2", game.Shown (Row2 + "Name"));
		Assert.Equal (spendable - 10000000, Spendable (game));
	}
}
