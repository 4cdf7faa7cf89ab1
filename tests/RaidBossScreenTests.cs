/*
 * Drives the raid-boss screens by scripting clicks, typing and waits through GameSession, and
 * checks what each screen shows. Every test gets its own GameServerProcess, because xUnit builds a
 * new instance per test, and Dispose stops it. Player opens RaidBossScene as a named player, Kill
 * wins one battle at maximum upgrade levels, Tap clicks a chain of buttons, and X reads a
 * transform's x by reflection. Tests that move the server clock with Advance then start a new
 * GameSession on the same DataDir, so the game reloads its save under the later server time.
 */
using System;
using System.Linq;
using Xunit;

/// <summary>
/// The raid-boss ranking, gacha, shop, prize and how-to screens, each against its own game server
/// stand-in whose weekly campaigns start when it does, so the first one (a slime's) is running.
/// </summary>
public sealed class RaidBossScreenTests : IDisposable
{
	/// <summary>
	/// One week in seconds (604,800). It sets the campaign length given to the server, is the step
	/// passed to Advance to reach the next campaign, and gives the end date expected on the prize
	/// page.
	/// </summary>
	const int Week = 7 * 24 * 3600;
	/// <summary>
	/// Path prefixes of the scrolling content on the raid top and ranking layouts; the tests append
	/// child paths to them.
	/// </summary>
	const string Top = "Layout_Top/Scroll/";
	const string Ranking = "Layout_Ranking/Scroll/";
	/// <summary>
	/// Created once per test instance, so no two tests share server state such as players, points
	/// or campaigns.
	/// </summary>
	readonly GameServerProcess server = new GameServerProcess (Week);

	public void Dispose () { server.Dispose (); }

	/// <summary>
	/// Starts a session straight in RaidBossScene and answers the nickname pop-up: it types the
	/// name, taps OK on the input, then OK on the confirmation. The session it returns is on the
	/// raid top with a registered player.
	/// </summary>
	static GameSession Player (string name)
	{
		GameSession game = new GameSession ("RaidBossScene");
		// Called before the first Run, so the value is already saved when the scene's first frame
		// executes.
		game.Call ("UserData", "SetLookedTutorial", 3);
		game.Run ("wait 1", "type Layout_Top/PopUp_NameInput/Input/Label " + name, "click Layout_Top/PopUp_NameInput/PopUp_ButtonOK",
			"click Layout_Top/PopUp_NameInputKakunin/PopUp_ButtonOK", "wait 1");
		return game;
	}

	/// <summary>Beats the own boss in one hit with every summon and item at its top level and takes its prize.</summary>
	static void Kill (GameSession game)
	{
		// Sets the eight upgrade keys (both summons and six items) to level 3. Kill needs all of
		// them to take the boss down in one battle.
		foreach (string item in new[] { "common1", "common2", "item1", "item2", "item3", "item4", "item5", "item6" }) {
			game.Call ("UserData", "SetRaidBossStatusInt", item + "Level", 3);
		}
		// "wait 21" covers the whole battle before the win screen is tapped. The prize screen is
		// then closed, so the session ends back on the raid top.
		game.Run ("click " + Top + "SelfBoss/BossIs/Top_BossDataButtonBattle", "click Layout_Top/PopUp_AttackKakunin/Popup_ButtonAttack", "wait 21",
			"click Layout_RaidBossBattle/Win/dummy", "wait 1", "click Layout_PrizeGet/Button_Close", "wait 1");
	}



