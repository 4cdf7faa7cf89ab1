using Xunit;

public class TopTests
{
	[Fact]
	public void TheGameStartsOnTheTopScreenWithTheHeaderTheEnemyAndTheParty ()
	{
		GameSession game = new GameSession ();
		game.Run ("wait 1");
		Assert.Equal ("[ffffff]　0", game.Shown ("Sub_HeaderCounter/HeaderCounter/Total"));
		Assert.Equal ("[ffffff]　5/秒", game.Shown ("Sub_HeaderCounter/HeaderCounter/PPS"));
		Assert.StartsWith ("<texture ", game.Shown ("Layout_Top/enemy"));
		Assert.Equal ("<animation hat01_03_wait_ssa>", game.Shown ("Layout_Top/SSChara/Chara1"));
		Assert.Equal ("<button>", game.Shown ("Sub_BottomButtons/BottomButton/Bottom_Button1"));
		Assert.False (game.Showing ("Layout_PowerUp"));
	}
}
