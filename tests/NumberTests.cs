/*
 * Checks number handling in the game's own code: the gold cap and how large totals are written,
 * the boss HP fraction, and the types MiniJSON gives for a parsed reply.
 */
using System.Collections.Generic;
using Xunit;

public class NumberTests
{
	[Fact]
	public void GoldIsCappedAt78NinesAndLargeTotalsShowInTheirUnit ()
	{
		GameSession game = new GameSession ();
		game.Call ("UserData", "SetOpeningViewed");
		string nines = new string ('9', 78);
		game.Call ("Counter", "AddTotalPoint", nines);
		// Adding 5 to a total of 78 nines leaves it at 78 nines: the cap holds rather than
		// carrying into a 79th digit.
		game.Call ("Counter", "AddTotalPoint", "5");
		Assert.Equal (nines, game.Get ("Counter", "totalPoint").ToString ());

		game.Run ("wait 1", "click Sub_BottomButtons/BottomButton/Bottom_Button1", "wait 3");
		Assert.Contains ("兆", game.Shown ("Layout_Top/PopUpKetaOver/text"));
		string total = game.Shown ("Sub_HeaderCounter/HeaderCounter/Total");
		Assert.EndsWith ("999,999兆", total);
		string digits = System.Text.RegularExpressions.Regex.Replace (total, @"\[[0-9a-f]{6}\]|[^0-9]", "");
		// With the colour tags and every non-digit removed, 66 nines remain: the lowest 12 of the
		// 78 digits are taken up by the 兆 unit, which stands for 10^12.
		Assert.Equal (new string ('9', 66), digits);
	}

	[Fact]
	public void HpPercentTruncatesAndClampsOverkill ()
	{
		GameSession game = new GameSession ();
		Assert.Equal (0.2468f, game.Call ("RaidBoss", "GetHpPercent", game.Big ("1234"), game.Big ("5000")));
		// 1234/5000 is exactly 0.2468; 1/3 comes out as 0.3333, cut at four places, and a negative
		// HP gives 0.
		Assert.Equal (0.3333f, game.Call ("RaidBoss", "GetHpPercent", game.Big ("1"), game.Big ("3")));
		Assert.Equal (0f, game.Call ("RaidBoss", "GetHpPercent", game.Big ("-1"), game.Big ("3")));
	}

	[Fact]
	public void AStatusReplyParsesIntoTheTypesTheClientCastsTo ()
	{
		GameSession game = new GameSession ();
		var reply = (Dictionary<string, object>)game.Call ("MiniJSON.Json", "Deserialize",
			"{\"player\":{\"latestStamina\":\"2\",\"nextStaminaHealSec\":1234},\"currentCampaignId\":12,\"bossDatas\":[{\"id\":\"17\",\"maxHitpointBignum\":\"300000\"}]}");
		var player = (Dictionary<string, object>)reply ["player"];
		Assert.Equal ("2", (string)player ["latestStamina"]);
		Assert.Equal (1234, (int)(long)player ["nextStaminaHealSec"]);
		Assert.Equal (12, (int)(long)reply ["currentCampaignId"]);
		foreach (Dictionary<string, object> boss in (List<object>)reply ["bossDatas"]) {
			Assert.Equal ("17", (string)boss ["id"]);
		}
		Assert.Null (game.Call ("MiniJSON.Json", "Deserialize", "not json"));
	}
}