	/// <summary>
	/// taro earns 200 points for one level-1 kill. hanako earns 200 + 204 = 404 for kills at levels
	/// 1 and 2, which fits 200 + 4 × (level − 1) per own-boss kill. So hanako is listed first.
	/// </summary>
	[Fact]
	public void TheRankingListsTheCampaignsPlayersByPointsAndAnEarlierCampaignsPrizeIsClaimedOnce ()
	{
		GameSession taro = Player ("taro");
		Kill (taro);
		GameSession hanako = Player ("hanako");
		Kill (hanako);
		Kill (hanako);
		hanako.Run ("click " + Top + "Button/Top_ButtonRanking", "wait 1");
		// Builds the expected order row by row: list_1's Name, Point and Rank, then list_2's,
		// flattened with SelectMany so one assertion checks both rows.
		Assert.Equal (new[] { "hanako", "404", "1.", "taro", "200", "2." }, new[] { 1, 2 }.SelectMany (i => new[] { "Name", "Point", "Rank" }
			.Select (l => hanako.Shown (Ranking + "Ranking/List/list_" + i + "/" + l))));
		Assert.Equal ("1.", hanako.Shown (Ranking + "Ranking/SelfRank/Rank"));
		Assert.Equal ("404", hanako.Shown (Ranking + "Ranking/SelfRank/Point"));
		// While its campaign is still running, the ranking page offers no prize button even to the
		// leader.
		Assert.False (hanako.Showing (Ranking + "Ranking/Ranking_ButtonGetPrize"));

		// A week on, the Top screen offers taro the prize of the slime campaign he was 2nd in.
		server.Advance (Week);
		// Stands for relaunching the app: a fresh session from TopScene on taro's saved data, now
		// seen at the advanced server time.
		taro = new GameSession ("TopScene", taro.DataDir);
		taro.Run ("wait 1");
		Assert.Equal ("あなたの順位2位", taro.Shown ("Layout_Top/RankingPrize/Text"));
		taro.Run ("click Layout_Top/RankingPrize/PopUp_RankingPrizeButton", "wait 1");
		Assert.Equal ("一条かおり", taro.Shown ("Layout_RankingPrizeGet/Special/text2"));
		// The claim is read back from saved user data as well as from the screen, under the key
		// with suffix _1.
		Assert.True ((bool)taro.Call ("UserData", "GetRaidBossStatusBool", "rankingPrizeGet_1"));
		taro.Run ("click Layout_RankingPrizeGet/Button_Close", "wait 1");
		// Closing the prize screen lands on the ranking page, where taro's rank from the finished
		// campaign still shows.
		Assert.Equal ("2.", taro.Shown (Ranking + "Ranking/SelfRank/Rank"));
		Assert.False (taro.Showing (Ranking + "Ranking/Ranking_ButtonGetPrize"));
		// A second relaunch checks that the claim was saved: the Top screen no longer offers the
		// prize.
		taro = new GameSession ("TopScene", taro.DataDir);
		taro.Run ("wait 1");
		Assert.False (taro.Showing ("Layout_Top/RankingPrize"));

		// hanako claims hers on the ranking's page of the campaign before.
		hanako = new GameSession ("TopScene", hanako.DataDir);
		// hanako dismisses the Top prize pop-up with its Peke button instead of claiming there,
		// then reaches the ranking through bottom button 5.
		hanako.Run ("wait 1", "click Layout_Top/RankingPrize/PopUp_Peke", "click Sub_BottomButtons/BottomButton/Bottom_Button5", "wait 1");
		// In the new campaign hanako has no points yet, so she is unranked and no list is shown.
		Assert.Equal ("ランク外.", hanako.Shown (Ranking + "Ranking/SelfRank/Rank"));
		Assert.False (hanako.Showing (Ranking + "Ranking/List"));
		hanako.Run ("click " + Ranking + "Data/Ranking_BeforRanking", "wait 1");
		Assert.Equal ("hanako", hanako.Shown (Ranking + "Ranking/List/list_1/Name"));
		Assert.Equal ("1.", hanako.Shown (Ranking + "Ranking/SelfRank/Rank"));
		hanako.Run ("click " + Ranking + "Ranking/Ranking_ButtonGetPrize", "wait 1", "click Layout_RankingPrizeGet/Button_Close", "wait 1");
		Assert.False (hanako.Showing (Ranking + "Ranking/Ranking_ButtonGetPrize"));
		Assert.True ((bool)hanako.Call ("UserData", "GetRaidBossStatusBool", "rankingPrizeGet_1"));
		// From the first campaign's page there is no earlier campaign, so noData is active and the
		// back button is hidden.
		hanako.Run ("click " + Ranking + "Data/Ranking_BeforRanking", "wait 1");
		Assert.True (hanako.Active (Ranking + "Data/noData"));
		Assert.False (hanako.Showing (Ranking + "Data/Ranking_BeforRanking"));
	}

