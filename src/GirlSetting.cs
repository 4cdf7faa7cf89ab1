/*
 * Builds a character's current combat and cost figures by combining fixed per-character settings
 * with the player's saved level, boosters and raid bonuses. Initialize calls SetGirlBaseData, and
 * every lookup indexes girlBaseData, first by character id and then by limit-over level.
 * GetRealGirlData parses that entry's string numbers into BigInteger, applies levels, boosters and
 * attack cycle, and works out the next level-up cost. It reads and extends levelUpCostCache, which
 * is shared across calls. Raid bonus flags are applied last, multiplying attack values and, for
 * some characters, replacing their look and name.
 */
using System.Collections.Generic;
using ScottGarland;

public partial class GirlSetting
{
	/// <summary>
	/// Character ids run from 1 to 25, and maxId equals the highest id.
	/// </summary>
	public class GirlId
	{
		public static int Hat01				= 1;
		public static int Grape				= 2;
		public static int KnightHeart01		= 3;
		public static int Hammer01			= 4;
		public static int Gunner01			= 5;
		public static int Shizuku01			= 6;
		public static int Magician01		= 7;
		public static int Rabbit			= 8;
		public static int Cat01				= 9;
		public static int Melon				= 10;
		public static int KnightDia01		= 11;
		public static int KnightSpade01		= 12;
		public static int Fork01			= 13;
		public static int Lightsaber01		= 14;
		public static int Manami01			= 15;
		public static int Egg01				= 16;
		public static int KnightWhite01		= 17;
		public static int Yuzuki01			= 18;
		public static int QueenRed01		= 19;
		public static int QueenWhite01		= 20;
		public static int Sakura_wr			= 21;
		public static int Kyouka_red		= 22;
		public static int Minami_cat		= 23;
		public static int Sanae_bo			= 24;
		public static int Charlotte_ali		= 25;
		public static int maxId				= 25;
	}

	/// <summary>
	/// A fresh snapshot built by GetRealGirlData on each call, so changing one does not touch the
	/// stored settings or other snapshots.
	/// </summary>
	public class RealGirlData
	{
		public int								id;
		public string							fileName;
		public int								level;
		public int								limitOverLevel;
		public BigInteger						attackPerSecond;
		public BigInteger						realAttack;
		public BigInteger						upAttack;
		public int								itemAttackEffective;
		public int								itemAttackEffectiveTypeAll;
		public int								itemAttackEffectiveTypeGirl;
		public BigInteger						nextLevelCost;
		public BigInteger						firstCost;
		public BigInteger						firstAttack;
		public bool								enableLimitOver;
		public BigInteger						limitOverCost;
		public int								auraNumber;
		public string							name;
		public string							uniqueName;
		public int								equipIndex;
		public string							attackEffectName;
		public int								maxLevel;
		public int								attackCount;
		public bool								exCharacter;
		public int								exStonePrice;
		public int								exAttackMagnification;
		public float							attackCycle;
		public string							baseCost;
		public int								sort;
	}

	/// <summary>
	/// Fixed settings for one character at one limit-over level; attack and cost amounts are
	/// decimal strings that are turned into BigInteger when used.
	/// </summary>
	public class GirlSettingBase
	{
		public string							name;
		public string							uniqueName;
		public int								equipIndex;
		public string							attackEffectName;
		public int								attackCount;
		public bool								exCharacter;
		public int								exStonePrice;
		public int								exAttackMagnification;
		public int								maxLevel;
		public float							attackCycle;
		public string							firstAttack;
		public string							upAttack;
		public string							firstCost;
		public string							baseCost;
		public int								sort;
	}

	/// <summary>
	/// Outer key is the character id and inner key the limit-over level; indexing with an absent id
	/// or level throws KeyNotFoundException.
	/// </summary>
	private static Dictionary<int, Dictionary<int, GirlSettingBase>> girlBaseData;

