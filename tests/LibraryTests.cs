/*
 * Restarts the game on a save built with UserData calls and checks the library screen's tabs: the
 * map's cleared stages, the bosses met and their dialogue, the monsters beaten, the girls ranked
 * by gold, and the daily gold log with its total. Each test gets its own session from Saved,
 * opened on the top screen or straight on the library.
 */
using System;
using Xunit;

public class LibraryTests
{
	const string Library = "Layout_Library/";

	/// <summary>
	/// Restarts the app on a save written by the game's own UserData methods: stages 1 to 3
	/// cleared, the first two enemies of stage 4 beaten, tutorial 2 seen, gold earned by three
	/// girls and logged today.
	/// </summary>
	static GameSession Saved (string scene)
	{
		// This first session only writes the save; the session returned is a second one on its
		// DataDir, so the game reads everything back from disk.
		GameSession first = new GameSession ("LibraryScene");
		for (int i = 0; i < 3; i++) { first.Call ("UserData", "SetStageClear"); }
		first.Call ("UserData", "UpClearEnemyCount");
		first.Call ("UserData", "UpClearEnemyCount");
		first.Call ("UserData", "SetLookedTutorial", 2);
		// Girl 2 earns most, then girl 3, then girl 1, the order the ranking tab checks; 1,500 +
		// 250,000 + 40,000 = 291,500, the day's log below.
		first.Call ("UserData", "SaveGirlTotalDamage", 1, first.Big ("1500"));
		first.Call ("UserData", "SaveGirlTotalDamage", 2, first.Big ("250000"));
		first.Call ("UserData", "SaveGirlTotalDamage", 3, first.Big ("40000"));
		first.Call ("UserData", "SaveDailyLog", first.Big ("291500"));
		first.Run ("wait 1");
		GameSession game = new GameSession (scene, first.DataDir);
		game.Run ("wait 1");
		return game;
	}


	[Fact]
	public void BottomButton6OnTheTopScreenOpensTheLibrary ()
	{
		GameSession game = Saved ("TopScene");
		game.Run ("click Sub_BottomButtons/BottomButton/Bottom_Button6", "wait 1");
		Assert.False (game.Showing ("Layout_Top"));
		// With stages 1 to 3 cleared, the map marks stage 4 as the current one.
		Assert.Equal ("<sprite Map_Now4>", game.Shown (Library + "Map/Now"));
	}

	[Fact]
	public void TheMapShowsTheStagesClearedSoFarAsCleared ()
	{
		GameSession game = Saved ("LibraryScene");
		Assert.Equal ("<sprite Map_Now4>", game.Shown (Library + "Map/Now"));
		Assert.True (game.Active (Library + "Map/Map_Clear1"));
		Assert.True (game.Active (Library + "Map/Map_Clear3"));
		Assert.False (game.Active (Library + "Map/Map_Clear4"));
	}

	[Fact]
	public void TheBossTabListsTheBossesMetAndATapReplaysTheirDialogueToItsEnd ()
	{
		GameSession game = Saved ("LibraryScene");
		game.Run ("click " + Library + "LeftColumn/Boss");
		Assert.False (game.Active (Library + "Map"));
		Assert.Equal ("<sprite d_3>", game.Shown (Library + "Boss/ItemList/List_3/bossImage"));
		Assert.Equal ("ステージ3", game.Shown (Library + "Boss/ItemList/List_3/Name"));
		// Stage 4's boss has not been met yet: its name is masked and its row has no button to
		// replay the dialogue.
		Assert.Equal ("？？？", game.Shown (Library + "Boss/ItemList/List_4/Name"));
		Assert.False (game.Showing (Library + "Boss/ItemList/List_4/Boss_ListEvent"));

		game.Run ("press " + Library + "Boss/ItemList/List_2/Boss_ListEvent", "wait 1");
		Assert.Equal ("第2のボス", game.Shown (Library + "Event/Title/Event_Title/title1"));
		game.Run ("wait 5");
		Assert.Equal ("<texture boss_2>", game.Shown (Library + "Event/Talk/enemy"));
		Assert.Equal (" [76470a]この世界で一番のパン屋さんになる！", game.Shown (Library + "Event/Talk/textEnemy"));
		// Each tap on the grey cover moves the dialogue on one line; after four the girl's last
		// line shows, and a fifth closes the event.
		for (int i = 0; i < 4; i++) { game.Run ("click " + Library + "Event/Title/alpha_gray"); }
		Assert.Equal (" [cb0000]パンだけに集中しなさい！！", game.Shown (Library + "Event/Talk/textGirl"));
		game.Run ("click " + Library + "Event/Title/alpha_gray");
		Assert.False (game.Showing (Library + "Event"));
	}