	[Fact]
	public void TheRankingButtonSendsAPlayerWithNoNicknameToTheRaidTopToChooseOne ()
	{
		// The default constructor with no DataDir starts a fresh save. Marking the tutorial and
		// the opening as seen lets the later TopScene session go straight to the bottom buttons.
		GameSession game = new GameSession ();
		game.Call ("UserData", "SetLookedTutorial", 3);
		game.Call ("UserData", "SetOpeningViewed");
		game.Run ("wait 0.1");
		game = new GameSession ("TopScene", game.DataDir);
		// The extra wait 3 covers the scene change that opens the nickname pop-up, since no
		// nickname was saved.
		game.Run ("wait 1", "click Sub_BottomButtons/BottomButton/Bottom_Button5", "wait 3");
		Assert.True (game.Showing ("Layout_Top/PopUp_NameInput/PopUp_ButtonOK"));
		game.Run ("type Layout_Top/PopUp_NameInput/Input/Label taro", "click Layout_Top/PopUp_NameInput/PopUp_ButtonOK",
			"click Layout_Top/PopUp_NameInputKakunin/PopUp_ButtonOK", "wait 1");
		Assert.Equal ("taro", game.Shown (Top + "SelfBoss/BossIs/OwnerName"));
		game.Run ("click " + Top + "Button/Top_ButtonRanking", "wait 1");
		// The nickname chosen on this detour is the same one shown as the boss owner and on the
		// player's own ranking row.
		Assert.Equal ("taro", game.Shown (Ranking + "Ranking/SelfRank/Name"));
	}

	[Fact]
	public void DrawsSpendTheRaidPointsAndTheChestsOpenedByTapsGiveThePrizesListed ()
	{
		GameSession game = Player ("taro");
		// 1250 points pay for one ten-draw, whose cost shows as 1250 − 250 = 1000 in the
		// GachaPoint check below.
		game.Call ("UserData", "AddRaidBossGachaPoint", 1250);
		game.Run ("click " + Top + "Button/Top_ButtonGacha", "wait 1");
		Assert.Equal ("10回連続", game.Shown ("Layout_Gacha/Gacha_Banner10/count"));
		game.Run ("click Layout_Gacha/Gacha_Button10", "wait 1");
		// Seven taps on the field move the draw animation through its steps before the chests are
		// checked.
		for (int i = 0; i < 7; i++) {
			game.Run ("click Layout_GachaEffect/field");
		}
		game.Run ("wait 2");
		// Counts how many of Treasure1 to Treasure10 show a prize icon; all ten must.
		Assert.Equal (10, Enumerable.Range (1, 10).Count (i => game.Showing ("Layout_GachaEffect/Treasure" + i + "/prizeIcon")));
		game.Run ("click Layout_GachaEffect/field", "wait 1");
		const string Result = "Layout_GachaResult/Scroll/";
		Assert.True (game.Showing (Result + "List/list_10"));
		long pps = GameSession.Number (game.Shown (Result + "BeforPPS"));
		// Only rows whose prize has a Gold label count. Rows where Shown gives null are filtered
		// out before Number sums them.
		long gold = Enumerable.Range (1, 10).Select (i => game.Shown (Result + "List/list_" + i + "/Gold")).Where (g => g != null).Sum (GameSession.Number);
		// The gold after the draw equals the gold before plus every gold prize listed. PPS may
		// rise from other prizes but never fall.
		Assert.Equal (GameSession.Number (game.Shown (Result + "BeforTotal")) + gold, GameSession.Number (game.Shown (Result + "AfterTotal")));
		Assert.True (GameSession.Number (game.Shown (Result + "AfterPPS")) >= pps);
		game.Run ("click Layout_GachaResult/Button/PopUp_ButtonOK", "wait 1");
		Assert.Equal ("250", game.Shown (Top + "Button/GachaPoint"));
		// A single draw lists exactly one result.
		game.Run ("click " + Top + "Button/Top_ButtonGacha", "wait 1", "click Layout_Gacha/Gacha_Button1", "wait 1",
			"click Layout_GachaEffect/field", "wait 10", "click Layout_GachaEffect/field", "wait 1");
		Assert.True (game.Showing (Result + "List/list_1"));
		Assert.False (game.Showing (Result + "List/list_2"));
		// With the points left, the ten-draw button still lists no second result.
		game.Run ("click Layout_GachaResult/Button/PopUp_ButtonOK", "wait 1", "click " + Top + "Button/Top_ButtonGacha", "wait 1",
			"click Layout_Gacha/Gacha_Button10", "wait 1", "click Layout_GachaEffect/field", "wait 10", "click Layout_GachaEffect/field", "wait 1");
		Assert.False (game.Showing (Result + "List/list_2"));
		game.Run ("click Layout_GachaResult/Button/PopUp_ButtonOK", "wait 1", "click " + Top + "Button/Top_ButtonGacha", "wait 1", "click Layout_Gacha/Gacha_Button1", "wait 1");
		// With 50 points left, the single draw opens the not-enough pop-up, and its close button
		// hides it again.
		Assert.Equal ("50", game.Shown ("Layout_Gacha/NowPoint"));
		Assert.True (game.Showing ("Layout_Gacha/PopUp_Tarinai/PopUp_ButtonClose"));
		game.Run ("click Layout_Gacha/PopUp_Tarinai/PopUp_ButtonClose");
		Assert.False (game.Showing ("Layout_Gacha/PopUp_Tarinai"));
	}

