/*
 * Draws a raid boss gacha prize from one of sixteen weighted tables, choosing the table from how
 * many times the gacha has been used in the current campaign. GachaLevel reads the use count for
 * RaidBossSetting.currentCampaignId from UserData and maps it to a level from 1 to 16.
 * GetNextGachaLevelCount reports how many more uses that level has left. LotPrizeFromGachaTable
 * takes the table for the current level and returns one entry at random, weighted by its odds. The
 * use count is only read here, never changed, so the level moves only as that stored count grows.
 */
using System;
using UnityEngine;
using static RaidBoss;

/// <summary>
/// The class holds only static members. The tables are public static fields and are not readonly,
/// so every draw uses whatever arrays and entries they hold at that moment.
/// </summary>
public class RaidBossGachaSetting
{
	//合計16段階
	public static RaidBossPrizeSettingBase[] GachaTable1 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// Odds are relative weights, not percentages. This table sums to 3 + 1 + 1 + 1 + 1 =
			// 7, so this entry comes up 3 times in 7. Entries that set no type keep the default
			// type of RaidBossPrizeSettingBase and carry booster fields. Gold entries set type and
			// goldSecond instead.
			odds = 3, 
			boosterEffective = 10
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 1,
			boosterEffective = 10
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 120
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 180
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 300
		}
	};

	/// <summary>
	/// This is the level 2 table, and its weights sum to 10. The three Gold entries hold 6 of them
	/// (60 percent). Each gold amount is 1.2 times the matching amount in GachaTable1 (120 to 144,
	/// 180 to 216, 300 to 360).
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable2 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// Like the first entry of every table, this one leaves boosterTarget unset, while the
			// entries after it name a target. Here it has weight 2 of 10.
			odds = 2, 
			boosterEffective = 30
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 1,
			boosterEffective = 30
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 2,
			boosterEffective = 30
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 3, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 144
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 216
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 360
		}
	};

	/// <summary>
	/// This is the level 3 table, and its weights sum to 3 + 4 + 6 = 13. Targets 3 and 4 join the
	/// targeted boosters, and gold amounts rise again by about 1.2 (144 to 173, 360 to 432).
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable3 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// This entry has weight 3 of 13, about 23 percent. Every booster entry in this table
			// shares boosterEffective 100.
			odds = 3, 
			boosterEffective = 100
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 1,
			boosterEffective = 100
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 2,
			boosterEffective = 100
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 3,
			boosterEffective = 100
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 4,
			boosterEffective = 100
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 3, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 173
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 259
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 432
		}
	};

	/// <summary>
	/// This is the level 4 table, with sum 17: the untargeted booster has weight 4, targets 1 to 7
	/// have weight 1 each, and Gold has 3 + 2 + 1. Within each Gold tier the three amounts keep
	/// roughly a 1 : 1.5 : 2.5 ratio, as here with 207, 311 and 518.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable4 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// This entry is drawn with probability 4/17, about 24 percent.
			odds = 4, 
			boosterEffective = 300
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 1,
			boosterEffective = 300
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 2,
			boosterEffective = 300
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 3,
			boosterEffective = 300
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 4,
			boosterEffective = 300
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 5,
			boosterEffective = 300
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 6,
			boosterEffective = 300
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 7,
			boosterEffective = 300
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 3, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 207
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 311
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 518
		}
	};

	/// <summary>
	/// This is the level 5 table, with sum 5 + 7 + 4 + 2 + 1 = 19. The targeted entries skip 2 and
	/// 3, running 1 and then 4 to 9.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable5 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// This entry has weight 5 of 19, about 26 percent.
			odds = 5, 
			boosterEffective = 600
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 1,
			boosterEffective = 600
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 4,
			boosterEffective = 600
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 5,
			boosterEffective = 600
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 6,
			boosterEffective = 600
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 7,
			boosterEffective = 600
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 8,
			boosterEffective = 600
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 9,
			boosterEffective = 600
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 4, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 249
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 373
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 622
		}
	};

	/// <summary>
	/// This is the level 6 table, with sum 5 + 9 + 9 = 23. The targets are 1 and 4 to 11, and the
	/// Gold weights are 4, 3 and 2.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable6 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// This entry has weight 5 of 23, about 22 percent.
			odds = 5, 
			boosterEffective = 800
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 1,
			boosterEffective = 800
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 4,
			boosterEffective = 800
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 5,
			boosterEffective = 800
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 6,
			boosterEffective = 800
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 7,
			boosterEffective = 800
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 8,
			boosterEffective = 800
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 9,
			boosterEffective = 800
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 10,
			boosterEffective = 800
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 11,
			boosterEffective = 800
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 4, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 274
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 3, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 411
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 684
		}
	};

	/// <summary>
	/// This is the level 7 table, with sum 27. Targets 1 to 12 each have weight 1, and Gold takes
	/// 13 of the 27.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable7 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// The untargeted booster drops to weight 2 here, only 2 in 27, about 7 percent.
			odds = 2, 
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 1,
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 2,
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 3,
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 4,
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 5,
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 6,
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 7,
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 8,
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 9,
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 10,
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 11,
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 12,
			boosterEffective = 1000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 6, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 301
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 4, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 452
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 3, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 753
		}
	};

	/// <summary>
	/// This is the level 8 table, with sum 4 + 12 + 14 = 30. It has the same targets as level 7,
	/// with boosterEffective 1500.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable8 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// This entry has weight 4 of 30, about 13 percent.
			odds = 4, 
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 1,
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 2,
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 3,
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 4,
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 5,
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 6,
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 7,
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 8,
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 9,
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 10,
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 11,
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 12,
			boosterEffective = 1500
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 7, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 331
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 4, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 497
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 3, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 828
		}
	};

	/// <summary>
	/// This is the level 9 table, with sum 10 + 12 + 16 = 38. boosterEffective jumps tenfold, from
	/// 1500 at level 8 to 15000.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable9 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// This entry has weight 10 of 38, about 26 percent.
			odds = 10, 
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 1,
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 2,
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 3,
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 4,
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 5,
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 6,
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 7,
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 8,
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 9,
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 10,
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 11,
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 12,
			boosterEffective = 15000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 7, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 364
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 5, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 546
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 4, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 911
		}
	};

	/// <summary>
	/// This is the level 10 table, with sum 10 + 11 + 21 = 42. The targets are 3 and 8 to 17. From
	/// here through level 15 the Gold amounts stay at 364, 546 and 911, and only their weights
	/// change.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable10 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// This entry has weight 10 of 42, about 24 percent.
			odds = 10, 
			boosterEffective = 50000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 3,
			boosterEffective = 50000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 8,
			boosterEffective = 50000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 9,
			boosterEffective = 50000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 10,
			boosterEffective = 50000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 11,
			boosterEffective = 50000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 12,
			boosterEffective = 50000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 13,
			boosterEffective = 50000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 14,
			boosterEffective = 50000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 15,
			boosterEffective = 50000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 16,
			boosterEffective = 50000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 17,
			boosterEffective = 50000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 10, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 364
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 6, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 546
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 5, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 911
		}
	};

	/// <summary>
	/// This is the level 11 table, with sum 10 + 11 + 23 = 44, and targets 7 to 17.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable11 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// This entry has weight 10 of 44, about 23 percent.
			odds = 10, 
			boosterEffective = 100000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 7,
			boosterEffective = 100000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 8,
			boosterEffective = 100000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 9,
			boosterEffective = 100000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 10,
			boosterEffective = 100000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 11,
			boosterEffective = 100000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 12,
			boosterEffective = 100000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 13,
			boosterEffective = 100000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 14,
			boosterEffective = 100000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 15,
			boosterEffective = 100000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 16,
			boosterEffective = 100000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 17,
			boosterEffective = 100000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 10, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 364
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 7, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 546
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 6, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 911
		}
	};

	/// <summary>
	/// This is the level 12 table, with sum 15 + 10 + 26 = 51. It is the first table where the
	/// targeted boosters (300000) carry a larger boosterEffective than the untargeted one.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable12 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// This entry has weight 15 of 51, about 29 percent, with boosterEffective 150000.
			odds = 15, 
			boosterEffective = 150000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 11,
			boosterEffective = 300000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 12,
			boosterEffective = 300000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 13,
			boosterEffective = 300000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 14,
			boosterEffective = 300000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 15,
			boosterEffective = 300000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 16,
			boosterEffective = 300000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 17,
			boosterEffective = 300000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 18,
			boosterEffective = 300000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 19,
			boosterEffective = 300000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 20,
			boosterEffective = 300000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 12, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 364
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 8, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 546
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 6, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 911
		}
	};

	/// <summary>
	/// This is the level 13 table, with sum 20 + 10 + 29 = 59, and targets 11 to 20 at 500000.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable13 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// This entry has weight 20 of 59, about 34 percent, with boosterEffective 200000.
			odds = 20, 
			boosterEffective = 200000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 11,
			boosterEffective = 500000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 12,
			boosterEffective = 500000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 13,
			boosterEffective = 500000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 14,
			boosterEffective = 500000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 15,
			boosterEffective = 500000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 16,
			boosterEffective = 500000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 17,
			boosterEffective = 500000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 18,
			boosterEffective = 500000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 19,
			boosterEffective = 500000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 20,
			boosterEffective = 500000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 13, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 364
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 9, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 546
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 7, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 911
		}
	};

	/// <summary>
	/// This is the level 14 table, with sum 122. The Gold weights 35 + 24 + 15 = 74 take about 61
	/// percent, and the targets narrow to 13 to 20.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable14 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// This entry has weight 40 of 122, about 33 percent.
			odds = 40, 
			boosterEffective = 500000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 13,
			boosterEffective = 1000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 14,
			boosterEffective = 1000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 15,
			boosterEffective = 1000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 16,
			boosterEffective = 1000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 17,
			boosterEffective = 1000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 18,
			boosterEffective = 1000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 19,
			boosterEffective = 1000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 1, 
			boosterTarget = 20,
			boosterEffective = 1000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 35, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 364
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 24, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 546
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 15, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 911
		}
	};

	/// <summary>
	/// This is the level 15 table, with sum 60 + 16 + 148 = 224. Each targeted entry has weight 2,
	/// so a given target comes up 2 times in 224.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable15 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// This entry has weight 60 of 224, about 27 percent.
			odds = 60, 
			boosterEffective = 1000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			boosterTarget = 13,
			boosterEffective = 2000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			boosterTarget = 14,
			boosterEffective = 2000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			boosterTarget = 15,
			boosterEffective = 2000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			boosterTarget = 16,
			boosterEffective = 2000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			boosterTarget = 17,
			boosterEffective = 2000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			boosterTarget = 18,
			boosterEffective = 2000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			boosterTarget = 19,
			boosterEffective = 2000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 2, 
			boosterTarget = 20,
			boosterEffective = 2000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 70, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 364
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 48, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 546
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 30, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 911
		}
	};

	/// <summary>
	/// This is the level 16 table, used for every count above 647, with sum 250 + 40 + 370 = 660.
	/// Its gold amounts of 437, 656 and 1093 are about 1.2 times those of levels 10 to 15.
	/// </summary>
	public static RaidBossPrizeSettingBase[] GachaTable16 = 
	{
		new RaidBossPrizeSettingBase(){ 
			// Untargeted and targeted boosters share boosterEffective 3000000 here. This entry has
			// weight 250 of 660, about 38 percent.
			odds = 250, 
			boosterEffective = 3000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 5, 
			boosterTarget = 13,
			boosterEffective = 3000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 5, 
			boosterTarget = 14,
			boosterEffective = 3000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 5, 
			boosterTarget = 15,
			boosterEffective = 3000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 5, 
			boosterTarget = 16,
			boosterEffective = 3000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 5, 
			boosterTarget = 17,
			boosterEffective = 3000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 5, 
			boosterTarget = 18,
			boosterEffective = 3000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 5, 
			boosterTarget = 19,
			boosterEffective = 3000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 5, 
			boosterTarget = 20,
			boosterEffective = 3000000
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 175, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 437
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 120, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 656
		},
		new RaidBossPrizeSettingBase(){ 
			odds = 75, 
			type = RaidBossPrizeType.Gold,
			goldSecond = 1093
		}
	};

	/// <summary>
	/// Maps the campaign use count to the first level whose upper bound it does not exceed, with
	/// every bound inclusive. Counts up to 7 give level 1, 8 to 17 give level 2, and so on up to
	/// 448 to 647 giving level 15. Anything above 647, however large, gives level 16, and a count
	/// of 0 or below gives level 1. The spans widen from 8 counts at level 1 to 100 at level 14 and
	/// 200 at level 15.
	/// </summary>
	public static int GachaLevel()
	{
		// The initial 0 is never returned, because the final else catches every count not matched
		// above.
		int result = 0;
			 // Each branch reads the use count again rather than storing it once. One evaluation
			 // can therefore call UserData.GetRaidBossGachaUseCount up to fifteen times, and the
			 // result is consistent only while those reads return the same count.
			 if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 7 ){
			result = 1;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 17 ){
			// For example, a count of 17 stops here at level 2, while 18 falls through to level 3.
			result = 2;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 30 ){
			result = 3;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 47 ){
			result = 4;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 67 ){
			result = 5;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 90 ){
			result = 6;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 117 ){
			result = 7;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 147 ){
			result = 8;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 180 ){
			result = 9;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 217 ){
			result = 10;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 257 ){
			result = 11;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 300 ){
			result = 12;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 347 ){
			result = 13;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 447 ){
			// Counts from 348 through 447 stay at level 14, a 100-use span.
			result = 14;
		}
		else if( UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId ) <= 647 ){
			result = 15;
		}
		else{
			// Level 16 has no upper bound, which is why GetNextGachaLevelCount has no branch for
			// it.
			result = 16;
		}
		
		return result;
	}
	
	/// <summary>
	/// Returns how many more uses remain before GachaLevel rises. Each constant is one above the
	/// inclusive bound of that level in GachaLevel, so the two methods must be edited together. For
	/// example, count 5 is level 1, so this returns 8 − 5 = 3, and after three more uses the count
	/// of 8 reads as level 2. Below level 16 the result is at least 1.
	/// </summary>
	public static int GetNextGachaLevelCount()
	{
		// Each condition calls GachaLevel afresh, and each of those calls reads the use count up
		// to fifteen times, so one call here can make many reads.
		if(GachaLevel() == 1){
			return 8 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 2){
			return	18 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 3){
			return	31 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 4){
			return	48 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 5){
			return	68 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 6){
			return	91 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 7){
			return	118 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 8){
			return	148 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 9){
			return	181 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 10){
			return	218 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 11){
			return	258 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 12){
			return	301 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 13){
			return	348 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 14){
			return	448 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		else if(GachaLevel() == 15){
			// At count 647 this gives 1, the last use before the open-ended level 16.
			return 648 - UserData.GetRaidBossGachaUseCount( RaidBossSetting.currentCampaignId );
		}
		// This is reached only at level 16, where no higher level exists and the method reports 0.
		return 0;
	}

	/// <summary>
	/// Picks one entry of the current level's table, with probability equal to its odds divided by
	/// the table's total. It does not increment the use count, so the table is chosen from the
	/// count as it stands before this draw.
	/// </summary>
	public static RaidBossPrizeSettingBase LotPrizeFromGachaTable()
	{
		RaidBossPrizeSettingBase[] gachaTable;
		// Table selection mirrors GachaLevel: levels 1 to 15 pick GachaTable1 to GachaTable15, and
		// the else covers level 16.
		if(GachaLevel() == 1)
		{
			gachaTable = GachaTable1;
		}
		else if(GachaLevel() == 2){
			gachaTable = GachaTable2;
		}
		else if(GachaLevel() == 3){
			gachaTable = GachaTable3;
		}
		else if(GachaLevel() == 4){
			gachaTable = GachaTable4;
		}
		else if(GachaLevel() == 5){
			gachaTable = GachaTable5;
		}
		else if(GachaLevel() == 6){
			gachaTable = GachaTable6;
		}
		else if(GachaLevel() == 7){
			gachaTable = GachaTable7;
		}
		else if(GachaLevel() == 8){
			gachaTable = GachaTable8;
		}
		else if(GachaLevel() == 9){
			gachaTable = GachaTable9;
		}
		else if(GachaLevel() == 10){
			gachaTable = GachaTable10;
		}
		else if(GachaLevel() == 11){
			gachaTable = GachaTable11;
		}
		else if(GachaLevel() == 12){
			gachaTable = GachaTable12;
		}
		else if(GachaLevel() == 13){
			gachaTable = GachaTable13;
		}
		else if(GachaLevel() == 14){
			gachaTable = GachaTable14;
		}
		else if(GachaLevel() == 15){
			gachaTable = GachaTable15;
		}
		else{
			gachaTable = GachaTable16;
		}

		// This is the total weight of the chosen table, for example 7 for GachaTable1 or 660 for
		// GachaTable16.
		int sum = 0;
		for(int i=0; i < gachaTable.Length; i++)
		{
			sum += gachaTable[i].odds;
		}
		
		// An empty table, or one whose odds are all zero, has nothing to draw from, so null is
		// returned and callers must handle it.
		if( sum == 0 ){
			return null;
		}
		
		// UnityEngine.Random.Range with int arguments excludes its upper end, so the roll is
		// uniform over 1 to sum inclusive.
		int odds = UnityEngine.Random.Range(1, sum + 1);
		// This stays 0 only if the loop ends without breaking. With non-negative weights the roll
		// never exceeds the sum, so the loop breaks by the last entry at the latest.
		int resultIndex = 0;
		// Walks the entries subtracting each weight, and the first entry that brings the roll to
		// zero or below wins. With GachaTable1 (weights 3, 1, 1, 1, 1), a roll of 3 stops at index
		// 0, a roll of 4 stops at index 1 (4 − 3 = 1, then 0), and a roll of 7 reaches the last
		// entry.
		for( int i = 0; i < gachaTable.Length; i++ ){
			odds -= gachaTable[i].odds;
			// An entry of weight 0 can never be the one that crosses zero, because the roll is
			// still positive when it is reached and subtracting 0 leaves it positive.
			if( odds <= 0 ){
				resultIndex = i;
				break;
			}
		}
		// Returns the instance stored in the static table, not a copy, so any change a caller
		// makes to its fields shows up in later draws.
		return gachaTable[resultIndex];
	}	
}