	/// <summary>
	/// Keys look like "id_limitOver_level", and each value is the cost to go up from that level at
	/// that limit-over level.
	/// </summary>
	public static Dictionary<string, BigInteger>	levelUpCostCache;

	public static void	Initialize ()
	{
		SetGirlBaseData();
	}

	/// <summary>
	/// Reads the limit-over level 0 entry, so every character needs one.
	/// </summary>
	public static bool	IsExCharacter (int girlId)
	{
		return girlBaseData[girlId][0].exCharacter;
	}

	public static GirlSettingBase	GetGirlSettingBase (int girlId, int limitOverLevel)
	{
		return girlBaseData[girlId][limitOverLevel];
	}

	public static RealGirlData	GetRealGirlData (int girlId)
	{
		var realGirlData			= new RealGirlData();
		realGirlData.limitOverLevel	= UserData.GetGirlLimitOverLevel(girlId);
		// The settings used for all later figures depend on the saved limit-over level.
		var girlSettingBase			= girlBaseData[girlId][realGirlData.limitOverLevel];

		realGirlData.id				= girlId;
		realGirlData.level			= UserData.GetGirlLevel(girlId);
		// Fixed at 3, so fileName always ends in "_03" until an override below replaces it.
		realGirlData.equipIndex		= 3;
		realGirlData.upAttack		= new BigInteger(girlSettingBase.upAttack);
		realGirlData.attackPerSecond= new BigInteger(girlSettingBase.firstAttack);
		// Attack grows linearly, firstAttack + upAttack × (level − 1), and level 0 keeps
		// firstAttack; e.g. 100 and 20 at level 5 give 180.
		if (realGirlData.level != 0)
		{
			realGirlData.attackPerSecond += realGirlData.upAttack * (realGirlData.level - 1);
		}
		realGirlData.itemAttackEffective = 0;
		realGirlData.itemAttackEffectiveTypeAll = 0;
		realGirlData.itemAttackEffectiveTypeGirl = 0;
		// Booster percentages from the global slot (id 0) and from this character are added
		// together; e.g. 180 with 30% + 20% becomes 180 + 180×50/100 = 270, rounding down.
		realGirlData.itemAttackEffective += UserData.GetBoosterEffective(0);
		realGirlData.itemAttackEffectiveTypeAll += UserData.GetBoosterEffective(0);
		realGirlData.itemAttackEffective += UserData.GetBoosterEffective(girlId);
		realGirlData.itemAttackEffectiveTypeGirl += UserData.GetBoosterEffective(girlId);
		realGirlData.attackPerSecond += realGirlData.attackPerSecond * realGirlData.itemAttackEffective / 100;
		realGirlData.fileName		= girlSettingBase.uniqueName + "_" + string.Format("{0:D2}", realGirlData.equipIndex);
		// The cycle is scaled by 10 and truncated, so 1.5 becomes 15 and realAttack =
		// attackPerSecond × 1.5; e.g. 270 gives 405. A cycle under 0.1 gives zero.
		var attackCycle				= new BigInteger((int)(girlSettingBase.attackCycle * 10));
		realGirlData.realAttack		= realGirlData.attackPerSecond * 10 * attackCycle / 100;
		// At or above maxLevel, and also at level 0, no level-up cost is reported.
		if (realGirlData.level >= girlSettingBase.maxLevel)
		{
			realGirlData.nextLevelCost = 0;
		}
		else if (realGirlData.level == 0)
		{
			realGirlData.nextLevelCost = 0;
		}
		else if (realGirlData.level == 1)
		{
			realGirlData.nextLevelCost = new BigInteger(girlSettingBase.baseCost);
		}
		else
		{
			// From level 2 onward the cost grows 15% per level, rounding down at each step; e.g.
			// baseCost 1000 gives 1150 at level 2 and 1322 at level 3. When the previous level's
			// cost is not cached, it is rebuilt from baseCost and stored, so the next level needs
			// only one step.
			if (!levelUpCostCache.ContainsKey(girlId + "_" + realGirlData.limitOverLevel + "_" + realGirlData.level))
			{
				if (!levelUpCostCache.ContainsKey(girlId + "_" + realGirlData.limitOverLevel + "_" + (realGirlData.level - 1)))
				{
					var previous				= new BigInteger(girlSettingBase.baseCost);
					for (int i = 2; i < realGirlData.level; i++)
					{
						previous				+= previous * 15 / 100;
						// Stops growing at the fixed all-nines ceiling and leaves the loop,
						// because later steps could not go lower.
						if (previous > new BigInteger("999999999999999999999999999999999999999999999999999999999999999999999999999999"))
						{
							previous			= new BigInteger("999999999999999999999999999999999999999999999999999999999999999999999999999999");
							break;
						}
					}
					levelUpCostCache[girlId + "_" + realGirlData.limitOverLevel + "_" + (realGirlData.level - 1)] = previous;
				}
				var after					= levelUpCostCache[girlId + "_" + realGirlData.limitOverLevel + "_" + (realGirlData.level - 1)];
				after						+= after * 15 / 100;
				// The same ceiling applies to the one-step result.
				if (after > new BigInteger("999999999999999999999999999999999999999999999999999999999999999999999999999999"))
				{
					after					= new BigInteger("999999999999999999999999999999999999999999999999999999999999999999999999999999");
				}
				levelUpCostCache[girlId + "_" + realGirlData.limitOverLevel + "_" + realGirlData.level] = after;
			}
			realGirlData.nextLevelCost		= levelUpCostCache[girlId + "_" + realGirlData.limitOverLevel + "_" + realGirlData.level];
		}
		// Limit-over is offered only when settings exist for the next limit-over level, and that
		// entry's firstCost is its price.
		if (girlBaseData[girlId].ContainsKey(realGirlData.limitOverLevel + 1))
		{
			realGirlData.enableLimitOver= true;
			realGirlData.limitOverCost	= new BigInteger(girlBaseData[girlId][realGirlData.limitOverLevel + 1].firstCost);
		}
		else
		{
			realGirlData.enableLimitOver= false;
			realGirlData.limitOverCost	= 0;
		}
		// firstCost and firstAttack come from the current limit-over level, not level 0.
		realGirlData.firstCost			= new BigInteger(girlSettingBase.firstCost);
		realGirlData.firstAttack		= new BigInteger(girlSettingBase.firstAttack);
		// -1 is the aura value when no bonus applies; the raid boost sets it to 1, and an ex
		// character then overrides it with its limit-over level.
		realGirlData.auraNumber			= -1;
		if (UserData.RaidBossBonus["chara" + girlId + "boost"])
		{
			realGirlData.auraNumber		= 1;
			// realAttack is tripled directly instead of being recomputed, so it keeps the same
			// ratio to attackPerSecond.
			realGirlData.realAttack		= realGirlData.realAttack * 3;
			realGirlData.upAttack		= realGirlData.upAttack * 3;
			realGirlData.attackPerSecond= realGirlData.attackPerSecond * 3;
		}
		if (girlSettingBase.exCharacter)
		{
			realGirlData.auraNumber		= realGirlData.limitOverLevel;
		}
		realGirlData.name				= girlSettingBase.name;
		realGirlData.uniqueName			= girlSettingBase.uniqueName;
		realGirlData.attackEffectName	= girlSettingBase.attackEffectName;
		realGirlData.maxLevel			= girlSettingBase.maxLevel;
		realGirlData.attackCount		= girlSettingBase.attackCount;
		realGirlData.exCharacter		= girlSettingBase.exCharacter;
		realGirlData.exStonePrice		= girlSettingBase.exStonePrice;
		realGirlData.exAttackMagnification	= girlSettingBase.exAttackMagnification;
		realGirlData.attackCycle		= girlSettingBase.attackCycle;
		realGirlData.baseCost			= girlSettingBase.baseCost;
		realGirlData.sort				= girlSettingBase.sort;
		// Each raid override changes only its own character and multiplies the values that are
		// already tripled, so the boosts stack; e.g. both boosts give ×90. nextLevelCost is left
		// as it is, and auraNumber goes back to 1 even for ex characters.
		if (UserData.RaidBossBonus["surapr"] && girlId == GirlId.Lightsaber01)
		{
			realGirlData.fileName		= "surapr_03";
			realGirlData.uniqueName		= "surapr";
			realGirlData.realAttack		= realGirlData.realAttack * 30;
			realGirlData.upAttack		= realGirlData.upAttack * 30;
			realGirlData.attackPerSecond= realGirlData.attackPerSecond * 30;
			// Unlike the other overrides, this one also sets the attack count.
			realGirlData.attackCount	= 3;
			realGirlData.name			= "なゆた";
			realGirlData.attackEffectName= "beron";
			realGirlData.auraNumber		= 1;
		}
		if (UserData.RaidBossBonus["dragonpri"] && girlId == GirlId.KnightSpade01)
		{
			realGirlData.fileName		= "dragonpri_03";
			realGirlData.uniqueName		= "dragonpri";
			realGirlData.realAttack		= realGirlData.realAttack * 30;
			realGirlData.upAttack		= realGirlData.upAttack * 30;
			realGirlData.attackPerSecond= realGirlData.attackPerSecond * 30;
			realGirlData.name			= "エドラ";
			realGirlData.attackEffectName= "fire4";
			realGirlData.auraNumber		= 1;
		}
		if (UserData.RaidBossBonus["kyouka_su"] && girlId == GirlId.KnightDia01)
		{
			realGirlData.fileName		= "kyouka_su_03";
			realGirlData.uniqueName		= "kyouka_su";
			realGirlData.realAttack		= realGirlData.realAttack * 20;
			realGirlData.upAttack		= realGirlData.upAttack * 20;
			realGirlData.attackPerSecond= realGirlData.attackPerSecond * 20;
			realGirlData.name			= "深津京香【スライム少女】";
			realGirlData.attackEffectName= "kyouka_su";
			realGirlData.auraNumber		= 1;
		}
		if (UserData.RaidBossBonus["minami_su"] && girlId == GirlId.Magician01)
		{
			realGirlData.fileName		= "minami_su_03";
			realGirlData.uniqueName		= "minami_su";
			realGirlData.realAttack		= realGirlData.realAttack * 20;
			realGirlData.upAttack		= realGirlData.upAttack * 20;
			realGirlData.attackPerSecond= realGirlData.attackPerSecond * 20;
			realGirlData.name			= "榎本みなみ【スライム少女】";
			realGirlData.attackEffectName= "enomoto_su";
			realGirlData.auraNumber		= 1;
		}
		if (UserData.RaidBossBonus["alice"] && girlId == GirlId.KnightHeart01)
		{
			realGirlData.fileName		= "alice01_03";
			realGirlData.uniqueName		= "alice01";
			realGirlData.realAttack		= realGirlData.realAttack * 10;
			realGirlData.upAttack		= realGirlData.upAttack * 10;
			realGirlData.attackPerSecond= realGirlData.attackPerSecond * 10;
			realGirlData.name			= "アリス";
			realGirlData.attackEffectName= "bazooka01";
			realGirlData.auraNumber		= 1;
		}
		// This is the last override; the returned object reflects every flag checked above.
		if (UserData.RaidBossBonus["darkalice"] && girlId == GirlId.Hammer01)
		{
			realGirlData.fileName		= "darkalice_03";
			realGirlData.uniqueName		= "darkalice";
			realGirlData.realAttack		= realGirlData.realAttack * 20;
			realGirlData.upAttack		= realGirlData.upAttack * 20;
			realGirlData.attackPerSecond= realGirlData.attackPerSecond * 20;
			realGirlData.name			= "ダークアリス";
			realGirlData.attackEffectName= "darkalice";
			realGirlData.auraNumber		= 1;
		}
		return	realGirlData;
	}
}