	[Fact]
	public void ASummonIsBoughtOnlyWhenPaidAndTheNextAttackDealsItsDamage ()
	{
		const string Shop = "Layout_Shop/";
		const string Summon = Shop + "Scroll/Summon/Summon2/";
		GameSession game = Player ("taro");
		game.Run ("click " + Top + "Button/Top_ButtonRaidBossShop", "wait 1");
		// Before any purchase, summon 2 and item 5 show level 0 effects and prices of 100 and 50.
		Assert.Equal (new[] { "0⇒20%", "100", "0 ⇒ 5％", "50" }, new[] { game.Shown (Summon + "Effective"), game.Shown (Summon + "Price"),
			game.Shown (Shop + "Scroll/Item/Item5/Effective"), game.Shown (Shop + "Scroll/Item/Item5/Price") });
		game.Run ("click " + Summon + "BuyButton");
		Assert.Equal ("100ダイヤで購入", game.Shown (Shop + "PopUp_kakunin/Price"));
		game.Run ("click " + Shop + "PopUp_kakunin/PopUp_Get");
		// With no diamonds, confirming opens the not-enough pop-up and the summon's effect stays
		// at its first step.
		Assert.True (game.Showing ("PopUp_Tarinai/PopUp_BuyStone"));
		Assert.Equal ("0⇒20%", game.Shown (Summon + "Effective"));
		// Puts exactly the 100 diamonds the summon costs into the wallet, so after buying, the
		// balance reads 0.
		game.Set ("GentlemanStone", "balance", 100);
		game.Run ("click PopUp_Tarinai/PopUp_Peke", "click " + Summon + "BuyButton", "click " + Shop + "PopUp_kakunin/PopUp_Get");
		// After one purchase the next step is shown: effect 20⇒35%, price 200, balance 0.
		Assert.Equal (new[] { "20⇒35%", "200", "[000000]現在：0ダイヤ" }, new[] { game.Shown (Summon + "Effective"), game.Shown (Summon + "Price"), game.Shown (Shop + "Scroll/Info/NowStone") });
		// The slime takes 20% of its 100,000 HP from summon 2, 5000 from the starting party and 500
		// from the bomb of the dragon's first item; the battle's meter ends where the server does.
		game.Call ("UserData", "SetRaidBossStatusInt", "item1Level", 1);
		game.Run ("click " + Shop + "Scroll/Header/History_HeaderBackToTop", "wait 1", "click " + Top + "SelfBoss/BossIs/Top_BossDataButtonBattle",
			"click Layout_Top/PopUp_AttackKakunin/Popup_ButtonAttack", "wait 21");
		// 100,000 − 20,000 − 5,000 − 500 = 74,500 HP left, so the meter's x scale is 74,500 /
		// 100,000 = 0.745.
		Assert.Equal (0.745f, X (game, "Layout_RaidBossBattle/EnemyData/Meter", "localScale"));
		game.Run ("click Layout_RaidBossBattle/Lose/Button_Back", "wait 1");
		Assert.Equal ("[4c2401]　74,500", game.Shown (Top + "SelfBoss/BossIs/BossHp"));
	}

	/// <summary>The x of an object's localPosition or localScale.</summary>
	static float X (GameSession game, string path, string vector)
	{
		// Everything is read by reflection on what Call returns. If Find returns null, the GetType
		// call throws, so the object must exist at the time of the call.
		object go = game.Call ("UnityEngine.GameObject", "Find", path);
		object transform = go.GetType ().GetProperty ("transform").GetValue (go);
		// localPosition and localScale are looked up as fields of the transform, and x as a field
		// of the vector value.
		object value = transform.GetType ().GetField (vector).GetValue (transform);
		return (float)value.GetType ().GetField ("x").GetValue (value);
	}

