/*
 * Drives whole game sessions through the host's commands and checks what the screens show: a
 * bottom button switching screens, gold and the UUID surviving a restart on the same save folder,
 * and two tweens on one key playing in turn.
 */
using Xunit;

public class FrameworkTests
{
	[Fact]
	public void ABottomButtonChangesSceneAndShowsOnlyThatScreen ()
	{
		GameSession game = new GameSession ();
		game.Run ("wait 1", "click Sub_BottomButtons/BottomButton/Bottom_Button2", "wait 1");
		Assert.True (game.Showing ("Layout_PowerUp"));
		Assert.False (game.Showing ("Layout_Top"));
		Assert.False (game.Showing ("Layout_Material"));
		Assert.Equal ("[ffffff]　5/秒", game.Shown ("Sub_HeaderCounter/HeaderCounter/PPS"));
	}

	[Fact]
	public void WhatThePlayerEarnedIsThereAfterARestart ()
	{
		GameSession first = new GameSession ();
		first.Call ("UserData", "SetOpeningViewed");
		first.Run ("wait 1", "click Sub_BottomButtons/BottomButton/Bottom_Button1", "wait 1", "click Layout_Top/BackGround", "wait 4");
		string saved = (string)first.Call ("UserData", "LoadTotalGold");
		object uuid = first.Get ("com.dornetro.unityLibraries.LS+Globals", "UUID");
		first.Run ("wait 0");
		Assert.NotEqual ("0", saved);

		// A new session on the first one's DataDir loads the same save into a fresh copy of the
		// game's assemblies, so only what was written to disk carries over.
		GameSession again = new GameSession ("TopScene", first.DataDir);
		// The seconds between the two runs count as time away, which earns a little more.
		Assert.InRange (long.Parse (again.Get ("Counter", "totalPoint").ToString ()), long.Parse (saved), long.Parse (saved) + 50);
		Assert.Equal (uuid, again.Get ("com.dornetro.unityLibraries.LS+Globals", "UUID"));
	}

	[Fact]
	public void TweensOnOneKeyRunOneAfterAnother ()
	{
		GameSession game = new GameSession ();
		game.Call ("UserData", "SetOpeningViewed");
		for (int i = 0; i < 7; i++) { game.Call ("UserData", "UpClearEnemyCount"); }
		game.Run ("wait 1", "click Sub_BottomButtons/BottomButton/Bottom_Button1", "wait 1");
		// Clicks until the enemy count no longer reads 1; a null from Shown, when the label is
		// hidden, also ends the loop.
		while (game.Shown ("Layout_Top/enemyData/LeftCount") == "1") { game.Run ("click Layout_Top/BackGround"); }
		game.Run ("wait 3");
		Assert.True (game.Showing ("Layout_Top/Event/Title/Event_Title"));
		Assert.False (game.Showing ("Layout_Top/Event/Talk"));
		// The talk shows only three seconds later, after the title's turn.
		game.Run ("wait 3");
		Assert.True (game.Showing ("Layout_Top/Event/Talk"));
	}
}
