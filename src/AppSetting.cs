using System.Collections.Generic;
using ScottGarland;
using com.dornetro.unityLibraries;

/// <summary>
/// The app's shared settings. Every scene's MainScript calls Initialize, but the start-up runs
/// once per run, so gold earned since the last autosave is not reloaded over.
/// </summary>
public class AppSetting
{
	static bool initialized = false;

	public static void Initialize ()
	{
		if (initialized) {
			return;
		}
		initialized = true;
		LS.Globals.dornetroAppId = "idlebattle";
		UserData.Initialize ();
		GirlSetting.levelUpCostCache = new Dictionary<string, BigInteger> ();
		GirlSetting.Initialize ();
		Counter.Initialize ();
		RaidBossSetting.Initialize ();
	}

	/// <summary>
	/// 無料ダイヤのオファーウォールを開く
	/// </summary>
	public static void launchOfferWall_metaps ()
	{
		OfferWall.Open ();
	}
}