	[Fact]
	public void ATapDuringAStepOfTheDrawSkipsItOnce ()
	{
		const string Effect = "Layout_GachaEffect/";
		GameSession game = Player ("taro");
		game.Call ("UserData", "AddRaidBossGachaPoint", 1000);
		// Taps while the mountain shakes (step 2), while the landed chests shake (step 4) and in the
		// pause before they open (step 6): the first chest lands once and is sorted once.
		game.Run ("click " + Top + "Button/Top_ButtonGacha", "wait 1", "click Layout_Gacha/Gacha_Button10", "wait 1",
			"click " + Effect + "field", "click " + Effect + "field");
		bool landed = false, sorted = false;
		// Polls effectStep every 0.03 s until it reaches 7, which ends the loop.
		for (int step, frames4 = 0, frames6 = 0; (step = (int)game.Get ("RaidBossScene.RaidBossGachaEffectScript", "effectStep")) != 7; game.Run ("wait 0.03")) {
			// Once Treasure1's chest has become active it must stay active. A skipped step that
			// replays the landing would make it inactive again.
			landed |= game.Active (Effect + "Treasure1/Treasure");
			Assert.True (game.Active (Effect + "Treasure1/Treasure") || !landed);
			// Once the chest reaches x = −360 it must stay there, so a replayed sort would fail
			// the next assertion.
			sorted |= X (game, Effect + "Treasure1/Treasure", "localPosition") == -360;
			Assert.True (X (game, Effect + "Treasure1/Treasure", "localPosition") == -360 || !sorted);
			// && binds tighter than ||, and each counter grows only while its step is current. So
			// exactly one tap falls on the 20th poll of step 4 and one on the 5th poll of step 6.
			if (step == 4 && ++frames4 == 20 || step == 6 && ++frames6 == 5) {
				game.Run ("click " + Effect + "field");
			}
		}
	}

	/// <summary>Taps each button in turn, a second apart; each must be showing when tapped.</summary>
	static void Tap (GameSession game, params string[] paths)
	{
		// Run returns the runner's output, and a click on a hidden object reports "is not
		// showing". So any button in the chain that is not visible fails the test.
		foreach (string path in paths) {
			Assert.DoesNotContain ("is not showing", game.Run ("click " + path, "wait 1"));
		}
	}

	[Fact]
	public void ThePrizePageShowsTheCampaignAndTheHowToLeadsToItAndTheShop ()
	{
		const string Back = "Scroll/Header/History_HeaderBackToTop", Help = Top + "Header/Top_HeaderButtonHelp";
		// The expected dates are taken from the test's clock shifted by 9 hours, and the end is
		// one Week later.
		DateTime start = DateTime.UtcNow.AddHours (9), end = start.AddSeconds (Week);
		GameSession game = Player ("taro");
		Tap (game, Top + "Header/Top_HeaderButtonRanking");
		Assert.Equal ("出現期間：" + start.Month + "月" + start.Day + "日～" + end.Month + "月" + end.Day + "日6:00まで", game.Shown ("Layout_Prize/Scroll/CampainTime"));
		Assert.Equal ("現在のレイドボス：スライム", game.Shown ("Layout_Prize/Scroll/BossTitle"));
		Assert.True (game.Active ("Layout_Prize/Scroll/Slime"));
		Assert.False (game.Active ("Layout_Prize/Scroll/Dragon"));
		// Walks prize → back → help → how-to's prize button, then the same through the shop and
		// back to the raid top. The last two taps go through the ranking page's header button to
		// the prize page.
		Tap (game, "Layout_Prize/" + Back, Help, "Layout_HowTo/Scroll/HowTo_ButtonPrize", "Layout_Prize/" + Back, Help, "Layout_HowTo/Scroll/HowTo_ButtonShop",
			"Layout_Shop/" + Back, Help, "Layout_HowTo/" + Back, Top + "Button/Top_ButtonRanking", Ranking + "Ranking/Top_HeaderButtonRanking");
		Assert.True (game.Showing ("Layout_Prize/Scroll/BossTitle"));
	}
}
