/*
 * Drives the game through GameSession from the outside and checks what it shows on the top screen:
 * the header, taps and the party wearing down enemies, stage clears, talk events, the
 * attack-effect toggle, the header banner, the welcome-back payout, the share boost and the
 * gold-unit pop-up. Each test builds a session, feeds it text commands ("wait", "click", "show")
 * through Run, and reads results with Shown, Showing, Active, Call and Get. Opened restarts a
 * session on the data directory of a first one, so a test can set up saved state before the screen
 * loads.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

public class TopTests
{
	/// <summary>
	/// Clicking the event title's backdrop moves a talk on by one line.
	/// </summary>
	const string Talk = "click Layout_Top/Event/Title/alpha_gray";
	/// <summary>
	/// Clicking the background is a tap on the enemy.
	/// </summary>
	const string Tap = "click Layout_Top/BackGround";

	[Fact]
	public void TheGameStartsOnTheTopScreenWithTheHeaderTheEnemyAndTheParty ()
	{
		// A fresh session has no save, so the opening has not been viewed yet.
		GameSession game = new GameSession ();
		game.Run ("wait 1");
		Assert.Equal ("[ffffff]　0", game.Shown ("Sub_HeaderCounter/HeaderCounter/Total"));
		Assert.Equal ("[ffffff]　5/秒", game.Shown ("Sub_HeaderCounter/HeaderCounter/PPS"));
		Assert.StartsWith ("<texture ", game.Shown ("Layout_Top/enemy"));
		Assert.Equal ("<animation hat01_03_wait_ssa>", game.Shown ("Layout_Top/SSChara/Chara1"));
		Assert.Equal ("<button>", game.Shown ("Sub_BottomButtons/BottomButton/Bottom_Button1"));
		Assert.False (game.Showing ("Layout_PowerUp"));
	}

	/// <summary>A game whose opening was watched, started again on the save its set-up wrote.</summary>
	static GameSession Opened (Action<GameSession> setUp = null)
	{
		// Marking the opening viewed first means the second session starts without the opening
		// talk.
		GameSession first = new GameSession ();
		first.Call ("UserData", "SetOpeningViewed");
		setUp?.Invoke (first);
		// The short wait comes before the second session reads DataDir, as the summary's "save its
		// set-up wrote" relies on.
		first.Run ("wait 0.1");
		GameSession game = new GameSession ("TopScene", first.DataDir);
		game.Run ("wait 1");
		return game;
	}

	/// <summary>
	/// Builds an array for Run, which takes a list of commands.
	/// </summary>
	static string[] Times (int n, string command) { return Enumerable.Repeat (command, n).ToArray (); }

	static long Gold (GameSession game) { return long.Parse (new string (game.Shown ("Sub_HeaderCounter/HeaderCounter/Total").Where (char.IsDigit).ToArray ())); }

	[Fact]
	public void ATapAndThePartyDamageTheEnemyAKillPaysAndBringsTheNextAndTheBossClearsTheStage ()
	{
		GameSession game = Opened ();
		Assert.Equal ("<texture friday_apple>", game.Shown ("Layout_Top/enemy"));
		Assert.Equal ("8", game.Shown ("Layout_Top/enemyData/LeftCount"));
		// A tap does 5, so the first enemy goes from 100 to 95.
		game.Run (Tap);
		Assert.Equal ("[4c2401]　95\\n[4c2401]　100", game.Shown ("Layout_Top/debug/Debug_enemyHp"));
		Assert.Equal ("　5", game.Shown ("Layout_Top/DamageEffect/Damage/Damage1"));
		// Three seconds of the party's 5 a second take 15 more: 95 becomes 80.
		game.Run ("wait 3");
		Assert.Equal ("[4c2401]　80\\n[4c2401]　100", game.Shown ("Layout_Top/debug/Debug_enemyHp"));
		Assert.Equal ("<animation hat01_03_attack01_ssa>", game.Shown ("Layout_Top/SSChara/Chara1"));
		// Sixteen taps of 5 remove the last 80, so the next enemy comes in and the left count
		// drops from 8 to 7.
		game.Run (Times (16, Tap));
		game.Run ("wait 1");
		Assert.Equal ("<texture thursday_mushroom>", game.Shown ("Layout_Top/enemy"));
		Assert.Equal ("7", game.Shown ("Layout_Top/enemyData/LeftCount"));
		Assert.True (Gold (game) >= 100);

		// Saved at the stage's boss (a restart shows it without its talk): 1500 + 15000 + 240 s of
		// the party's 5 a second. A party grown stronger kills it with a tap.
		game = Opened (g => {
			for (int i = 0; i < 8; i++) { g.Call ("UserData", "UpClearEnemyCount"); }
			g.Call ("UnityEngine.PlayerPrefs", "SetString", "enemyMaxHp", "");
		});
		Assert.Equal ("<texture boss_1>", game.Shown ("Layout_Top/enemy"));
		// The worked sum from the comment above: 240 s at 5 is 1200, and 1500 + 15000 + 1200 =
		// 17,700.
		Assert.Equal ("[4c2401]　17,700\\n[4c2401]　17,700", game.Shown ("Layout_Top/debug/Debug_enemyHp"));
		Assert.False (game.Showing ("Layout_Top/enemyData/LeftCount"));
		game.Call ("UserData", "BuyNewGirl", 5);
		game.Call ("BattleMemberController", "ReloadAllGirlData");
		game.Run (Tap, "wait 3");
		Assert.Equal ("[333333]獲得ゴールド:[4c2401]　60,000", game.Shown ("Layout_Top/ClearEffect/Gold"));
		Assert.Equal ("<sprite Drop_Gold>", game.Shown ("Layout_Top/ClearEffect/Drop1"));
		Assert.True (Gold (game) >= 60000);
		// Closing the clear effect starts the next stage, with its own background and a left count
		// of 10.
		game.Run ("click Layout_Top/ClearEffect/alpha_gray", "wait 1");
		Assert.False (game.Showing ("Layout_Top/ClearEffect"));
		Assert.Equal ("<texture LakeForest>", game.Shown ("Layout_Top/BackGround"));
		Assert.Equal ("<texture facedTree_red>", game.Shown ("Layout_Top/enemy"));
		Assert.Equal ("10", game.Shown ("Layout_Top/enemyData/LeftCount"));
	}

	[Fact]
	public void TheHeadersBannerTakesTheTapWhileItShows ()
	{
		const string Banner = "Sub_HeaderCounter/HeaderCounter/HeaderBanner_self";
		GameSession game = Opened ();
		// The banner is not up at first, and a click on a hidden path is refused with a message in
		// Run's output.
		Assert.False (game.Showing ("HeaderBanner_self"));
		Assert.Equal (Banner + " is not showing\n", game.Run ("click " + Banner));
		game.Run ("wait 5");
		// The banner's response is written to Console rather than returned by Run, so the console
		// is swapped for a StringWriter just around the click.
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter ();
		Console.SetOut (output);
		game.Run ("click " + Banner);
		Console.SetOut (console);
		Assert.Equal ("open url http://moe.example/\n", output.ToString ());
	}

	[Fact]
	public void TheOpeningAndABossTalkAdvanceByTapsAndTheEffectsButtonTogglesTheAttackEffects ()
	{
		// A plain session, not Opened, so the opening talk runs here.
		GameSession game = new GameSession ();
		game.Run ("wait 1");
		Assert.Equal (" [000000]こんにちは、助けに来てくれたんですね", game.Shown ("Layout_Top/Event/Talk/textGirl"));
		game.Run (Talk);
		Assert.Equal (" [000000]ウサギさんを追いかけてきたら、『迷いの国』に来てしましました。", game.Shown ("Layout_Top/Event/Talk/textGirl"));
		// The first click plus these six, seven in all, end the opening and record it as viewed.
		game.Run (Times (6, Talk));
		Assert.False (game.Showing ("Layout_Top/Event"));
		Assert.True ((bool)game.Call ("UserData", "IsOpeningViewed"));

		// The last enemy before the boss falls: the boss comes in with its title, then its talk.
		for (int i = 0; i < 7; i++) { game.Call ("UserData", "UpClearEnemyCount"); }
		// The count calls leave the enemy on screen; twenty taps of 5 are enough for a 100 HP
		// enemy and bring in the boss.
		game.Run (Times (20, Tap));
		game.Run ("wait 1");
		Assert.Equal ("<texture boss_1>", game.Shown ("Layout_Top/enemy"));
		Assert.Equal ("第1のボス", game.Shown ("Layout_Top/Event/Title/Event_Title/title1"));
		game.Run ("wait 6");
		Assert.Equal (" [76470a]ゲームで名前をつけて下さいと言われると迷います。", game.Shown ("Layout_Top/Event/Talk/textEnemy"));
		// A tap while the boss talks must do no damage, so the HP is read before and compared
		// after.
		string hp = game.Shown ("Layout_Top/debug/Debug_enemyHp");
		game.Run (Tap, Talk, Talk, Talk);
		Assert.Equal (hp, game.Shown ("Layout_Top/debug/Debug_enemyHp"));
		Assert.Equal (" [000000]勇者「ああああ」よ！！！", game.Shown ("Layout_Top/Event/Talk/textGirl"));
		// Only after the talk ends and its fade-out wait does a tap change the boss's HP.
		game.Run (Talk, "wait 2", Tap);
		Assert.False (game.Showing ("Layout_Top/Event/Talk"));
		Assert.NotEqual (hp, game.Shown ("Layout_Top/debug/Debug_enemyHp"));

		game.Run ("click Layout_Top/ButtonEffect", "wait 1");
		Assert.False (game.Showing ("Layout_Top/ButtonEffect"));
		Assert.Equal ("<button>", game.Shown ("Layout_Top/ButtonEffectOff"));
		// Every line that show prints begins with its path, and both paths contain "Effect", so
		// this passes only when nothing under them shows at all.
		Assert.DoesNotContain ("Effect", Seen (game, "Layout_Top/attackEffect", "Layout_Top/DamageEffect"));
		game.Run ("click Layout_Top/ButtonEffectOff");
		Assert.Equal ("<button>", game.Shown ("Layout_Top/ButtonEffect"));
		string seen = Seen (game, "Layout_Top/attackEffect", "Layout_Top/DamageEffect");
		Assert.Contains ("Layout_Top/attackEffect/Effect_1: <sprite sword01_", seen);
		Assert.Contains ("Layout_Top/DamageEffect/Damage/Damage1: ", seen);
	}

	[Fact]
	public void NoMoreThanFiveAttackEffectsShowAtOnceEvenAfterTheEffectsButton ()
	{
		// Members 2 to 9 join the starting one, giving the nine effect slots MostEffects checks.
		GameSession game = Opened (g => { for (int id = 2; id <= 9; id++) { g.Call ("UserData", "BuyNewGirl", id); } });
		Assert.Equal (5, MostEffects (game));
		// Effects frozen in mid-run by the button keep their slots, and take no second one when
		// their members attack again.
		for (int i = 0; i < 4; i++) {
			// The waits let effects start before they are frozen, then let members attack again
			// after the button is turned back off.
			game.Run ("click Layout_Top/ButtonEffect", "wait 0.7", "click Layout_Top/ButtonEffectOff", "wait 0.5");
		}
		Assert.Equal (5, MostEffects (game));
	}

	/// <summary>The most attack effects of the party of nine that show at once over five seconds.</summary>
	static int MostEffects (GameSession game)
	{
		// Samples 150 times, 0.03 s apart, and keeps the highest count of active effect slots.
		int most = 0;
		for (int frame = 0; frame < 150; frame++) {
			game.Run ("wait 0.03");
			most = Math.Max (most, Enumerable.Range (1, 9).Count (i => game.Active ("Layout_Top/attackEffect/Effect_" + i)));
		}
		return most;
	}

	/// <summary>Writes a value where UserData keeps it, as the game's own save does.</summary>
	static void Save (GameSession game, string key, int value)
	{
		// The store is reached through its string indexer, which reflection sees as the property
		// named Item.
		object store = game.Get ("UserData", "userStatusInt");
		store.GetType ().GetProperty ("Item", new[] { typeof (string) }).SetValue (store, value, new object[] { key });
	}

	[Fact]
	public void ALaterStartAfterTimeAwayWelcomesBackWithTheGoldEarnedMeanwhile ()
	{
		// An hour away pays the half hour the party fights on alone: 1800 s at 5 a second.
		GameSession game = Opened (g => Save (g, "lastSaveTime", (int)g.Call ("Utils", "GetUnixTime") - 3600));
		Assert.Equal ("[4c2401]　9,000", game.Shown ("Layout_Top/Welcome/Gold"));
		Assert.Equal ("ご不在の時も0.5時間戦い続けます", game.Shown ("Layout_Top/Welcome/text"));
		Assert.True (Gold (game) >= 9000);
		// Those 9000 of damage beat the stage's enemies in turn, up to the last before the boss,
		// which is left five taps from death.
		Assert.Equal ("1", game.Shown ("Layout_Top/enemyData/LeftCount"));
		// Five taps of 5 finish the 25 HP left on this 300 HP enemy.
		Assert.Equal ("[4c2401]　25\\n[4c2401]　300", game.Shown ("Layout_Top/debug/Debug_enemyHp"));
		game.Run ("click Layout_Top/Welcome/PopUp_Peke");
		Assert.False (game.Showing ("Layout_Top/Welcome"));

		// Still away by the last save: the next start welcomes again, and its button leads to the Shop.
		game = new GameSession ("TopScene", game.DataDir);
		game.Run ("wait 1", "click Layout_Top/Welcome/WelcomeButton", "wait 1");
		Assert.True (game.Showing ("Layout_Shop"));
		Assert.False (game.Showing ("Layout_Top"));
	}

	[Fact]
	public void TheShareBoostPaysAnHourOnceADayAndANewGoldUnitPopsUpOnce ()
	{
		GameSession game = Opened ();
		// The first use of the boost offers its button; clicking it hides the close button and
		// brings up the treasure box.
		game.Run ("click Sub_HeaderCounter/kakusan_boost");
		Assert.Equal ("<button>", game.Shown ("Layout_Top/Kakusan/Kakusan_Button"));
		game.Run ("click Layout_Top/Kakusan/Kakusan_Button");
		Assert.False (game.Showing ("Layout_Top/Kakusan/PopUp_Peke"));
		Assert.Equal ("<button>", game.Shown ("Layout_Top/KakusanTreasure/TreasureBox"));
		long before = Gold (game);
		game.Run ("click Layout_Top/KakusanTreasure/TreasureBox", "wait 3");
		Assert.False (game.Showing ("Layout_Top/KakusanTreasure/TreasureBox"));
		// At least an hour of the party's 5 a second: 5 × 3600 = 18000.
		Assert.True (Gold (game) - before >= 5 * 3600);
		// A second use the same day shows the pop-up with only its close button.
		game.Run ("click Sub_HeaderCounter/kakusan_boost");
		Assert.True (game.Showing ("Layout_Top/Kakusan/PopUp_Peke"));
		Assert.False (game.Showing ("Layout_Top/Kakusan/Kakusan_Button"));

		// A one followed by 38 zeros, passed as text; Counter.Initialize makes the header take up
		// the new total.
		game.Call ("UserData", "SaveTotalGold", "1" + new string ('0', 38));
		game.Call ("Counter", "Initialize");
		// Going to the second screen and back is what brings up the unit pop-up on the top screen.
		game.Run ("click Sub_BottomButtons/BottomButton/Bottom_Button2", "wait 1", "click Sub_BottomButtons/BottomButton/Bottom_Button1", "wait 1");
		Assert.Equal ("ゴールドの単位が\\n「兆（ちょう）」\\nになりました！", game.Shown ("Layout_Top/PopUpKetaOver/text"));
		Assert.EndsWith ("兆", game.Shown ("Sub_HeaderCounter/HeaderCounter/Total"));
		game.Run ("click Layout_Top/PopUpKetaOver/PopUp_ButtonClose");
		Assert.False (game.Showing ("Layout_Top/PopUpKetaOver"));
		// The same round trip again shows no pop-up, since it appears once.
		game.Run ("click Sub_BottomButtons/BottomButton/Bottom_Button2", "wait 1", "click Sub_BottomButtons/BottomButton/Bottom_Button1", "wait 1");
		Assert.False (game.Showing ("Layout_Top/PopUpKetaOver"));
	}

	/// <summary>What the paths show over two seconds of tapping.</summary>
	static string Seen (GameSession game, params string[] paths)
	{
		// Twenty rounds of a tap, 0.1 s and a show of each path; what Run returns for each round
		// is joined in order.
		return string.Concat (Enumerable.Range (0, 20).Select (i => game.Run (new[] { Tap, "wait 0.1" }.Concat (paths.Select (p => "show " + p)).ToArray ())));
	}
}
