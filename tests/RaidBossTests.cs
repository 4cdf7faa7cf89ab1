/*
 * Plays the raid-boss rules end to end: nicknames, own-boss battles and levels, friends' help
 * requests and their prizes, stamina refills and healing, and the server-error path. Each instance
 * starts its own GameServerProcess and sets the TZ environment variable so local time is noon;
 * Dispose stops the server and restores TZ. Name answers the nickname pop-up, Battle attacks and
 * plays the fight out, FullItems maxes the eight upgrade levels, and Level parses the boss-level
 * label. A new GameSession on the same DataDir is used as a relaunch, so the game reloads its
 * saved and server-side state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Xunit;

/// <summary>
/// The raid-boss jobs, each against its own game server stand-in. The game runs at a local noon
/// here, because friends' requests never come from 2:00 to 7:59 (RaidBoss.ArrivesAirRequest).
/// </summary>
public sealed class RaidBossTests : IDisposable
{
	const string Boss = "Layout_Top/Scroll/SelfBoss/BossIs/";
	const string Row = "Layout_Top/Scroll/RequestList/List/list_0/";
	const string Star3 = "Layout_Top/Scroll/Stamina/Top_StaminaStar3";
	/// <summary>
	/// Built with no campaign length, unlike the screen tests.
	/// </summary>
	readonly GameServerProcess server = new GameServerProcess ();
	/// <summary>
	/// Saved so Dispose can put it back. If TZ was unset this is null, and setting null removes the
	/// variable again.
	/// </summary>
	readonly string timeZone = Environment.GetEnvironmentVariable ("TZ");

	public RaidBossTests ()
	{
		int hour = DateTime.UtcNow.Hour;
		// Etc/GMT zones invert the sign, so Etc/GMT−N is UTC+N. At 03:xx UTC this gives Etc/GMT-9,
		// that is UTC+9 and local 12:xx. At 20:xx it gives Etc/GMT+8, that is UTC−8 and local
		// 12:xx. The offset stays within 0 to 12 in either direction.
		Environment.SetEnvironmentVariable ("TZ", "Etc/GMT" + (hour > 12 ? "+" : "-") + Math.Abs (hour - 12));
		// Drops the cached local zone so TimeZoneInfo.Local in this process reads the new TZ.
		TimeZoneInfo.ClearCachedData ();
	}

	public void Dispose ()
	{
		server.Dispose ();
		Environment.SetEnvironmentVariable ("TZ", timeZone);
		TimeZoneInfo.ClearCachedData ();
	}

	static void Name (GameSession game, string name)
	{
		game.Run ("wait 1", "type Layout_Top/PopUp_NameInput/Input/Label " + name, "click Layout_Top/PopUp_NameInput/PopUp_ButtonOK",
			"click Layout_Top/PopUp_NameInputKakunin/PopUp_ButtonOK", "wait 1");
	}

	/// <summary>Attacks through the confirm pop-up and plays the battle to its end; true when it is won.</summary>
	static bool Battle (GameSession game, string button)
	{
		// Checks that the attack really switched to the battle scene before the 20-second wait.
		// The caller must dismiss the win or lose screen.
		game.Run ("click " + button, "click Layout_Top/PopUp_AttackKakunin/Popup_ButtonAttack", "wait 1");
		Assert.Equal ("RaidBossBattleScene", game.Get ("UnityEngine.SceneRunner", "currentScene"));
		game.Run ("wait 20");
		return game.Showing ("Layout_RaidBossBattle/Win/dummy");
	}

	/// <summary>Both summons and all six items at their top level: a level 1 boss falls in one hit.</summary>
	static void FullItems (GameSession game)
	{
		foreach (string item in new[] { "common1", "common2", "item1", "item2", "item3", "item4", "item5", "item6" }) {
			game.Call ("UserData", "SetRaidBossStatusInt", item + "Level", 3);
		}
	}



	/// <summary>
	/// Drops the two leading and three trailing characters of the level label: "LV12出現中" has length
	/// 7, so Substring(2, 2) gives "12". Any other format makes int.Parse throw.
	/// </summary>
	static int Level (string shown) { return int.Parse (shown.Substring (2, shown.Length - 5)); }

	[Fact]
	public void AFirstVisitFromTheTopScreenAsksANicknameThatIsSavedAndLogsIn ()
	{
		GameSession game = new GameSession ();
		game.Call ("UserData", "SetLookedTutorial", 3);
		game.Run ("wait 1");
		game = new GameSession ("TopScene", game.DataDir);
		// An empty nickname keeps the input pop-up open without showing the confirmation.
		game.Run ("wait 1", "click Sub_BottomButtons/BottomButton/Bottom_Button3", "wait 1",
			"type Layout_Top/PopUp_NameInput/Input/Label", "click Layout_Top/PopUp_NameInput/PopUp_ButtonOK");
		Assert.True (game.Showing ("Layout_Top/PopUp_NameInput/PopUp_ButtonOK"));
		Assert.False (game.Showing ("Layout_Top/PopUp_NameInputKakunin"));
		// A 13-character name shows Text3 instead of Text1 and is refused.
		game.Run ("type Layout_Top/PopUp_NameInput/Input/Label abcdefghijklm", "click Layout_Top/PopUp_NameInput/PopUp_ButtonOK");
		Assert.True (game.Active ("Layout_Top/PopUp_NameInput/Text3"));
		Assert.False (game.Active ("Layout_Top/PopUp_NameInput/Text1"));
		Assert.False (game.Showing ("Layout_Top/PopUp_NameInputKakunin"));
		game.Run ("type Layout_Top/PopUp_NameInput/Input/Label fuck man", "click Layout_Top/PopUp_NameInput/PopUp_ButtonOK");
		// The space is dropped from the name. The \\n in the expected text is a literal backslash
		// and n in the label.
		Assert.Equal ("ニックネーム\\nfuckman", game.Shown ("Layout_Top/PopUp_NameInputKakunin/Text3"));
		game.Run ("click Layout_Top/PopUp_NameInputKakunin/PopUp_ButtonOK", "wait 1");
		Assert.Equal ("fuckman", game.Call ("UserData", "getUserName"));
		// playerId 1 is the first player registered on this test's fresh server.
		Assert.Equal (1, game.Get ("RaidBossSetting", "playerId"));
		// The saved name keeps its letters, but its first part is masked on the owner label.
		Assert.Equal ("***man", game.Shown (Boss + "OwnerName"));
	}

	[Fact]
	public void TheOwnBossLosesTheDamageSentAndAKillBringsItsPrizeAndTheNextLevel ()
	{
		GameSession game = new GameSession ("RaidBossScene");
		Name (game, "taro");
		Assert.Equal ("LV1出現中", game.Shown (Boss + "BossLevel"));
		Assert.Equal ("[4c2401]　100,000", game.Shown (Boss + "BossHp"));
		// A new level-1 boss has 100,000 HP, 1:59 left to live and a full stamina star 3.
		Assert.Equal ("あと1時間59分", game.Shown (Boss + "RestTime"));
		Assert.True (game.Active (Star3));
		game.Run ("click " + Boss + "Top_BossDataButtonBattle");
		Assert.Equal ("※戦うと行動力が1つ減ります", game.Shown ("Layout_Top/PopUp_AttackKakunin/Text2"));
		Assert.False (Battle (game, Boss + "Top_BossDataButtonBattle"));
		game.Run ("click Layout_RaidBossBattle/Lose/Button_Back", "wait 1");
		// The starting party's 5 PPS deal 5000.
		Assert.Equal ("[4c2401]　95,000", game.Shown (Boss + "BossHp"));
		// The lost battle used the stamina shown by star 3, and its refill countdown starts in the
		// 19:5x range.
		Assert.False (game.Active (Star3));
		Assert.StartsWith ("19:5", game.Shown ("Layout_Top/Scroll/Stamina/Time"));
		FullItems (game);
		Assert.True (Battle (game, Boss + "Top_BossDataButtonBattle"));
		game.Run ("click Layout_RaidBossBattle/Win/dummy", "wait 1");
		Assert.Equal ("獲得ポイント：200P", game.Shown ("Layout_PrizeGet/Normal/GetPoint"));
		game.Run ("click Layout_PrizeGet/Button_Close", "wait 1");
		// A kill moves the own boss to level 2 with 110,000 HP and adds its 200 points to the
		// gacha points.
		Assert.Equal ("LV2出現中", game.Shown (Boss + "BossLevel"));
		Assert.Equal ("[4c2401]　110,000", game.Shown (Boss + "BossHp"));
		Assert.Equal ("200", game.Shown ("Layout_Top/Scroll/Button/GachaPoint"));
	}

	[Fact]
	public void FriendsCalledForHelpHitTheBossWhenTheirTimeComesAndTheHistoryListsThemByDamage ()
	{
		const string List = "Layout_History/Scroll/Helper/List/list_";
		GameSession game = new GameSession ("RaidBossScene");
		Name (game, "taro");
		game.Run ("click " + Boss + "Top_BossDataButtonRequest", "wait 1", "click Layout_Top/PopUp_RequestResult/Popup_ButtonLookRequest", "wait 1");
		Assert.Equal ("[4c2401]　0", game.Shown (List + "1/Damage"));
		// Each friend's hit comes at most 70² × 0.8 s after the request.
		server.Advance (4000);
		game.Run ("click Layout_History/Scroll/Header/History_HeaderBackToTop", "wait 1");
		long hp = GameSession.Number (game.Shown (Boss + "BossHp"));
		game.Run ("click " + Boss + "Top_BossDataButtonHistory", "wait 1");
		// Reads the damage of all eleven helper rows. Their sum must equal the HP lost, and they
		// must be in descending order.
		long[] damage = Enumerable.Range (1, 11).Select (i => GameSession.Number (game.Shown (List + i + "/Damage"))).ToArray ();
		Assert.Equal (100000 - hp, damage.Sum ());
		Assert.True (damage [0] > 0);
		Assert.Equal (damage.OrderByDescending (d => d), damage);
		Assert.Equal ("1回", game.Shown (List + "1/AttackCount"));
		Assert.Contains (game.Shown (List + "1/Name"), ((Dictionary<string, string>)game.Get ("RaidBossSetting", "airFriends")).Values);
		Assert.Equal ("taro", game.Shown ("Layout_History/Scroll/BossData/OwnerName"));
	}

	[Fact]
	public void FriendsRequestsAreAttackedAndTheirPrizesClaimedOneByOneOrAllAtOnce ()
	{
		GameSession game = new GameSession ("RaidBossScene");
		Name (game, "taro");
		FullItems (game);
		// Two requests of one batch: requests made in the same second by different batches share an id.
		for (IList requests; (requests = (IList)game.Call ("UserData", "GetRequestAirFriend")).Count < 2;) {
			requests.Clear ();
			game.Call ("UserData", "SaveAirRequestData", requests);
			game.Call ("UserData", "SetRaidBossStatusInt", "nextAirRequestTime", 0);
			game.Call ("RaidBoss", "ArrivesAirRequest");
		}
		game.Run ("wait 1");
		// Relaunches so the scene loads the requests that were saved directly.
		game = new GameSession ("RaidBossScene", game.DataDir);
		game.Run ("wait 1");
		Assert.Contains (game.Shown (Row + "OwnerName"), ((Dictionary<string, string>)game.Get ("RaidBossSetting", "airFriends")).Values);
		int level = Level (game.Shown (Row + "BossLevel"));
		// Request bosses may survive a full-upgrade hit, so the attack repeats after each loss
		// until it wins.
		while (!Battle (game, Row + "Top_HelpListButtonAttack")) {
			game.Run ("click Layout_RaidBossBattle/Lose/Button_Back", "wait 1");
		}
		game.Run ("click Layout_RaidBossBattle/Win/dummy", "wait 1");
		// A request kill pays half the own-boss amount, with integer division: at level 3, (200 +
		// 8) / 2 = 104.
		Assert.Equal ("獲得ポイント：" + (200 + 4 * (level - 1)) / 2 + "P", game.Shown ("Layout_PrizeGet/Normal/GetPoint"));
		// The own boss and the next request are beaten, each time leaving the app on the win screen.
		game.Run ("click Layout_PrizeGet/Button_Close", "wait 1");
		// The next request is in row 0 once the first is finished, so its level is read before the
		// own-boss battle.
		level = Level (game.Shown (Row + "BossLevel"));
		Assert.True (Battle (game, Boss + "Top_BossDataButtonBattle"));
		// Relaunching on the win screen without tapping it leaves both prizes unclaimed.
		game = new GameSession ("RaidBossScene", game.DataDir);
		game.Run ("wait 1");
		while (!Battle (game, Row + "Top_HelpListButtonAttack")) {
			game.Run ("click Layout_RaidBossBattle/Lose/Button_Back", "wait 1");
		}
		game = new GameSession ("RaidBossScene", game.DataDir);
		game.Run ("wait 1", "click Layout_Top/Scroll/RequestList/Top_HelpListButtonPrizeAllGet", "wait 1");
		Assert.Equal ("2件の報酬を受け取りました", game.Shown ("Layout_PrizeGet/Normal/text1"));
		// The claim-all total is the own level-1 kill's 200 plus half the second request's amount.
		Assert.Equal ("獲得ポイント：" + (200 + (200 + 4 * (level - 1)) / 2) + "P", game.Shown ("Layout_PrizeGet/Normal/GetPoint"));
		game.Run ("click Layout_PrizeGet/Button_Close", "wait 1");
		// The own boss has moved to level 2 even though its win screen was never tapped, and no
		// claim-all button remains.
		Assert.Equal ("LV2出現中", game.Shown (Boss + "BossLevel"));
		Assert.False (game.Showing ("Layout_Top/Scroll/RequestList/Top_HelpListButtonPrizeAllGet"));
	}

	[Fact]
	public void ARequestFinishedByAHitSmallerThanTheFirstStillGivesItsPrize ()
	{
		GameSession game = new GameSession ("RaidBossScene");
		Name (game, "taro");
		while (((IList)game.Call ("UserData", "GetRequestAirFriend")).Count == 0) {
			game.Call ("UserData", "SetRaidBossStatusInt", "nextAirRequestTime", 0);
			game.Call ("RaidBoss", "ArrivesAirRequest");
		}
		game.Run ("wait 1");
		game = new GameSession ("RaidBossScene", game.DataDir);
		game.Run ("wait 1");
		int level = Level (game.Shown (Row + "BossLevel"));
		// Both summons and both bosses' second items at their top level take about 70% of the HP
		// (items set alike for either boss); then the top girls' and third items finish it with less.
		foreach (string item in new[] { "common1", "common2", "item2", "item5" }) {
			game.Call ("UserData", "SetRaidBossStatusInt", item + "Level", 3);
		}
		Assert.False (Battle (game, Row + "Top_HelpListButtonAttack"));
		game.Run ("click Layout_RaidBossBattle/Lose/Button_Back", "wait 1");
		FullItems (game);
		// The summons go back to 0 for the second hit, so it deals less than the first yet still
		// ends the boss.
		game.Call ("UserData", "SetRaidBossStatusInt", "common1Level", 0);
		game.Call ("UserData", "SetRaidBossStatusInt", "common2Level", 0);
		Assert.True (Battle (game, Row + "Top_HelpListButtonAttack"));
		game.Run ("click Layout_RaidBossBattle/Win/dummy", "wait 1");
		Assert.Equal ("獲得ポイント：" + (200 + 4 * (level - 1)) / 2 + "P", game.Shown ("Layout_PrizeGet/Normal/GetPoint"));
	}

	[Fact]
	public void StaminaIsRefilledThroughTheDiamondWalletOnlyWhenPaid ()
	{
		GameSession game = new GameSession ("RaidBossScene");
		Name (game, "taro");
		Battle (game, Boss + "Top_BossDataButtonBattle");
		game.Run ("click Layout_RaidBossBattle/Lose/Button_Back", "wait 1",
			"click Layout_Top/Scroll/Stamina/Top_StaminaCharge", "click Layout_Top/PopUp_StaminaBuy/PopUp_Get");
		Assert.True (game.Showing ("PopUp_Tarinai/PopUp_BuyStone"));
		Assert.False (game.Active (Star3));
		game.Set ("GentlemanStone", "balance", 100);
		game.Run ("click PopUp_Tarinai/PopUp_Peke", "click Layout_Top/Scroll/Stamina/Top_StaminaCharge", "click Layout_Top/PopUp_StaminaBuy/PopUp_Get", "wait 1");
		Assert.True (game.Active (Star3));
		// The refill survives a relaunch.
		game = new GameSession ("RaidBossScene", game.DataDir);
		game.Run ("wait 1");
		Assert.True (game.Active (Star3));
	}

	[Fact]
	public void TheServerHealsOneStaminaInTwentyMinutes ()
	{
		GameSession game = new GameSession ("RaidBossScene");
		Name (game, "taro");
		Battle (game, Boss + "Top_BossDataButtonBattle");
		// 1,200 s is twenty minutes: exactly the time to heal the one stamina the battle used.
		server.Advance (1200);
		game = new GameSession ("RaidBossScene", game.DataDir);
		game.Run ("wait 1");
		Assert.True (game.Active (Star3));
	}

	[Fact]
	public void WithTheServerDownTheErrorPopUpLeadsBackToTheTopScreen ()
	{
		// The server is stopped before the game first reaches it, so the nickname step ends on the
		// error pop-up.
		server.Dispose ();
		GameSession game = new GameSession ("RaidBossScene");
		Name (game, "taro");
		Assert.True (game.Showing ("PopUp_ServerError/PopUp_ButtonOK"));
		game.Run ("click PopUp_ServerError/PopUp_ButtonOK", "wait 1");
		Assert.Equal ("TopScene", game.Get ("UnityEngine.SceneRunner", "currentScene"));
	}
}