	[Fact]
	public void TheMonsterTabShowsTheMonstersBeatenAndHidesTheOthers ()
	{
		GameSession game = Saved ("LibraryScene");
		game.Run ("click " + Library + "LeftColumn/Monster");
		string cells = Library + "Monster/ItemList/";
		Assert.Equal ("<texture pumpkin>", game.Shown (cells + "List_3_10/Image"));
		// Stage 4's enemies come in the order of images 1, 4, 5, ...
		Assert.Equal ("<texture facedTree_blue>", game.Shown (cells + "List_4_1/Image"));
		Assert.Equal ("<texture penguin_green>", game.Shown (cells + "List_4_4/Image"));
		// Image 2 is not among stage 4's first two enemies, so its cell shows no picture and its
		// Monster_Hateri object is active; no stage 5 enemy is beaten yet either.
		Assert.Null (game.Shown (cells + "List_4_2/Image"));
		Assert.True (game.Active (cells + "List_4_2/Monster_Hateri"));
		Assert.Null (game.Shown (cells + "List_5_1/Image"));
	}

	[Fact]
	public void TheRankingTabOrdersTheGirlsByTheGoldTheyEarned ()
	{
		GameSession game = Saved ("LibraryScene");
		game.Run ("click " + Library + "LeftColumn/Ranking");
		string rows = Library + "Ranking/ItemList/";
		Assert.Equal ("グレープ", game.Shown (rows + "List_1/Name"));
		Assert.Equal ("[4c2401]累計獲得G：[4c2401]　250,000", game.Shown (rows + "List_1/Gold"));
		Assert.Equal ("ハートの兵隊", game.Shown (rows + "List_2/Name"));
		Assert.Equal ("帽子屋", game.Shown (rows + "List_3/Name"));
		Assert.Equal ("[4c2401]累計獲得G：[4c2401]　1,500", game.Shown (rows + "List_3/Gold"));
		// Only three girls earned gold in this save, and no fourth row shows a name.
		Assert.Null (game.Shown (rows + "List_4/Name"));
	}

	[Fact]
	public void TheLogTabShowsEachDaysGoldAndTheTotalAndFollowsNewGold ()
	{
		GameSession game = Saved ("LibraryScene");
		game.Run ("click " + Library + "LeftColumn/Log");
		string rows = Library + "Log/ItemList/";
		Assert.Equal ("[4c2401]累計G：[4c2401]　291,500", game.Shown (Library + "Log/Count"));
		Assert.Equal ("本日", game.Shown (rows + "List_0/Date"));
		Assert.Equal ("[4c2401]　291,500", game.Shown (rows + "List_0/Count"));
		// Rows count back from today: List_1 is yesterday, dated as month/day, and with nothing
		// logged that day it reads 0, as does List_30, thirty days back.
		Assert.Equal (DateTime.Now.AddDays (-1).ToString ("M/d"), game.Shown (rows + "List_1/Date"));
		Assert.Equal ("[4c2401]　0", game.Shown (rows + "List_1/Count"));
		Assert.Equal ("[4c2401]　0", game.Shown (rows + "List_30/Count"));
		// Gold earned while the tab is open shows at its next redraw, within 3 seconds.
		game.Call ("UserData", "SaveDailyLog", game.Big ("500"));
		game.Run ("wait 3");
		Assert.Equal ("[4c2401]累計G：[4c2401]　292,000", game.Shown (Library + "Log/Count"));
		Assert.Equal ("[4c2401]　292,000", game.Shown (rows + "List_0/Count"));
	}
}
