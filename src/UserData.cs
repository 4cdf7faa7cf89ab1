/*
 * Keeps the player's progress in named Savable stores and exposes it through static getters and
 * setters: girl levels and limit-overs, gold and damage totals, stage and enemy progress,
 * materials, boosters, adventures, daily boosts, setting flags and raid-boss state. Large amounts
 * are stored as decimal strings, parsed into BigInteger, added to, in several places capped at 72
 * digits, and written back, with an empty stored string read as zero. Rewards from offline time,
 * stage clears, enemy drops, adventures and raid prizes go to Counter.AddTotalPoint and are also
 * copied into public static summary fields for display. Initialize sets the first-run defaults the
 * other methods read, and the debug methods reset the save or spend gold through the same setters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ScottGarland;
using static com.dornetro.unityLibraries.LS.Globals;

public class UserData
{
	/// <summary>
	/// Level per girl id. A value of 0 means the girl is not owned: the debug buyers use that test,
	/// and BuyNewGirl raises it to 1.
	/// </summary>
	static SavableInt girlLevel = SavableInt.GetInstance ("girlLevel");
	/// <summary>
	/// Number of limit-overs per girl id. Each limit-over also sets that girl's level back to 1.
	/// </summary>
	static SavableInt girlLimitOverLevel = SavableInt.GetInstance ("girlLimitOverLevel");
	/// <summary>
	/// Per-girl running total of damage as a decimal string, read and written only through
	/// GetGirlTotalDamage and SaveGirlTotalDamage.
	/// </summary>
	static SavableString girlTotalDamage = SavableString.GetInstance ("girlTotalDamage");
	/// <summary>
	/// General flags, numbers and strings share these three stores, each keyed by a name such as
	/// "firstInitialize", "playingStage" or "totalPoint".
	/// </summary>
	static SavableBool userStatusBool = SavableBool.GetInstance ("userStatusBool");
	public static SavableInt userStatusInt = SavableInt.GetInstance ("userStatusInt");
	static SavableString userStatusString = SavableString.GetInstance ("userStatusString");
	public static SavableBool ketaOver = SavableBool.GetInstance("ketaOver");
	/// <summary>
	/// Material counts indexed 1 to 5 by material type. Index 0 is never used by the code here.
	/// </summary>
	static SavableInt haveMaterialCount = SavableInt.GetInstance ("haveMaterial");
	static SavableBool boosterGet = SavableBool.GetInstance("boosterGet");
	/// <summary>
	/// Booster time per girl id, kept between 0 and 1000000000 by AddBoosterEffective and
	/// MinusBoosterEffective.
	/// </summary>
	static SavableInt boosterEffective = SavableInt.GetInstance("boosterEffective");
	/// <summary>
	/// Held only in memory, so the offline reward in GetApplicationDownPoint is paid at most once
	/// per run of the app.
	/// </summary>
	static bool applicationDownPointGot = false;
	public static SavableBool RaidBossBonus = SavableBool.GetInstance("RankingBonus");

	/// <summary>
	/// Set to the offline reward by GetApplicationDownPoint, then increased by gold from
	/// GetEnemyTreasure.
	/// </summary>
	public static BigInteger welcomeGold = new BigInteger ("0");
	/// <summary>
	/// Filled at indices 1 to 5 by GetEnemyTreasure. Its length of 6 lets Material5 use index 5
	/// directly.
	/// </summary>
	public static int[] welcomeMaterial = new int[6];
	public static bool welcomeGot = false;

	/// <summary>
	/// Both values are captured by GetStageClearBonus so they can be shown after the stage has
	/// advanced.
	/// </summary>
	public static int clearStageNumber = 0;
	public static int gameClearCount_chache = 0;

	//レイドボス関連
	static SavableBool raidBossStatusBool = SavableBool.GetInstance ("raidBossStatusBool");
	static SavableInt raidBossStatusInt = SavableInt.GetInstance ("raidBossStatusInt");
	static SavableString raidBossStatusString = SavableString.GetInstance ("raidBossStatusString");
	/// <summary>
	/// Five slots, 0 to 4, each holding one comma-separated raid-boss request record written by
	/// SaveAirRequestData, or an empty string when the slot is free.
	/// </summary>
	static SavableString requestFromAirFriend = SavableString.GetInstance ("requestFromAirFriend");
	static SavableInt raidBossGachaUseCount = SavableInt.GetInstance ("raidBossGachaUseCount");
	/// <summary>
	/// Prizes are appended by ReceiveRaidBossPrize and kept only in memory; nothing in this class
	/// clears the list.
	/// </summary>
	public static List<RaidBoss.RaidBossPrizeSettingBase> receivedRaidBossGacha = new List<RaidBoss.RaidBossPrizeSettingBase>();

	/// <summary>
	/// すべてのUserDataを初期化します。
	/// </summary>
	public static void Initialize ()
	{
		// The defaults are written only while "firstInitialize" is unset, so calling Initialize
		// again does not undo progress.
		if (!userStatusBool ["firstInitialize"]) {
			girlLevel [GirlSetting.GirlId.Hat01] = 1;
			userStatusString ["totalPoint"] = "0";
			userStatusInt ["autoAttackTime"] = 1800;
			userStatusInt ["doubleTapLevel"] = 1;
			userStatusBool ["firstInitialize"] = true;
		} 

		// Runs on every call, so a stored stage of 0 is always turned into stage 1.
		if (userStatusInt ["playingStage"] == 0) {
			userStatusInt ["playingStage"] = 1;
		}
	}
		
	/// <summary>
	/// 女性のレベルを取得します。
	/// </summary>
	/// <returns>The girl level.</returns>
	public static int GetGirlLevel (int girlId)
	{
		return girlLevel [girlId];
	}

	/// <summary>
	/// 女性のレベルを１あげます。
	/// </summary>
	/// <param name="girlId">Girl identifier.</param>
	public static void SetGirlLevelUp (int girlId)
	{
		// Same effect as BuyNewGirl: both add 1 to the stored level.
		girlLevel [girlId]++;
	}
	
	/// <summary>
	/// 女性を購入します（レベル＋１）します。
	/// </summary>
	/// <param name="girlId">Girl identifier.</param>
	public static void BuyNewGirl (int girlId)
	{
		girlLevel [girlId]++;
	}
	
	/// <summary>
	/// 指定した女性をLimitOverします。
	/// </summary>
	/// <param name="girlId">Girl identifier.</param>
	public static void SetGirlLimitOver (int girlId)
	{
		// Example: a girl at level 25 with limit-over 0 ends at limit-over 1 and level 1.
		girlLimitOverLevel [girlId]++;
		girlLevel [girlId] = 1;
	}
	
	/// <summary>
	/// 対象女性のLimitOverレベルを取得します
	/// </summary>
	/// <returns>The girl limit over level.</returns>
	public static int GetGirlLimitOverLevel (int girlId)
	{
		return girlLimitOverLevel [girlId];
	}
	
	/// <summary>
	/// 現在の女性の合計ダメージを取得します
	/// </summary>
	/// <returns>The girl total damage.</returns>
	public static BigInteger GetGirlTotalDamage (int girlId)
	{
		// An unset entry reads as an empty string and becomes zero.
		return new BigInteger (girlTotalDamage [girlId] == string.Empty ? "0" : girlTotalDamage [girlId]);
	}
	
	/// <summary>
	/// 現在の女性の合計ダメージを増やします。
	/// </summary>
	public static void SaveGirlTotalDamage (int girlId, BigInteger addDamage)
	{
		// Adds to the stored total rather than replacing it. For example, a stored "500" plus 20
		// is saved as "520".
		BigInteger damage = new BigInteger (girlTotalDamage [girlId] == string.Empty ? "0" : girlTotalDamage [girlId]);
		BigInteger valGirl = damage + addDamage;
		
		// A sum with 71 digits is stored as it is; a sum of 72 digits or more is replaced by 72
		// nines.
		if (valGirl.ToString ().Length >= 72) {
			//BigIntegerの最大値 72桁 にしておく
			valGirl = new BigInteger ("999999999999999999999999999999999999999999999999999999999999999999999999");
		}
		girlTotalDamage [girlId] = valGirl.ToString ();
	}

	/// <summary>
	/// 現在の合計ポイントをセーブします
	/// </summary>
	public static void SaveTotalGold (string totalGold)
	{
		// The stored string is the value the offline reward and LoadTotalGold later read back.
		userStatusString ["totalPoint"] = totalGold;
		// The timestamp is read by GetApplicationDownPoint to work out how long the app was away.
		userStatusInt ["lastSaveTime"] = Utils.GetUnixTime ();

		// A local notification is scheduled only when a "fello_push" object exists in the scene.
		// It fires after autoAttackTime seconds, the same limit that caps the offline reward.
		if (GameObject.Find ("fello_push") != null) {
			GameObject.Find ("fello_push").GetComponent<FelloPush> ().ScheduleLocalNotification ("ゴールドをたくさん稼いでおきました♪", System.DateTime.UtcNow.AddSeconds ((int)GetAutoAttackTime ()), "ApplicationDownAuto");
		}
	}
	
	/// <summary>
	/// 今日の合計ポイントログ
	/// </summary>
	public static void SaveDailyLog (BigInteger addDamage)
	{
		
		// Uses the device's local clock, so the daily key follows the device's own date.
		DateTime jstNow = System.DateTime.Now;
		string yyyymmdd = jstNow.ToString ("yyyyMMdd");
		
		// The day's key is "dailyLog_" followed by an eight-digit yyyyMMdd date, and GetDailyLog
		// must be given a string in that same format.
		BigInteger damageDaily = new BigInteger (userStatusString ["dailyLog_" + yyyymmdd] == string.Empty ? "0" : userStatusString ["dailyLog_" + yyyymmdd]);
		BigInteger valDaily = damageDaily + addDamage;
		
		if (valDaily.ToString ().Length >= 72) {
			//BigIntegerの最大値72桁にしておく
			valDaily = new BigInteger ("999999999999999999999999999999999999999999999999999999999999999999999999");
		}
		userStatusString ["dailyLog_" + yyyymmdd] = valDaily.ToString ();
		
		//全体の記録も保存しておく
		BigInteger damageGlobal = new BigInteger (userStatusString ["globalTotalDamage"] == string.Empty ? "0" : userStatusString ["globalTotalDamage"]);
		// The all-time total takes the same addition and 72-digit cap as the daily entry.
		BigInteger valGlobal = damageGlobal + addDamage;
		
		if (valGlobal.ToString ().Length >= 72) {
			//BigIntegerの最大値72桁にしておく
			valGlobal = new BigInteger ("999999999999999999999999999999999999999999999999999999999999999999999999");
		}
		userStatusString ["globalTotalDamage"] = valGlobal.ToString ();
		
	}
	
	/// <summary>
	/// 今までの合計ポイントの記録の取得
	/// </summary>
	public static BigInteger GetGlobalLog ()
	{
		return new BigInteger (userStatusString ["globalTotalDamage"] == string.Empty ? "0" : userStatusString ["globalTotalDamage"]);
	}

	/// <summary>
	/// 合計ポイントのログを取得
	/// </summary>
	public static BigInteger GetDailyLog (string Ymd)
	{
		// Returns zero for any day with no stored entry.
		return new BigInteger (userStatusString ["dailyLog_" + Ymd] == string.Empty ? "0" : userStatusString ["dailyLog_" + Ymd]);
	}
	
	/// <summary>
	/// 現在の合計ポイントをファイルより取得します
	/// </summary>
	/// <returns>The total gold.</returns>
	public static string LoadTotalGold ()
	{
		return userStatusString ["totalPoint"];;
	}
	
	/// <summary>
	/// 現在の自動攻撃の時間を取得
	/// </summary>
	/// <returns>The auto attack time.</returns>
	public static float GetAutoAttackTime ()
	{
		// Stored as an int and returned as a float, which SaveTotalGold casts back to int for the
		// notification delay.
		return userStatusInt ["autoAttackTime"];
	}
	
	/// <summary>
	/// 自動攻撃の時間をあげます
	/// </summary>
	public static void UpAutoAttackTime (int upSecond)
	{
		// Raising this value lengthens both the offline reward cap and the notification delay.
		userStatusInt ["autoAttackTime"] += upSecond;
	}
	
	/// <summary>
	/// アプリ終了の時のポイントを取得します
	/// </summary>
	public static void GetApplicationDownPoint ()
	{
		// Later calls in the same run return at once because the flag below is set before any
		// reward is worked out.
		if (applicationDownPointGot) {
			return; //一度起動したときは何もしない。
		}
		
		applicationDownPointGot = true;
		
		// A save with no recorded lastSaveTime pays no offline reward.
		if (userStatusInt ["lastSaveTime"] == 0){
			return;//0だった場合は古いセーブデータのため。
	}

		// A device clock set backwards gives a negative diffTime, which pays nothing.
		int diffTime = (Utils.GetUnixTime () - userStatusInt ["lastSaveTime"]);
		
		// The elapsed seconds are clamped to the range 0 to autoAttackTime. Example: with
		// lastSaveTime 1000, now 1600 and autoAttackTime 1800, val is 600; if now were 5000, val
		// would be 1800.
		int val = diffTime;
		if (val < 0)
			val = 0;
		if (val > userStatusInt["autoAttackTime"])
			val = userStatusInt ["autoAttackTime"];
		
		// The reward is points per second times the clamped seconds. For example, 5 per second
		// over 600 seconds gives 3000.
		BigInteger totalPPS = BattleMemberController.GetTotalPPS();
		BigInteger Point = totalPPS * val;
		
		if (Point.ToString ().Length >= 72) {
			//BigIntegerの最大値72桁にしておく
			Point = new BigInteger ("999999999999999999999999999999999999999999999999999999999999999999999999");
		}
		// Overwrites welcomeGold, so enemy treasure added to it before this call is lost from the
		// summary.
		welcomeGold = Point;
		
		// The same amount goes to the point counter, to the current and stage damage, and to the
		// daily and all-time logs.
		Counter.AddTotalPoint(Point);
		SetDamage (Point);
		SaveDailyLog (Point);
	}

	/// <summary>
	/// ダブルタップレベルの取得
	/// </summary>
	/// <returns>The double tap level.</returns>			
	public static int GetDoubleTapLevel ()
	{
		return userStatusInt ["doubleTapLevel"];
	}
	
	/// <summary>
	/// ダブルタップレベルを１上げます
	/// </summary>
	public static void UpDoubleTapLevel ()
	{
		userStatusInt ["doubleTapLevel"]++;
	}

	/// <summary>
	/// ダブルタップレベルに応じた効果の取得
	/// </summary>
	/// <returns></returns>
	public static int GetDoubleTapEffect ()
	{
		// Maps level to a multiplier: 1 gives 1, 2 gives 2, 3 gives 4 and 4 gives 8. Any other
		// level is returned unchanged.
		int doubleTapLevel = userStatusInt ["doubleTapLevel"];
		if (userStatusInt ["doubleTapLevel"] == 3) {
			doubleTapLevel = 4;
		} else if (userStatusInt ["doubleTapLevel"] == 4) {
			doubleTapLevel = 8;
		}
		return doubleTapLevel;
	}

	/// <summary>
	/// 広告モードの取得
	/// </summary>
	/// <returns>The off ad mode.</returns>
	public static bool GetOffAdFlag ()
	{
		return userStatusBool ["OffAd"];
	}
	
	/// <summary>
	/// 広告をOFFにします
	/// </summary>
	public static void SetOffAdFlag ()
	{
		userStatusBool ["OffAd"] = true;
	}

	//ここから冒険部

	/// <summary>
	/// 現在プレイ中のステージを取得
	/// </summary>
	/// <returns>The playing stage identifier.</returns>
	public static int GetPlayingStageId ()
	{
		// Besides reading the stage, this method changes the save: a stage above 31 is reset to 1,
		// and the value it returns is always written back.
		int playingStageId = userStatusInt ["playingStage"];
		
		if (playingStageId > 31) {
			playingStageId = 1;
		}
		
		// On the first playthrough, reaching stage 31 counts as a game clear; SetGameClearCountUp
		// also stores stage 1.
		if (GetGameClearCount () == 0 && playingStageId == 31) {
			SetGameClearCountUp ();
			playingStageId = 1;
		}
		
		userStatusInt ["playingStage"] = playingStageId;
		return playingStageId;	
	}
	
	/// <summary>
	/// 現在クリアーしたステージを取得
	/// </summary>
	/// <returns>The clear stage identifier.</returns>
	public static int GetClearStageId ()
	{
		return userStatusInt ["clearStage"];
	}
	
	/// <summary>
	/// 現在の敵の数を取得
	/// </summary>
	/// <returns>The clear enemy count.</returns>
	public static int GetClearEnemyCount ()
	{
		// The enemy index wraps to 0 once it reaches the number of enemies in the playing stage.
		// For example, with 5 enemies a stored count of 5 is reset to 0 and saved.
		int clearEnemyCount = userStatusInt ["clearEnemy"];
		StageSetting.RealStageData playingStageData = StageSetting.GetPlayingStageData ();
		
		if (clearEnemyCount >= playingStageData.enemy.Length) {
			clearEnemyCount = 0;
			userStatusInt ["clearEnemy"] = 0;
		}
		return clearEnemyCount;
	}
	
	/// <summary>
	/// 現在の敵の数をあげます
	/// </summary>
	public static void UpClearEnemyCount ()
	{		
		userStatusInt ["clearEnemy"]++;
	}

	/// <summary>
	/// 現在のダメージを取得
	/// </summary>
	/// <returns>The damage.</returns>
	public static BigInteger GetDamage ()
	{
		// Damage dealt in the current fight, as opposed to the stage total kept under
		// "stageDamage".
		return new BigInteger (userStatusString ["damage"] == string.Empty ? "0" : userStatusString ["damage"]);			
	}
	
	/// <summary>
	/// クリアーまでの現在のダメージを取得
	/// </summary>
	/// <returns>The stage total damage.</returns>
	public static BigInteger GetStageTotalDamage ()
	{
		return new BigInteger (userStatusString ["stageDamage"] == string.Empty ? "0" : userStatusString ["stageDamage"]);
	}

	/// <summary>
	/// ステージのクリアー判定を行います
	/// </summary>
	public static void SetStageClear ()
	{
		// Records the stage just played as cleared, then advances. When the new stage goes past
		// StageSetting.stageSetting.Count it wraps to 1. For example, with a count of 31, stage 31
		// becomes 32 and then 1.
		userStatusInt ["clearStage"] = userStatusInt ["playingStage"];
		userStatusInt ["playingStage"]++;
		
		userStatusInt ["clearEnemy"] = 0;
		
		userStatusString ["damage"] = "0";
		userStatusString ["stageDamage"] = "0";
		
		if (userStatusInt ["playingStage"] > StageSetting.stageSetting.Count) {
			userStatusInt ["playingStage"] = 1;
		}
	}

	/// <summary>
	/// 共通のダメージを現在のダメージにプラスします
	/// </summary>
	public static void SetDamage (BigInteger addDamage)
	{
		//現在のダメージを取得
		BigInteger damage = GetDamage ();
		// Both the current damage and the stage total grow by the same amount.
		userStatusString ["damage"] = (damage + addDamage).ToString ();
		
		//ステージの合計ダメージを取得
		BigInteger stageTotalDamage = GetStageTotalDamage ();
		userStatusString ["stageDamage"] = (stageTotalDamage + addDamage).ToString ();
	}

	/// <summary>
	/// ダメージをマイナスにします
	/// </summary>
	/// <returns>The damage.</returns>
	public static BigInteger SetDamageMinus (BigInteger minusDamage)
	{
		//現在のダメージを取得
		BigInteger damage = GetDamage ();
		// Only the current damage is reduced, and the result is not floored, so it can drop below
		// zero. The new value is returned.
		userStatusString ["damage"] = (damage - minusDamage).ToString ();
		
		return damage - minusDamage;
	}

	/// <summary>
	/// ダメージを設定します
	/// </summary>
	public static void SetDamageFree (BigInteger damage)
	{
		userStatusString ["damage"] = damage.ToString ();
	}

	/// <summary>
	/// Filled by GetStageClearBonus for a clear-reward screen. The material array uses indices 1 to
	/// 5.
	/// </summary>
	public static StageSetting.RealStageData clearStageData;
	public static BigInteger clearBonusGold = new BigInteger ("0");
	public static int[] clearBonusmaterial = new int[6];

	/// <summary>
	/// クリアーボーナスを取得します
	/// </summary>
	public static void GetStageClearBonus ()
	{
		// Reads the playing stage, so the bonus belongs to the cleared stage only if this runs
		// before SetStageClear moves playingStage on. It can also change the stage through
		// GetPlayingStageId.
		clearStageData = StageSetting.GetPlayingStageData ();
		clearStageNumber = GetPlayingStageId ();
		// The clear count plus one, captured before any change to the count.
		gameClearCount_chache = GetGameClearCount () + 1;
		
		clearBonusGold = new BigInteger ("0");
		clearBonusmaterial = new int[6];
		
		// Gold bonuses also go into the daily and all-time logs. Material bonuses only add to the
		// stored material counts.
		foreach (StageSetting.treasureSetting t in clearStageData.clearBonus) {
			switch (t.type) {
			case StageSetting.TreasureType.Gold:			
				Counter.AddTotalPoint (t.count);
				SaveDailyLog (t.count);
				
				clearBonusGold += t.count;
				break;
			case StageSetting.TreasureType.Material1:
				// The count is turned into an int through its string form, so it must fit in an
				// int for int.Parse to succeed.
				haveMaterialCount [1] += int.Parse (t.count.ToString ());
				clearBonusmaterial [1] += int.Parse (t.count.ToString ());
				break;
			case StageSetting.TreasureType.Material2:
				haveMaterialCount [2] += int.Parse (t.count.ToString ());
				clearBonusmaterial [2] += int.Parse (t.count.ToString ());
				break;
			case StageSetting.TreasureType.Material3:
				haveMaterialCount [3] += int.Parse (t.count.ToString ());
				clearBonusmaterial [3] += int.Parse (t.count.ToString ());
				break;
			case StageSetting.TreasureType.Material4:
				haveMaterialCount [4] += int.Parse (t.count.ToString ());
				clearBonusmaterial [4] += int.Parse (t.count.ToString ());
				break;
			case StageSetting.TreasureType.Material5:
				haveMaterialCount [5] += int.Parse (t.count.ToString ());
				clearBonusmaterial [5] += int.Parse (t.count.ToString ());
				break;
			}
		}
	}

	/// <summary>
	/// 敵を倒したときに宝を取得します
	/// </summary>
	/// <param name="treasureSetting">Treasure setting.</param>
	public static void GetEnemyTreasure (StageSetting.treasureSetting treasureSetting)
	{
		
		// A null treasure means the enemy drops nothing.
		if (treasureSetting == null) {
			return;
		}
		
		switch (treasureSetting.type) {
		case StageSetting.TreasureType.Gold:
			Counter.AddTotalPoint (treasureSetting.count);
			// Unlike a stage-clear bonus, enemy gold is not added to the daily log.
			welcomeGold += treasureSetting.count;
			break;
		case StageSetting.TreasureType.Material1:
			haveMaterialCount [1] += int.Parse (treasureSetting.count.ToString ());
			welcomeMaterial [1] += int.Parse (treasureSetting.count.ToString ());
			break;
		case StageSetting.TreasureType.Material2:
			haveMaterialCount [2] += int.Parse (treasureSetting.count.ToString ());
			welcomeMaterial [2] += int.Parse (treasureSetting.count.ToString ());
			break;
		case StageSetting.TreasureType.Material3:
			haveMaterialCount [3] += int.Parse (treasureSetting.count.ToString ());
			welcomeMaterial [3] += int.Parse (treasureSetting.count.ToString ());
			break;
		case StageSetting.TreasureType.Material4:
			haveMaterialCount [4] += int.Parse (treasureSetting.count.ToString ());
			welcomeMaterial [4] += int.Parse (treasureSetting.count.ToString ());
			break;
		case StageSetting.TreasureType.Material5:
			haveMaterialCount [5] += int.Parse (treasureSetting.count.ToString ());
			welcomeMaterial [5] += int.Parse (treasureSetting.count.ToString ());
			break;
		}
	}

	/// <summary>
	/// チュートリアルを見たかどうか
	/// </summary>
	public static bool IsLookedTutorial (int tutorialNumber)
	{
		// Each tutorial has its own key, for example "tutorialLooked3". An unset key reads as not
		// viewed.
		return userStatusBool ["tutorialLooked" + tutorialNumber];
	}
	
	/// <summary>
	/// チュートリアルを見たことを設定します
	/// </summary>
	public static void SetLookedTutorial (int tutorialNumber)
	{
		userStatusBool ["tutorialLooked" + tutorialNumber] = true;
	}
	
	/// <summary>
	/// 女神の強化素材の個数を取得します
	/// </summary>
	public static int GetMaterialCount (int materialId)
	{
		// A count above 100000000 is cut to 99999999 and saved. A count of exactly 100000000 is
		// returned unchanged.
		int haveCount = haveMaterialCount [materialId];
		
		if (haveCount > 100000000) {
			haveCount = 99999999;
			haveMaterialCount [materialId] = haveCount;
		}
		return haveCount;
	}
	
	/// <summary>
	/// 女神の為の素材を消費する
	/// </summary>
	public static void UseMaterial (int materialId, int useCount)
	{
		// Spending more than is held leaves the count at 0 instead of a negative number.
		haveMaterialCount [materialId] -= useCount;
		if (haveMaterialCount [materialId] < 0) {
			haveMaterialCount [materialId] = 0;
		}
	}
	
	//　ブースターが設定しているかどうか
	public static bool IsBoosterGet (int boosterId)
	{
		return boosterGet [boosterId];
	}
	
	//　ブースターの設定
	public static void SetBoosterGet (int boosterId)
	{
		boosterGet [boosterId] = true;
	}

	/// <summary>
	/// 角砂糖が使えるかどうか
	/// </summary>
	public static bool IsKakusanEnable ()
	{
		// Dates are compared as eight-digit yyyyMMdd integers, so a later day always compares
		// greater. A stored value of 0 means the boost is available.
		return userStatusInt["lastKakusanDate"] < int.Parse (System.DateTime.Now.ToString ("yyyyMMdd"));
	}
	
	/// <summary>
	/// 角砂糖ブーストの設定がしてあるか
	/// </summary>
	/// <returns></returns>
	public static bool IsKakusanBoostTreasure ()
	{
		return userStatusBool["kakusanTreasure"];
	}
	
	/// <summary>
	/// 角砂糖ブーストの報酬があるならその値を返します
	/// </summary>
	public static BigInteger GetKakusanBoostGold ()
	{
		return new BigInteger (userStatusString["kakusanGold"] == string.Empty ? "0" : userStatusString["kakusanGold"]);
	}
	
	/// <summary>
	/// 角砂糖ブーストをセットします
	/// </summary>
	public static void SetKakusanBoost ()
	{
		// Uses a day at most once: today's date is stored, and the pending gold grows by one hour
		// of income.
		userStatusInt["lastKakusanDate"] = int.Parse (System.DateTime.Now.ToString ("yyyyMMdd"));
		userStatusBool["kakusanTreasure"] = true;
		BigInteger kakusanGold = GetKakusanBoostGold ();
		// For example, 10 points per second gives 36000 more pending gold.
		BigInteger kakusanOneHourGold = BattleMemberController.GetTotalPPS () * (60 * 60); //PPH　つまり１時間分のポイント
		userStatusString["kakusanGold"] = (kakusanGold + kakusanOneHourGold).ToString ();
	}
	
	/// <summary>
	/// 角砂糖ブーストの報酬を受け取ります
	/// </summary>
	public static void GetKakusanBoostTreasure ()
	{
		// Clears the flag, pays the pending gold and resets it to "0", so the same boost cannot be
		// paid twice.
		userStatusBool["kakusanTreasure"] = false;
		Counter.AddTotalPoint (GetKakusanBoostGold ());
		userStatusString["kakusanGold"] = "0";
	}
	
	/// <summary>
	/// ５つ星レビューキャンペーンの判定
	/// </summary>
	public static bool FiveStarReviewTiming (string timing)
	{
		// The timing string becomes part of the key, giving one flag per review prompt.
		return userStatusBool["fiveStarReview" + timing];
	}
	
	/// <summary>
	/// ５つ星レビューをやったことを設定
	/// </summary>
	public static void SetFiveStarReviewed (string timing)
	{
		userStatusBool["fiveStarReview" + timing] = true;
	}
	
	/// <summary>
	/// クレジット画面を見て「次へ」を押したかどうか
	/// </summary>
	/// <returns></returns>
	public static bool IsOpeningViewed ()
	{
		return userStatusBool["openingViewed"];
	}
	
	/// <summary>
	/// クレジット画面を見て「次へ」を押した
	/// </summary>
	public static void SetOpeningViewed ()
	{
		userStatusBool["openingViewed"] = true;
	}
	
	/// <summary>
	/// クリアーした回数を取得します
	/// </summary>
	public static int GetGameClearCount ()
	{
		return userStatusInt["gameClearCount"];
	}
	
	/// <summary>
	/// クリアーした回数を増やします
	/// </summary>
	public static void SetGameClearCountUp ()
	{		
		// Each clear also sends the player back to stage 1.
		userStatusInt["gameClearCount"]++;
		userStatusInt["playingStage"] = 1;
	}

	/// <summary>
	/// 他プレイヤーに冒険にいっているかどうか
	/// </summary>
	public static bool IsAdventuring ()
	{
		return userStatusBool["adventuring"];
	}
	
	/// <summary>
	/// 新しく冒険に出ます
	/// </summary>
	public static void SetNewAdventure (AdventureSetting.AdventureSettingBase targetAdventure)
	{
		userStatusBool["adventuring"] = true;
		// The finish time is an absolute Unix time. For example, starting at time T with a time of
		// 3600 ends at T+3600.
		userStatusInt["adventureFinishTime"] = Utils.GetUnixTime () + targetAdventure.time;
		userStatusInt["adventureId"] = targetAdventure.id;
	}

	/// <summary>
	/// 現在行っている冒険が終了する時間を取得します
	/// </summary>
	public static int GetAdventureFinishTime ()
	{
		return userStatusInt["adventureFinishTime"];
	}
	
	/// <summary>
	/// 現在行っている冒険のクエストIDを取得します
	/// </summary>
	public static int GetAdventureId ()
	{
		return userStatusInt["adventureId"];
	}
	
	/// <summary>
	/// アドベンチャー中のフラグをfalseにします
	/// </summary>
	public static void FalseAdventuringFlag ()
	{
		userStatusBool["adventuring"] = false;
	}
	
	/// <summary>
	/// 冒険を即時終了させます
	/// </summary>
	public static void AdventuringForceFinish ()
	{
		// Sets the finish time to 0, which is earlier than any current Unix time.
		userStatusInt["adventureFinishTime"] = 0;		
	}

	/// <summary>
	/// 冒険報酬ゴールドを受け取った
	/// </summary>
	public static void ReceiveAdventureGold (BigInteger getGold)
	{
		// Overwrites adventureClearGold. ReceiveAdventureMaterial then adds any gold bonus to it,
		// so the total covers both only when this method runs first.
		adventureClearGold = getGold;
		Counter.AddTotalPoint (getGold);
	}
	
	
	public static BigInteger adventureClearGold = new BigInteger ("0");
	public static int[] adventureClearMaterial = new int[6];
	
	/// <summary>
	/// 冒険報酬素材を受け取った
	/// </summary>
	public static void ReceiveAdventureMaterial (StageSetting.treasureSetting[] clearBonus)
	{
		
		// Only the material summary is reset here; the gold summary carries over from
		// ReceiveAdventureGold.
		adventureClearMaterial = new int[6];
		
		foreach (StageSetting.treasureSetting t in clearBonus) {
			switch (t.type) {
			case StageSetting.TreasureType.Gold:			
				Counter.AddTotalPoint (t.count);
				
				adventureClearGold += t.count;
				break;
			case StageSetting.TreasureType.Material1:
				haveMaterialCount [1] += int.Parse (t.count.ToString ());
				adventureClearMaterial [1] += int.Parse (t.count.ToString ());
				break;
			case StageSetting.TreasureType.Material2:
				haveMaterialCount [2] += int.Parse (t.count.ToString ());
				adventureClearMaterial [2] += int.Parse (t.count.ToString ());
				break;
			case StageSetting.TreasureType.Material3:
				haveMaterialCount [3] += int.Parse (t.count.ToString ());
				adventureClearMaterial [3] += int.Parse (t.count.ToString ());
				break;
			case StageSetting.TreasureType.Material4:
				haveMaterialCount [4] += int.Parse (t.count.ToString ());
				adventureClearMaterial [4] += int.Parse (t.count.ToString ());
				break;
			case StageSetting.TreasureType.Material5:
				haveMaterialCount [5] += int.Parse (t.count.ToString ());
				adventureClearMaterial [5] += int.Parse (t.count.ToString ());
				break;
			}
		}
	}

	/// <summary>
	/// エフェクトがXYで飛ぶかどうか
	/// </summary>
	public static bool IsTopEffectEnable ()
	{
		// The flag is stored inverted as "topEffectDisable", so an unset key means the effect is
		// on.
		return userStatusBool ["topEffectDisable"] ? false : true;
	}
	
	/// <summary>
	/// エフェクトがXYで飛ぶかどうかを設定
	/// </summary>
	public static void SetTopEffectEnable (bool flag)
	{
		// Writes the inverse of the wanted state to keep the inverted storage.
		userStatusBool ["topEffectDisable"] = flag ? false : true;
	}
	
	/// <summary>
	/// エフェクトが強化で飛ぶかどうか
	/// </summary>
	public static bool IsPowerUpEffectEnable ()
	{
		return userStatusBool ["powerUpEffectDisable"] ? false : true;
	}
	
	/// <summary>
	/// エフェクトが強化で飛ぶかを設定
	/// </summary>
	public static void SetPowerUpEffectEnable (bool flag)
	{
		userStatusBool ["powerUpEffectDisable"] = flag ? false : true;
	}
	
	
	#region ブースター

	//　ブースター有効時間
	public static int GetBoosterEffective (int girlId)
	{
		return boosterEffective [girlId];
	}
	
	//　ブースターの設定
	public static void AddBoosterEffective (int girlId, int upPoint)
	{
		boosterEffective [girlId] += upPoint;
		// Booster time is capped at 1000000000. Any call that reaches the cap also pays total
		// points per second times 1093.
		if (boosterEffective [girlId] > 1000000000) {
			boosterEffective [girlId] = 1000000000;
			Counter.AddTotalPoint (BattleMemberController.GetTotalPPS () * 1093);
		}
	}
	
	//　ブースターの償却
	public static void MinusBoosterEffective (int girlId, int minusPoint)
	{
		// Booster time never goes below 0.
		boosterEffective [girlId] -= minusPoint;
		if (boosterEffective [girlId] < 0) {
			boosterEffective [girlId] = 0;
		}
	}
	
	#endregion
	
	#region レイドボス
	
	/// <summary>
	/// レイドボスステータスbool型セーブ値の設定
	/// </summary>
	public static void SetRaidBossStatusBool (string key, bool value)
	{
		raidBossStatusBool [key] = value;
	}
	
	/// <summary>
	/// レイドボスステータスbool型セーブ値の取得
	/// </summary>
	public static bool GetRaidBossStatusBool (string key)
	{
		return raidBossStatusBool [key];
	}
	
	/// <summary>
	/// レイドボスステータスint型セーブ値の設定
	/// </summary>
	public static void SetRaidBossStatusInt (string key, int value)
	{
		raidBossStatusInt [key] = value;
	}
	
	/// <summary>
	/// レイドボスステータスint型セーブ値の取得
	/// </summary>
	public static int GetRaidBossStatusInt (string key)
	{
		return raidBossStatusInt [key];
	}
	
	/// <summary>
	/// レイドボスステータスstring型セーブ値の設定
	/// </summary>
	public static void SetRaidBossStatusString (string key, string value)
	{
		raidBossStatusString [key] = value;
	}
	
	/// <summary>
	/// レイドボスステータスstring型セーブ値の取得
	/// </summary>
	public static string GetRaidBossStatusString (string key)
	{
		return raidBossStatusString [key];
	}
	
	
	/// <summary>
	/// 応援されたデータをセーブデータから返します
	/// </summary>
	public static List<RaidBoss.RaidBossInformationBase> GetRequestAirFriend ()
	{
		List<RaidBoss.RaidBossInformationBase> requestData = new List<RaidBoss.RaidBossInformationBase> ();
		
		// Reads slots 0 to 4 and returns the records that parse. A slot that is empty, has the
		// wrong field count or has an empty id is skipped but kept.
		for (int i = 0; i <= 4; i++) {
			RaidBoss.RaidBossInformationBase raidBossData = new RaidBoss.RaidBossInformationBase ();
			
			if (requestFromAirFriend [i] == string.Empty) {
				continue;
			}
			
			string[] sBuffer = requestFromAirFriend [i].Split (',');
			
			// SaveAirRequestData writes 110 comma-terminated fields, so Split gives 111 parts, the
			// last one empty. Only records saved with exactly 10 helpers match this count.
			if (sBuffer.Length != 111) {
				continue;
			}
			
			if (sBuffer [0] == string.Empty) {
				continue;
			}
			
			// Empty numeric owner fields become "0" so the parses below do not fail on them.
			sBuffer[2] = sBuffer[2] != string.Empty ? sBuffer[2] : "0"; 
			sBuffer[3] = sBuffer[3] != string.Empty ? sBuffer[3] : "0"; 
			sBuffer[4] = sBuffer[4] != string.Empty ? sBuffer[4] : "0"; 
			sBuffer[5] = sBuffer[5] != string.Empty ? sBuffer[5] : "0"; 
			sBuffer[6] = sBuffer[6] != string.Empty ? sBuffer[6] : "0"; 
			sBuffer[7] = sBuffer[7] != string.Empty ? sBuffer[7] : "0"; 
			
			try {
				raidBossData.id = int.Parse (sBuffer [0]);
				raidBossData.ownerUUID = sBuffer [1];
				raidBossData.ownerAttackCount = int.Parse (sBuffer [2]);
				raidBossData.ownerTotalDamage = new BigInteger (sBuffer [3]);
				raidBossData.bossLevel = int.Parse (sBuffer [4]);
				raidBossData.finishTime = int.Parse (sBuffer [5]);
				raidBossData.isRankingPointSent = int.Parse (sBuffer [6]);
				raidBossData.campaignId = int.Parse (sBuffer [7]);
				// The prize id is the boss id. Gacha points grow with boss level: level 1 gives
				// 200 and level 6 gives 220.
				raidBossData.prizeId = raidBossData.id;
				raidBossData.prizeGachaPoint = 200 + ((raidBossData.bossLevel - 1) * 4);

				raidBossData.helper = new RaidBoss.HelperBase[10];
				for (int j = 0; j < 10; j++) {
					// Helper j's ten fields start at (j+1)*10: UUID, then attack count at +1,
					// damage at +2 and attack time at +3. For example, helper 2 uses fields 30 to
					// 33.
					sBuffer[(j + 1) * 10 + 1] = sBuffer[(j + 1) * 10 + 1] != string.Empty ? sBuffer[(j + 1) * 10 + 1] : "0"; 
					sBuffer[(j + 1) * 10 + 2] = sBuffer[(j + 1) * 10 + 2] != string.Empty ? sBuffer[(j + 1) * 10 + 2] : "0"; 
					sBuffer[(j + 1) * 10 + 3] = sBuffer[(j + 1) * 10 + 3] != string.Empty ? sBuffer[(j + 1) * 10 + 3] : "0"; 
					
					raidBossData.helper [j] = new RaidBoss.HelperBase ();
					raidBossData.helper [j].UUID = sBuffer [(j + 1) * 10];
					raidBossData.helper [j].airAttackTime = int.Parse (sBuffer [(j + 1) * 10 + 3]);
					
					// Helper 0 keeps its stored count and damage. Other helpers count as one
					// attack with their stored damage only if their attack time is set, not later
					// than the current time and not later than the boss's finish time.
					if (j != 0) {
						if (raidBossData.helper [j].airAttackTime != 0
							&& raidBossData.helper [j].airAttackTime <= Utils.GetUnixTime_JP ()
							&& raidBossData.helper [j].airAttackTime <= raidBossData.finishTime ){
							raidBossData.helper [j].totalDamage = new BigInteger (sBuffer [(j + 1) * 10 + 2]);
							
							raidBossData.helper [j].attackCount = 1;
							
						} else {
							//UserDataに保存されてるものはダメージ0扱い
							raidBossData.helper [j].totalDamage = new BigInteger ("0");
							raidBossData.helper [j].attackCount = 0;
						}
					} else {
						// Helper 0 takes both its attack count and its damage straight from the
						// saved fields.
						raidBossData.helper [j].totalDamage = new BigInteger (sBuffer [(j + 1) * 10 + 2]);
						raidBossData.helper [j].attackCount = int.Parse (sBuffer [(j + 1) * 10 + 1]);
					}
				}
				
				requestData.Add (raidBossData);
				
			} catch (Exception e) {
				// A record that fails to parse is erased from its slot and left out of the
				// returned list.
				requestFromAirFriend [i] = string.Empty; //データを削除しておく
				Debug.Log (e);
			}
		}
		
		//列を返す。
		return requestData;
	}
	
	/// <summary>
	/// 新規応援ボス
	/// </summary>
	public static void SaveNewAirRequest (RaidBoss.RaidBossInformationBase newRequest)
	{
		// Reading first also clears any slots that fail to parse. With five valid records the new
		// request is dropped; otherwise every record is rewritten through SaveAirRequestData.
		List<RaidBoss.RaidBossInformationBase> requestData = GetRequestAirFriend ();
		
		if (requestData.Count >= 5) {
			return;
		}
		
		requestData.Add (newRequest);
		
		SaveAirRequestData (requestData);
	}
	
	/// <summary>
	/// ボス撃破済みの応援ボスデータを削除
	/// </summary>
	public static void DeleteAirRequest (int requestId)
	{
		// Blanks every slot whose id matches. The remaining records stay in their slots until the
		// next SaveAirRequestData packs them.
		for (int i = 0; i <= 4; i++) {
			if (requestFromAirFriend [i] == string.Empty) {
				continue;
			}
			
			string[] sBuffer = requestFromAirFriend [i].Split (',');
			
			if (sBuffer.Length != 111) {
				continue;
			}
			
			if (sBuffer [0] == string.Empty) {
				continue;
			}
			
			if (int.Parse (sBuffer [0]) == requestId) {
				requestFromAirFriend [i] = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// 　応援依頼者にランキングポイントを送ります
	/// </summary>
	public static void SendAirRequestRankingPoint (int requestId)
	{
		
		List<RaidBoss.RaidBossInformationBase> requestData = GetRequestAirFriend ();
		
		// Only the first record with a matching id is used. It sends half of its gacha points as
		// ranking points; for example, 220 sends 110.
		for (int i = 0; i < requestData.Count; i++) {
			if (requestData [i].id != requestId) {
				continue;
			}
			
			//応援の要請に来てくれた方にはガチャ報酬の半分ランキングポイントをプレゼント
			RaidBossSetting.API_AddRankingPoint (requestData [i].prizeGachaPoint / 2, requestData [i].campaignId, () => {});
			break;
		}
	}
	
	/// <summary>
	/// 応援データをセーブします
	/// </summary>
	public static void SaveAirRequestData (List<RaidBoss.RaidBossInformationBase> requestData)
	{
		// All five slots are cleared first, then valid records are packed from slot 0 in list
		// order.
		requestFromAirFriend [0] = string.Empty;
		requestFromAirFriend [1] = string.Empty;
		requestFromAirFriend [2] = string.Empty;
		requestFromAirFriend [3] = string.Empty;
		requestFromAirFriend [4] = string.Empty;
		
		int dataCount = 0;
		
		foreach (RaidBoss.RaidBossInformationBase raidBossData in requestData) {
			
			// A skipped record does not advance dataCount, so the next valid record overwrites
			// that slot.
			if (raidBossData.id == 0) {
				requestFromAirFriend [dataCount] = string.Empty;
				continue;
			}
			
			if (raidBossData.helper == null) {
				requestFromAirFriend [dataCount] = string.Empty;
				continue;
			}
			
			// Field layout: 0 id, 1 owner UUID, 2 attack count, 3 damage, 4 boss level, 5 finish
			// time, 6 ranking-sent flag, 7 campaign id, and 8 and 9 left empty.
			// GetRequestAirFriend reads the same positions.
			string str = string.Empty;
			str = str + raidBossData.id + ",";
			str = str + raidBossData.ownerUUID + ",";
			str = str + raidBossData.ownerAttackCount + ",";
			str = str + raidBossData.ownerTotalDamage + ",";
			str = str + raidBossData.bossLevel + ",";
			str = str + raidBossData.finishTime + ",";
			str = str + raidBossData.isRankingPointSent + ",";
			str = str + raidBossData.campaignId + ",";
			
			//9、１０個目のデータを空けておく
			str += ",";
			str += ",";
			
			// Each helper adds 10 fields: UUID, attack count, damage, attack time and six empty
			// fields. With 10 helpers the record reaches the 111 parts the reader expects.
			for (int i=0; i<raidBossData.helper.Length; i++) {
				str = str + raidBossData.helper [i].UUID + ",";
				str = str + raidBossData.helper [i].attackCount + ",";
				str = str + raidBossData.helper [i].totalDamage + ",";
				str = str + raidBossData.helper [i].airAttackTime + ",";
				
				//今後増やす可能性も考え4、5、6、7、8、9個目のデータを空けておく
				str += ",";
				str += ",";
				str += ",";
				str += ",";
				str += ",";
				str += ",";
			}
			
			requestFromAirFriend [dataCount] = str;
			dataCount++;
		}
	}
	
	/// <summary>
	/// content_name を取得する
	/// </summary>
	public static string getUserName ()
	{
		// The name is stored as Base64 of its UTF-16 bytes and decoded the same way here.
		string content_name = System.Text.Encoding.Unicode.GetString (System.Convert.FromBase64String (raidBossStatusString ["userName"]));

		return content_name;
	}
	
	/// <summary>
	/// content_name を保存する
	/// </summary>
	public static void saveUserName (string name)
	{
		if (name == string.Empty) {
			return;
		}
		
		// A name is saved only once: an empty name, or a name already stored, leaves the save
		// unchanged.
		if (raidBossStatusString ["userName"] != string.Empty) {
			return;
		}
		
		// Base64 keeps any commas or other characters in the name out of the raw stored string.
		raidBossStatusString ["userName"] = System.Convert.ToBase64String (System.Text.Encoding.Unicode.GetBytes (name));
		
		//名前一回しか変更できないので、初回のみすぐに名前の変更確認
		raidBossStatusInt["nextAirRequestTime"] = Utils.GetUnixTime_JP() + 1; //サーバーでは＋１秒だから
	}
	
	/// <summary>
	/// レイドボスガチャポイント
	/// </summary>
	public static void AddRaidBossGachaPoint (int getPoint)
	{
		raidBossStatusInt ["gachaPoint"] += getPoint;
	}
	
	/// <summary>
	/// レイドボスガチャポイント
	/// </summary>
	public static void UseRaidBossGachaPoint (int usePoint)
	{
		// Spending more points than are held leaves the balance at 0.
		raidBossStatusInt ["gachaPoint"] -= usePoint;
		
		if (raidBossStatusInt ["gachaPoint"] < 0) {
			raidBossStatusInt ["gachaPoint"] = 0;
		}
	}
	
	/// <summary>
	/// レイドボス召喚を購入
	/// </summary>
	public static void BuyRaidBossSummon (int summonNumber)
	{
		raidBossStatusInt ["common" + summonNumber + "Level"]++;
		
		// Each summon level rises by one per purchase, up to 3. Buying at level 3 leaves it at 3.
		if (raidBossStatusInt ["common" + summonNumber + "Level"] > 3) {
			//３以上にはあげられない
			raidBossStatusInt ["common" + summonNumber + "Level"] = 3;
		}
	}
	
	/// <summary>
	/// レイドボスアイテムを購入
	/// </summary>
	public static void BuyRaidBossItem (int itemNumber)
	{
		raidBossStatusInt ["item" + itemNumber + "Level"]++;
		
		// Item levels follow the same cap of 3 as summons.
		if (raidBossStatusInt ["item" + itemNumber + "Level"] > 3) {
			//３以上にはあげられない
			raidBossStatusInt ["item" + itemNumber + "Level"] = 3;
		}
	}
	
	/// <summary>
	/// レイドボスガチャの報酬取得処理
	/// </summary>
	public static void ReceiveRaidBossPrize (RaidBoss.RaidBossPrizeSettingBase prizeData)
	{
		// Gold prizes pay total points per second times goldSecond, and booster prizes add time to
		// the target girl. Other prize types are only recorded.
		switch (prizeData.type) {
		case RaidBoss.RaidBossPrizeType.Gold://ゴールド報酬
			Counter.AddTotalPoint (BattleMemberController.GetTotalPPS () * prizeData.goldSecond);
			break;
		case RaidBoss.RaidBossPrizeType.Booster://ブースター報酬
			AddBoosterEffective (prizeData.boosterTarget, prizeData.boosterEffective);
			break;
		}
		// Every prize, whatever its type, is added to the in-memory list.
		receivedRaidBossGacha.Add (prizeData);
	}
	
	public static void AddRaidBossGachaUseCount (int campaignId)
	{
		// Counts are kept per campaign id.
		raidBossGachaUseCount [campaignId]++;
	}
	
	public static int GetRaidBossGachaUseCount (int campaignId)
	{
		return raidBossGachaUseCount [campaignId];
	}
	#endregion
	
	#region デバッグ機能
	//　デバッグ機能
	public static void Debug_ResetAll ()
	{
		//数値を初期化
		userStatusString ["totalPoint"] = "0";
		// Restores the same number defaults that Initialize writes on first run.
		userStatusInt ["autoAttackTime"] = 1800;
		userStatusInt ["doubleTapLevel"] = 1;
		
		//女性を初期化
		for (int i=1; i <= GirlSetting.GirlId.maxId; i++) {
			girlLevel [i] = 0;
			girlLimitOverLevel [i] = 0;
		}
		
		// The booster store is emptied and then fetched again by its name.
		RaidBossBonus.DeleteAll ();
		boosterGet.DeleteAll ();
		boosterGet = SavableBool.GetInstance("boosterGet");
		
		// After all levels are set to 0, the starting girl is owned again.
		girlLevel [GirlSetting.GirlId.Hat01] = 1;
		
		//スタージョを序章の最初まで戻す
		userStatusInt ["playingStage"] = 1;
		userStatusInt ["clearEnemy"] = 0;
		userStatusString ["damage"] = "0";
		userStatusString ["stageDamage"] = "0";
		userStatusInt ["gameClearCount"] = 0;
		
		//素材を初期化
		haveMaterialCount [1] = 0;
		haveMaterialCount [2] = 0;
		haveMaterialCount [3] = 0;
		haveMaterialCount [4] = 0;
		haveMaterialCount [5] = 0;
		
		ketaOver [39] = false;
		ketaOver [51] = false;
		ketaOver [63] = false;
		
		//ブースターを初期化
		for (int i=0; i<=20; i++) {
			// Booster ids 0 to 20 are reset.
			boosterEffective [i] = 0;
		}

		//レイドボスガチャ系
		raidBossStatusInt ["common1Level"] = 0;
		raidBossStatusInt ["common2Level"] = 0;
		raidBossStatusInt ["item1Level"] = 0;
		raidBossStatusInt ["item2Level"] = 0;
		raidBossStatusInt ["item3Level"] = 0;
		raidBossStatusInt ["item4Level"] = 0;
		raidBossStatusInt ["item5Level"] = 0;
		raidBossStatusInt ["item6Level"] = 0;	
		// Only the current campaign's gacha count is reset.
		raidBossGachaUseCount [RaidBossSetting.currentCampaignId] = 0;
		
		// Girl data is reloaded last, after every stored value has been reset.
		BattleMemberController.ReloadAllGirlData ();
	}

	
	/// <summary>
	/// 全種類お女神さまと限界突破と買っておく
	/// </summary>
	public static void Debug_AutoBuy ()
	{
		// Buys new girls first, then limit-overs, then level-ups.
		Debug_GetBuyableCharacter ();
		Debug_LimitOverIsAble ();

		int count = 0;
		// Each successful pass buys one level-up. The loop stops when nothing more can be bought,
		// or after 501 purchases.
		while (Debug_GetUpableLevel ()) {
			count++;
			if (count > 500) {
				break;
			}
		}
		BattleMemberController.ReloadAllGirlData ();
	}
	
	/// <summary>
	/// 女神を購入する
	/// </summary>
	public static void Debug_GetBuyableCharacter ()
	{
		// BuyList holds the unowned girls that are not event characters. EnableBuyList holds the
		// same girls ordered from highest first cost down.
		List<GirlSetting.RealGirlData> BuyList = new List<GirlSetting.RealGirlData> ();
		List<GirlSetting.RealGirlData> EnableBuyList = new List<GirlSetting.RealGirlData> ();
		
		for (int i=1; i <= GirlSetting.GirlId.maxId; i++) {
			//イベントキャラは無視
			if(GirlSetting.IsExCharacter(i)){
				continue;
			}
			
			if (girlLevel [i] != 0) {
				continue;
			}
			
			BuyList.Add (GirlSetting.GetRealGirlData (i));
		}
		
		if (BuyList.Count == 0) {
			return;
		}
		
		// Each pass picks the costliest girl not yet in EnableBuyList. For example, costs 10, 5
		// and 30 are ordered 30, 10, 5.
		for(int j=1; j<=BuyList.Count; j++){
			GirlSetting.RealGirlData max = new GirlSetting.RealGirlData();
			max.firstCost = 0;
			
			foreach(GirlSetting.RealGirlData girl in BuyList){
				if (max.firstCost < girl.firstCost) {
					if(EnableBuyList.IndexOf(girl) != -1){
						continue;
					}
					
					max = girl;
				}
			}
			EnableBuyList.Add(max);
		}
		
		// Going from the most expensive down, each girl still affordable after the earlier
		// purchases is bought.
		foreach(GirlSetting.RealGirlData data in EnableBuyList){
			if (!Counter.IsBuyable (data.firstCost)) {
				continue;
			}
			
			Counter.UseTotalPoint (data.firstCost);
			BuyNewGirl (data.id);
		}
	}
	
	public static void Debug_LimitOverIsAble ()
	{
		// Lists owned girls at max level that allow a limit-over, orders them by limit-over cost
		// from highest down, and buys each one still affordable.
		List<GirlSetting.RealGirlData> AbleList = new List<GirlSetting.RealGirlData> ();
		List<GirlSetting.RealGirlData> EnableBuyList = new List<GirlSetting.RealGirlData> ();
		
		//レベルアップ可能な子を列挙
		for (int i=1; i <= GirlSetting.GirlId.maxId; i++) {
			//イベントキャラは無視
			if(GirlSetting.IsExCharacter(i)){
				continue;
			}
			
			//持ってない
			if (girlLevel [i] == 0) {
				continue;
			}
			
			GirlSetting.RealGirlData haveGirlData = GirlSetting.GetRealGirlData (i);
			
			//最大レベルじゃない
			if (haveGirlData.level != haveGirlData.maxLevel) {
				continue;
			}
			
			//LimitOverできない
			if (!haveGirlData.enableLimitOver) {
				continue;
			}
			
			AbleList.Add (GirlSetting.GetRealGirlData (i));
		}
		
		if (AbleList.Count == 0) {
			return;
		}
		
		// Uses the same highest-first selection as Debug_GetBuyableCharacter, here by
		// limitOverCost.
		for(int j=1; j<=AbleList.Count; j++){
			GirlSetting.RealGirlData max = new GirlSetting.RealGirlData();
			max.limitOverCost = 0;
			
			foreach(GirlSetting.RealGirlData girl in AbleList){
				if (max.limitOverCost < girl.limitOverCost) {
					if(EnableBuyList.IndexOf(girl) != -1){
						continue;
					}
					
					max = girl;
				}
			}
			EnableBuyList.Add(max);
		}
		
		//購入可能から可能な限り買う
		foreach(GirlSetting.RealGirlData data in EnableBuyList){
			if (!Counter.IsBuyable (data.limitOverCost)) {
				continue;
			}
			
			Counter.UseTotalPoint (data.limitOverCost);
			SetGirlLimitOver (data.id);
		}
	}

	public static bool Debug_GetUpableLevel ()
	{
		// Lists owned girls below max level and orders them by next-level cost from highest down.
		// At most one level is bought per call.
		List<GirlSetting.RealGirlData> AbleList = new List<GirlSetting.RealGirlData> ();
		List<GirlSetting.RealGirlData> EnableBuyList = new List<GirlSetting.RealGirlData> ();
		
		//レベルアップ可能な子を列挙
		for (int i=1; i <= GirlSetting.GirlId.maxId; i++) {
			//イベントキャラは無視
			if(GirlSetting.IsExCharacter(i)){
				continue;
			}
			
			//持ってない
			if (girlLevel [i] == 0) {
				continue;
			}
			
			GirlSetting.RealGirlData haveGirlData = GirlSetting.GetRealGirlData (i);
			
			//最大レベル
			if (haveGirlData.level == haveGirlData.maxLevel) {
				continue;
			}
			
			AbleList.Add (haveGirlData);
		}
		
		if (AbleList.Count == 0) {
			return false;
		}
		
		// Orders by nextLevelCost, highest first, using the same selection as the other debug
		// buyers.
		for(int j=1; j<=AbleList.Count; j++){
			GirlSetting.RealGirlData max = new GirlSetting.RealGirlData();
			max.nextLevelCost = 0;
			
			foreach(GirlSetting.RealGirlData girl in AbleList){
				if (max.nextLevelCost < girl.nextLevelCost) {
					if(EnableBuyList.IndexOf(girl) != -1){
						continue;
					}
					
					max = girl;
				}
			}
			EnableBuyList.Add(max);
		}
		
		//購入可能から可能な限り買う
		foreach(GirlSetting.RealGirlData data in EnableBuyList){
			// Returns true after buying the first affordable level, and false when none is
			// affordable, which ends the loop in Debug_AutoBuy.
			if (!Counter.IsBuyable (data.nextLevelCost)) {
				continue;
			}
			
			Counter.UseTotalPoint (data.nextLevelCost);
			SetGirlLevelUp (data.id);
			return true; //だめでも終了
		}
		return false;
	}
	#endregion
}
