/*
 * Holds a static table of 31 stages, keyed 1 to 31, and turns one entry into the enemy list, boss
 * hit points and rewards for a battle. The dictionary initializer fixes backgrounds, image names
 * and clear bonuses. Initialize, guarded by a flag, overwrites the hit point figures, per-enemy
 * multipliers and enemy counts in place, and it has to run before GetRealStageData reads the
 * table; GetPlayingStageData makes sure of that. Most per-stage numbers come in two sets, one
 * plain and one with the suffix 2, and GetRealStageData uses the first when
 * UserData.GetGameClearCount returns 0 and the second otherwise. Regular enemy and boss hit points
 * scale with BattleMemberController.GetTotalPPS, and the boss also takes on whatever is left of
 * the stage total after UserData.GetStageTotalDamage.
 */
using System.Collections.Generic;
using ScottGarland;

/// <summary>
/// Only static members live here. The nested types are plain field holders, filled either by the
/// table below or by GetRealStageData.
/// </summary>
public class StageSetting {
	/// <summary>
	/// Maps the position of a regular enemy in a battle to a slot in a stage's enemyImageFile. Its
	/// 30 entries are three runs of ten, and each run holds 0 to 9 once. Across 30 enemies every
	/// slot is therefore used three times, and because no value exceeds 9, every enemyImageFile
	/// needs at least ten names. Positions past 29 wrap through i % enemyOrder.Length, so position
	/// 31 reads entry 1, which is slot 3.
	/// </summary>
	private static int[] enemyOrder = { 0, 3, 4, 7, 5, 1, 6, 8, 2, 9, 1, 5, 6, 8, 3, 2, 4, 7, 0, 9, 2, 3, 6, 9, 4, 0, 5, 7, 1, 8 };

	/// <summary>
	/// The result of GetRealStageData for one battle. enemy holds the regular enemies first and the
	/// boss in its last slot. enemyTreasure has entries for the regular enemies only. clearBonus
	/// points at the table's own array rather than a copy.
	/// </summary>
	public class RealStageData {
		public string background;
		/// <summary>
		/// Length is the regular enemy count plus one, and GetRealStageData always puts the boss at
		/// the last index.
		/// </summary>
		public EnemySettingBase[] enemy;
		/// <summary>
		/// Not assigned by GetRealStageData; the boss image name is carried in the last enemy entry
		/// instead.
		/// </summary>
		public string bossImageFile;
		/// <summary>
		/// The same array object as the one stored in stageSetting, because array assignment shares
		/// the reference. Changing an element here changes the table for every later call.
		/// </summary>
		public treasureSetting[] clearBonus;
		/// <summary>
		/// Same length as the regular enemies. GetRealStageData fills each slot with a new
		/// treasureSetting whose type is Empty.
		/// </summary>
		public treasureSetting[] enemyTreasure;
	}

	/// <summary>
	/// Set to true at the end of Initialize, so later calls return at once and do not rebuild the
	/// numeric fields or arrays.
	/// </summary>
	private static bool initialized = false;

	/// <summary>
	/// Source data for one stage. Fields without a suffix serve the first set, used while the clear
	/// count is 0, and the fields ending in 2 serve every later run. background, bossImageFile and
	/// enemyImageFile have no second copy and are read in both cases.
	/// </summary>
	public class StageSettingBase {
		public string background;
		/// <summary>
		/// Starting boss hit points. The unspent stage total and the GetTotalPPS bonus are added on
		/// top of this value.
		/// </summary>
		public BigInteger minBossHp;
		public BigInteger minBossHp2;
		/// <summary>
		/// Multiplier applied to GetTotalPPS() and added to the boss. With stage 1's 240 and a
		/// GetTotalPPS of 10, the boss gains 2400.
		/// </summary>
		public int bonusBossHPByPPS;
		public int bonusBossHPByPPS2;
		/// <summary>
		/// Hit point pool for the whole stage. GetRealStageData subtracts
		/// UserData.GetStageTotalDamage from it and adds only a positive remainder to the boss.
		/// </summary>
		public BigInteger stageHp;
		public BigInteger stageHp2;

		/// <summary>
		/// Per-position multipliers for regular enemies: enemy i gets GetTotalPPS() times entry i %
		/// Length. The array must therefore not be empty while the enemy count is above zero.
		/// </summary>
		public int[] zakoHpSecond;
		public int[] zakoHpSecond2;
		/// <summary>
		/// Number of regular enemies, not counting the boss. It stays 0 until Initialize runs.
		/// </summary>
		public int enemyCount;
		public int enemyCount2;
		public string bossImageFile;
		/// <summary>
		/// Ten names per stage. They are reached only through enemyOrder, never by enemy position
		/// directly.
		/// </summary>
		public string[] enemyImageFile;
		/// <summary>
		/// Can be left unset in an entry. Stage 31 sets only clearBonus2, so its first-set value is
		/// null.
		/// </summary>
		public treasureSetting[] clearBonus;
		/// <summary>
		/// Reward for runs after the first clear. In stage 1, for example, the Gold amount here is
		/// far larger than the 60000 in clearBonus.
		/// </summary>
		public treasureSetting[] clearBonus2;

	}
	
	/// <summary>
	/// One combatant: the image name to show and its hit points, built fresh on each
	/// GetRealStageData call.
	/// </summary>
	public class EnemySettingBase {
		public string imageFileName;
		public BigInteger hp;
	}

	/// <summary>
	/// Empty is the first member, so it is the value a new treasureSetting's type field holds until
	/// something assigns it.
	/// </summary>
	public enum TreasureType {
		Empty,
		Gold,
		Material1,
		Material2,
		Material3,
		Material4,
		Material5
	}

	/// <summary>
	/// A reward kind with an amount. Every clear bonus in the table is a single Gold entry.
	/// </summary>
	public class treasureSetting {
		public TreasureType type;
		public BigInteger count;
	}

	/// <summary>
	/// Table keyed by stage number 1 to 31; looking up any other key through the indexer throws
	/// KeyNotFoundException. Each entry fixes background, bossImageFile, ten enemyImageFile names
	/// and the clear bonuses. The hit point fields, bonus multipliers, zakoHpSecond arrays and
	/// enemy counts written here are all overwritten by Initialize for every stage, so changes to
	/// those numbers belong there. Backgrounds repeat across stages, and many image names appear in
	/// several stages. Stage 31 has no clearBonus, only clearBonus2. The dictionary is public and
	/// its objects are mutated in place by Initialize.
	/// </summary>
	public static Dictionary<int, StageSettingBase> stageSetting = new Dictionary<int, StageSettingBase> {
		{ 1, new StageSettingBase()
			{
				background = "HouseForest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				
				bossImageFile = "boss_1",
				enemyImageFile = new string[] {
					"friday_apple",		//1-1
					"hedgehog_blue", //1-2
					"friday_egg",			//1-3
					"thursday_mushroom",		//1-4
					"mushroom_red",	//1-5
					"doglike_yokuiru_purple",		//1-6
					"thursday_sheep",		//1-7
					"snake_purple",	//1-8
					"flogKing_purple",	//1-9
					"thursday_boar", //1-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("60000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("9967676445650000000000000000")}
				},
			}
		},
		{
			2, new StageSettingBase()
			{
				background = "LakeForest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_2",
				enemyImageFile = new string[] {
					"facedTree_red",		//2-1
					"babyCactus_red", //2-2
					"friday_apple",			//2-3
					"thursday_mushroom",		//2-4
					"mushroom_green",	//2-5
					"teddyBear_yellow",		//2-6
					"goblin_green",		//2-7
					"hawk_blown",	//2-8
					"Mushroomking_yellow",	//2-9
					"girl_strawberryWithSpoon", //2-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("4995000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("30961211734780000000000000000")}
				},
			}
		},
		{ 3, new StageSettingBase()
			{
				background = "Antique",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_3",
				enemyImageFile = new string[] {
					"hedgehog_green",		//3-1
					"friday_egg", //3-2
					"miniSkyMonster_red",			//3-3
					"thursday_mushroom",		//3-4
					"mushroom_blue",	//3-5
					"bird",		//3-6
					"thursday_sheep",		//3-7
					"Slime_king_yellow",	//3-8
					"flogKing_green",	//3-9
					"pumpkin", //3-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("296000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("52153454081736000000000000000")}
				},
			}
		},
		{ 4, new StageSettingBase()
			{
				background = "Forest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_4",
				enemyImageFile = new string[] {
					"facedTree_blue",		//4-1
					"friday_apple", //4-2
					"miniSkyMonster_green",			//4-3
					"penguin_green",		//4-4
					"mushroom_yellow",	//4-5
					"snake_purple",		//4-6
					"Dragon_mini_blue",		//4-7
					"gorilla_red",	//4-8
					"flogKing_blue",	//4-9
					"thursday_boar", //4-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("3141500000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("246867315918466000000000000000")}
				},
			}
		},
		{ 5, new StageSettingBase()
			{
				background = "Mushroom",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_5",
				enemyImageFile = new string[] {
					"friday_egg",		//5-1
					"hedgehog_blue", //5-2
					"doglike_yokuiru_purple",			//5-3
					"penguin_yellow",		//5-4
					"threePigs_one",	//5-5
					"teddyBear_green",		//5-6
					"thursday_sheep",		//5-7
					"hawk_purple",	//5-8
					"Slime_king_blue",	//5-9
					"Mushroomking_green", //5-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("25973500000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("550300973877695000000000000000")}
				},
			}
		},
		{ 6, new StageSettingBase()
			{
				background = "CardGarden",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_6",
				enemyImageFile = new string[] {
					"leafKobalt_red",		//6-1
					"babyCactus_red", //6-2
					"miniSkyMonster_red",			//6-3
					"Slime_big_yellow",		//6-4
					"mushroom_blue",	//6-5
					"genbu_red",		//6-6
					"teddyBear_boy",		//6-7
					"Mushroomking_red",	//6-8
					"flogKing_yellow",	//6-9
					"thursday_boar", //6-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("214735000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("3168541752979850000000000000000")}
				},
			}
		},
		{ 7, new StageSettingBase()
			{
				background = "Floor",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_7",
				enemyImageFile = new string[] {
					"hedgehog_blue",		//7-1
					"bat_green", //7-2
					"friday_apple",			//7-3
					"thursday_mushroom",		//7-4
					"penguin_red",	//7-5
					"threePigs_girl",		//7-6
					"snake_yellow",		//7-7
					"pumpkin",	//7-8
					"girl_strawberryWithSpoon",	//7-9
					"dragon_blue", //7-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("2197350000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("6918541752979850000000000000000")}
				},
			}
		},
		{ 8, new StageSettingBase()
			{
				background = "HouseForest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_8",
				enemyImageFile = new string[] {
					"facedTree_red",		//8-1
					"friday_egg", //8-2
					"miniSkyMonster_green",			//8-3
					"babyDevil_purple",		//8-4
					"Slime_big_red",	//8-5
					"Dragon_mini_yellow",		//8-6
					"teddyBear_pink",		//8-7
					"flogKing_purple",	//8-8
					"mammoth_yellow",	//8-9
					"Dragon_dark", //8-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("12888500000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("15168541752979800000000000000000")}
				},
			}
		},
		{ 9, new StageSettingBase()
			{
				background = "BookFloor",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_9",
				enemyImageFile = new string[] {
					"slime2_darkblue",		//9-1
					"mushroom_red", //9-2
					"goblin_green",			//9-3
					"Dragon_baby_blue",		//9-4
					"thursday_sheep",	//9-5
					"threePigs_girl",		//9-6
					"teddyBear_green",		//9-7
					"pumpkin",	//9-8
					"hawk_green",	//9-9
					"girl_strawberryWithSpoon", //9-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("125940000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("32418541752979800000000000000000")}
				},
			}
		},
		{ 10, new StageSettingBase()
			{
				background = "CardGarden",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_10",
				enemyImageFile = new string[] {
					"mushroom_yellow",		//10-1
					"doglike_yokuiru_green", //10-2
					"Dragon_baby_gray",			//10-3
					"threePigs_one",		//10-4
					"thursday_mushroom",	//10-5
					"crab_red",		//10-6
					"teddyBear_yellow",		//10-7
					"Mushroomking_blue",	//10-8
					"flogKing_green",	//10-9
					"mammoth_red", //10-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("545640000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("67668541752979800000000000000000")}
				},
			}
		},
		{11, new StageSettingBase()
			{
				background = "Antique",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_11",
				enemyImageFile = new string[] {
					"Dragon_baby_yellow",		//11-1
					"mushroom_blue", //11-2
					"friday_apple",			//11-3
					"thursday_sheep",		//11-4
					"Slime_king_green",	//11-5
					"goblin_yellow",		//11-6
					"bird",		//11-7
					"pumpkin",	//11-8
					"threePigs",	//11-9
					"flyDragon_green", //11-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("7173600000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("90168541752979500000000000000000")}
				},
			}
		},
		{ 12, new StageSettingBase()
			{
				background = "Floor",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_12",
				enemyImageFile = new string[] {
					"mushroom_red",		//12-1
					"Dragon_baby_blue", //12-2
					"doglike_yokuiru_pink",			//12-3
					"Slime_big_green",		//12-4
					"teddyBear_green",	//12-5
					"3.dragon_red",		//12-6
					"threePigs_one",		//12-7
					"Mushroomking_green",	//12-8
					"flogKing_purple",	//12-9
					"Dragon_dark", //12-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("23460000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("240168541752979000000000000000000")}
				},
			}
		},
		{13, new StageSettingBase()
			{
				background = "LakeForest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_13",
				enemyImageFile = new string[] {
					"friday_egg",		//13-1
					"bat_red", //13-2
					"friday_apple",			//13-3
					"thursday_sheep",		//13-4
					"Slime_king_blue",	//13-5
					"teddyBear_pink",		//13-6
					"genbu_blue",		//13-7
					"shark_red",	//13-8
					"flogKing_yellow",	//13-9
					"thursday_boar", //13-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("77458800000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("410112361168653000000000000000000")}
				},
			}
		},
		{14, new StageSettingBase()
			{
				background = "BookFloor",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_14",
				enemyImageFile = new string[] {
					"leafKobalt_green",		//14-1
					"slime2_yellow", //14-2
					"goblin_red",			//14-3
					"babyDevil_green",		//14-4
					"Slime_king_yellow",	//14-5
					"Dragon_mini_yellow",		//14-6
					"threePigs_two",		//14-7
					"snake_purple",	//14-8
					"Mushroomking_blue",	//14-9
					"girl_strawberryWithSpoon", //14-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("15048588000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("951123611686530000000000000000000")}
				},
			}
		},
		{15, new StageSettingBase()
			{
				background = "Forest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_15",
				enemyImageFile = new string[] {
					"friday_egg",		//15-1
					"miniSkyMonster_red", //15-2
					"mushroom_blue",			//15-3
					"thursday_mushroom",		//15-4
					"flogKing_blue",	//15-5
					"Dragon_dark",		//15-6
					"pumpkin",		//15-7
					"Mushroomking_red",	//15-8
					"gorilla_blown",	//15-9
					"mammoth_red", //15-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("135839700000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("2451123611686530000000000000000000")}
				},
			}
		},
		{16, new StageSettingBase()
			{
				background = "Floor",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_16",
				enemyImageFile = new string[] {
					"goblin_blue",		//16-1
					"doglike_yokuiru_pink", //16-2
					"penguin_red",			//16-3
					"Slime_king_blue",		//16-4
					"broccoli",	//16-5
					"bird",		//16-6
					"teddyBear_yellow",		//16-7
					"3.dragon_red",	//16-8
					"flogKing_purple",	//16-9
					"girl_strawberryWithSpoon", //16-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("302547000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("4451123611686530000000000000000000")}
				},
			}
		},
		{17, new StageSettingBase()
			{
				background = "BookFloor",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_17",
				enemyImageFile = new string[] {
					"friday_apple",		//17-1
					"mushroom_blue", //17-2
					"doglike_yokuiru_purple",			//17-3
					"Slime_king_red",		//17-4
					"thursday_mushroom",	//17-5
					"dragon_blue",		//17-6
					"teddyBear_boy",		//17-7
					"Mushroomking_green",	//17-8
					"girl_cabbage",	//17-9
					"mammoth_yellow", //17-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("486000000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("9511236116865300000000000000000000")}
				},
			}
		},
		{18, new StageSettingBase()
			{
				background = "LakeForest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_18",
				enemyImageFile = new string[] {
					"Slime_big_yellow",		//18-1
					"goblin_blue", //18-2
					"Dragon_mini_yellow",			//18-3
					"crab_green",		//18-4
					"flyDragon_green",	//18-5
					"Slime_king_green",		//18-6
					"pumpkinWithFlog_blue",		//18-7
					"genbu_yellow",	//18-8
					"shark_blue",	//18-9
					"mammoth_blue", //18-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("597588000000000000000")}
				},
				
				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("19511236116865300000000000000000000")}
				},
			}
		},
		{19, new StageSettingBase()
			{
				background = "Mushroom",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_19",
				enemyImageFile = new string[] {
					"slime2_yellow",		//19-1
					"friday_egg", //19-2
					"Dragon_mini_blue",			//19-3
					"broccoli",		//19-4
					"Slime_king_red",	//19-5
					"flyDragon_blue",		//19-6
					"snake_blue",		//19-7
					"gorilla_blue",	//19-8
					"mammoth_brown",	//19-9
					"girl_cabbage", //19-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("1530000000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("44511236116865300000000000000000000")}
				},
			}
		},
		{20, new StageSettingBase()
			{
				background = "HouseForest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_20",
				enemyImageFile = new string[] {
					"goblin_blue",		//20-1
					"mushroom_green", //20-2
					"Dragon_baby_red",			//20-3
					"thursday_mushroom",		//20-4
					"Slime_king_blue",	//20-5
					"dragon_red",		//20-6
					"snake_yellow",		//20-7
					"pumpkinWithFlog_red",	//20-8
					"Mushroomking_yellow",	//20-9
					"girl_cabbage", //20-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("2851056000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("95112361168653000000000000000000000")}
				},
			}
		},
		{21, new StageSettingBase()
			{
				background = "LakeForest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_21",
				enemyImageFile = new string[] {
					"octopus_blue",		//21-1
					"flyDragon_red", //21-2
					"bat_green",			//21-3
					"threePigs_two",		//21-4
					"Slime_king_yellow",	//21-5
					"pumpkinWithFlog_blue",		//21-6
					"crab_blue",		//21-7
					"genbu_yellow",	//21-8
					"bigBonitogreen",	//21-9
					"girl_fullBodyCatSuit", //21-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("6237110000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("195112361168653000000000000000000000")}
				},
			}
		},
		{22, new StageSettingBase()
			{
				background = "CardGarden",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_22",
				enemyImageFile = new string[] {
					"friday_egg",		//22-1
					"crow_red", //22-2
					"Dragon_mini_yellow",			//22-3
					"Mushroomking_green",		//22-4
					"broccoli",	//22-5
					"snake_blue",	//22-6
					"flyDragon_red",		//22-7
					"alligator_green",	//22-8
					"pumpkinWithFlog_lightgreen",	//22-9
					"girl_cabbage", //22-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("24561890000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("445112361168653000000000000000000000")}
				},
			}
		},
		{23, new StageSettingBase()
			{
				background = "Forest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_23",
				enemyImageFile = new string[] {
					"goblin_red",		//23-1
					"flogKing_purple", //23-2
					"crab_green",			//23-3
					"Mushroomking_red",		//23-4
					"thursday_sheep",	//23-5
					"Dragon_dark",		//23-6
					"flyDragon_yellow",		//23-7
					"Mushroomking_blue",	//23-8
					"pumpkinWithFlog_blue",		//23-9
					"girl_fullBodyCatSuit", //23-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("191056650000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("951123611686530000000000000000000000")}
				},
			}
		},
		{24, new StageSettingBase()
			{
				background = "Mushroom",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_24",
				enemyImageFile = new string[] {
					"Dragon_baby_red",		//24-1
					"babyDevil_purple", //24-2
					"mushroom_red",			//24-3
					"Slime_king_blue",		//24-4
					"flyDragon_green",	//24-5
					"dragon_red",		//24-6
					"pumpkin",		//24-7
					"alligator_yellow",	//24-8
					"mammoth_red",	//24-9
					"girl_fullBodyCatSuit", //24-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("518428350000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("1951123611686530000000000000000000000")}
				},
			}
		},
		{25, new StageSettingBase()
			{
				background = "Antique",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_25",
				enemyImageFile = new string[] {
					"crow_red",		//25-1
					"mushroom_yellow", //25-2
					"Slime_big_red",			//25-3
					"Mushroomking_yellow",		//25-4
					"Slime_king_yellow",	//25-5
					"flyDragon_blue",		//25-6
					"pumpkinWithFlog_green",	//25-7
					"mammoth_yellow",	//25-8
					"slimeMagical",	//25-9
					"girl_grape", //25-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("785566500000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("4451123611686530000000000000000000000")}
				},
			}
		},
		{26, new StageSettingBase()
			{
				background = "CardGarden",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_26",
				enemyImageFile = new string[] {
					"pumpkin",		//26-1
					"snake_purple", //26-2
					"Dragon_dark",			//26-3
					"thursday_sheep",		//26-4
					"Mushroomking_blue",	//26-5
					"flogKing_purple",		//26-6
					"alligator_green",		//26-7
					"slimeBazooka",	//26-8
					"dragon_yellow",	//26-9
					"girl_fullBodyCatSuit", //26-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("2456189000000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("9511236116865300000000000000000000000")}
				},
			}
		},
		{27, new StageSettingBase()
			{
				background = "Forest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_27",
				enemyImageFile = new string[] {
					"flogKing_yellow",		//27-1
					"Mushroomking_yellow", //27-2
					"dragon_red",			//27-3
					"pumpkinWithFlog_blue",		//27-4
					"Slime_king_yellow",	//27-5
					"flyDragon_green",		//27-6
					"mammoth_yellow",	//27-7
					"DragonKid",	//27-8
					"girl_cabbage",	//27-9
					"girl_grape", //27-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("6737110000000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("39511236116865300000000000000000000000")}
				},
			}
		},
		{28, new StageSettingBase()
			{
				background = "LakeForest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_28",
				enemyImageFile = new string[] {
					"pumpkin",		//28-1
					"goblin_blue", //28-2
					"flogKing_blue",			//28-3
					"Mushroomking_red",		//28-4
					"gorilla_red",	//28-5
					"genbu_red",		//28-6
					"bigBonitoyellow",		//28-7
					"alligator_green",	//28-8
					"DragonSaulus",	//28-9
					"girl_grape", //28-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("19561890000000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("95112361168653000000000000000000000000")}
				},
			}
		},
		{29, new StageSettingBase()
			{
				background = "HouseForest",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_29",
				enemyImageFile = new string[] {
					"Mushroomking_yellow",		//29-1
					"dragon_blue", //29-2
					"pumpkinWithFlog_red",			//29-3
					"Slime_king_red",		//29-4
					"flyDragon_yellow",	//29-5
					"slimeMagical",		//29-6
					"Dragon_dark",		//29-7
					"alligator_blue",	//29-8
					"DragonSaulus",	//29-9
					"DragonAx", //29-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("62371100000000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("195112361168653000000000000000000000000")}
				},
			}
		},
		{30, new StageSettingBase()
			{
				background = "Mushroom",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_30",
				enemyImageFile = new string[] {
					"flyDragon_red",		//30-1
					"Slime_king_blue", //30-2
					"pumpkinWithFlog_red",			//30-3
					"Mushroomking_blue",		//30-4
					"DragonKid",	//30-5
					"flyDragon_yellow",		//30-6
					"alligator_red",		//30-7
					"girl_grape",	//30-8
					"doragonWater",	//30-9
					"DragonAx", //30-10
				},
				
				clearBonus = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("4675518900000000000000000000")}
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("445112361168653000000000000000000000000")}
				},
			}
		},
		{
			31, new StageSettingBase()
			{
				background = "background_31",
				stageHp = new BigInteger("1"),
				minBossHp = new BigInteger("1"),
				stageHp2 = new BigInteger("1"),
				minBossHp2 = new BigInteger("1"),

				bonusBossHPByPPS = 1,
				bonusBossHPByPPS2 = 1,
				zakoHpSecond = new int[1],
				zakoHpSecond2 = new int[1],
				bossImageFile = "boss_31",
				enemyImageFile = new string[] {
					"enemy30_1",		//31-1
					"enemy30_2", //31-2
					"enemy16_4",			//31-3
					"enemy30_4",		//31-4
					"enemy30_5",	//31-5
					"enemy30_6",		//31-6
					"enemy30_7",		//31-7
					"enemy30_8",	//31-8
					"enemy30_9",	//31-9
					"enemy30_10", //31-10
				},

				clearBonus2 = new treasureSetting[] {
					new treasureSetting(){ type = TreasureType.Gold, count = new BigInteger("4951123611686530000000000000000000000000")}
				},
			}
		},
	};

	/// <summary>
	/// Fills the numeric fields of every stage from 1 to 31, replacing the values written in the
	/// initializer. It changes the shared StageSettingBase objects in place, so a reference taken
	/// from stageSetting earlier sees the new numbers. Each group below covers all 31 stages for
	/// one field. A second call returns at once.
	/// </summary>
	public static void Initialize() {
		// Without this check, every call through GetPlayingStageData would allocate 62 new int
		// arrays and rebuild every BigInteger below.
		if (initialized) {
			return;
		}
		// First-set stage totals. They rise steeply, and stage 1's 15000 is drained by
		// UserData.GetStageTotalDamage before any rest reaches the boss. Stage 31's total is the
		// same figure as its stageHp2.
		stageSetting [1].stageHp = new BigInteger ("15000");
		stageSetting [2].stageHp = new BigInteger ("9990000");
		stageSetting [3].stageHp = new BigInteger ("592000000");
		stageSetting [4].stageHp = new BigInteger ("6283000000");
		stageSetting [5].stageHp = new BigInteger ("51947000000");
		stageSetting [6].stageHp = new BigInteger ("429470000000");
		stageSetting [7].stageHp = new BigInteger ("4394700000000");
		stageSetting [8].stageHp = new BigInteger ("25777000000000");
		stageSetting [9].stageHp = new BigInteger ("251880000000000");
		stageSetting [10].stageHp = new BigInteger ("1091280000000000");
		stageSetting [11].stageHp = new BigInteger ("14347200000000000");
		stageSetting [12].stageHp = new BigInteger ("46920000000000000");
		stageSetting [13].stageHp = new BigInteger ("154917600000000000");
		stageSetting [14].stageHp = new BigInteger ("30097176000000000000");
		stageSetting [15].stageHp = new BigInteger ("271679400000000000000");
		stageSetting [16].stageHp = new BigInteger ("605094000000000000000");
		stageSetting [17].stageHp = new BigInteger ("972000000000000000000");
		stageSetting [18].stageHp = new BigInteger ("1195176000000000000000");
		stageSetting [19].stageHp = new BigInteger ("3060000000000000000000");
		stageSetting [20].stageHp = new BigInteger ("5702112000000000000000");
		stageSetting [21].stageHp = new BigInteger ("12474220000000000000000");
		stageSetting [22].stageHp = new BigInteger ("49123780000000000000000");
		stageSetting [23].stageHp = new BigInteger ("382113300000000000000000");
		stageSetting [24].stageHp = new BigInteger ("1036856700000000000000000");
		stageSetting [25].stageHp = new BigInteger ("1571133000000000000000000");
		stageSetting [26].stageHp = new BigInteger ("4912378000000000000000000");
		stageSetting [27].stageHp = new BigInteger ("13474220000000000000000000");
		stageSetting [28].stageHp = new BigInteger ("39123780000000000000000000");
		stageSetting [29].stageHp = new BigInteger ("124742200000000000000000000");
		stageSetting [30].stageHp = new BigInteger ("9351037800000000000000000000");
		stageSetting [31].stageHp = new BigInteger ("990224722337306000000000000000000000000000000000000000000000000000000");

		// Second-set totals, used once the clear count is non-zero. Stage 1's second total already
		// has more digits than stage 30's first total.
		stageSetting [1].stageHp2 = new BigInteger ("19935352891300000000000000000");
		stageSetting [2].stageHp2 = new BigInteger ("61922423469560000000000000000");
		stageSetting [3].stageHp2 = new BigInteger ("104306908163472000000000000000");
		stageSetting [4].stageHp2 = new BigInteger ("493734631836933000000000000000");
		stageSetting [5].stageHp2 = new BigInteger ("1100601947755390000000000000000");
		stageSetting [6].stageHp2 = new BigInteger ("6337083505959710000000000000000");
		stageSetting [7].stageHp2 = new BigInteger ("13837083505959700000000000000000");
		stageSetting [8].stageHp2 = new BigInteger ("30337083505959600000000000000000");
		stageSetting [9].stageHp2 = new BigInteger ("64837083505959600000000000000000");
		stageSetting [10].stageHp2 = new BigInteger ("135337083505960000000000000000000");
		stageSetting [11].stageHp2 = new BigInteger ("180337083505959000000000000000000");
		stageSetting [12].stageHp2 = new BigInteger ("480337083505959000000000000000000");
		stageSetting [13].stageHp2 = new BigInteger ("820224722337306000000000000000000");
		stageSetting [14].stageHp2 = new BigInteger ("1902247223373060000000000000000000");
		stageSetting [15].stageHp2 = new BigInteger ("4902247223373060000000000000000000");
		stageSetting [16].stageHp2 = new BigInteger ("8902247223373060000000000000000000");
		stageSetting [17].stageHp2 = new BigInteger ("19022472233730600000000000000000000");
		stageSetting [18].stageHp2 = new BigInteger ("39022472233730600000000000000000000");
		stageSetting [19].stageHp2 = new BigInteger ("89022472233730600000000000000000000");
		stageSetting [20].stageHp2 = new BigInteger ("190224722337306000000000000000000000");
		stageSetting [21].stageHp2 = new BigInteger ("390224722337306000000000000000000000");
		stageSetting [22].stageHp2 = new BigInteger ("890224722337306000000000000000000000");
		stageSetting [23].stageHp2 = new BigInteger ("1902247223373060000000000000000000000");
		stageSetting [24].stageHp2 = new BigInteger ("3902247223373060000000000000000000000");
		stageSetting [25].stageHp2 = new BigInteger ("8902247223373060000000000000000000000");
		stageSetting [26].stageHp2 = new BigInteger ("19022472233730600000000000000000000000");
		stageSetting [27].stageHp2 = new BigInteger ("79022472233730600000000000000000000000");
		stageSetting [28].stageHp2 = new BigInteger ("190224722337306000000000000000000000000");
		stageSetting [29].stageHp2 = new BigInteger ("390224722337306000000000000000000000000");
		stageSetting [30].stageHp2 = new BigInteger ("890224722337306000000000000000000000000");
		stageSetting [31].stageHp2 = new BigInteger ("990224722337306000000000000000000000000000000000000000000000000000000");

		// Boss floor for the first set. Stage 1's 1500 is a tenth of its 15000 stageHp, and the
		// entries through stage 30 keep that ratio.
		stageSetting [1].minBossHp = new BigInteger ("1500");
		stageSetting [2].minBossHp = new BigInteger ("999000");
		stageSetting [3].minBossHp = new BigInteger ("59200000");
		stageSetting [4].minBossHp = new BigInteger ("628300000");
		stageSetting [5].minBossHp = new BigInteger ("5194700000");
		stageSetting [6].minBossHp = new BigInteger ("42947000000");
		stageSetting [7].minBossHp = new BigInteger ("439470000000");
		stageSetting [8].minBossHp = new BigInteger ("2577700000000");
		stageSetting [9].minBossHp = new BigInteger ("25188000000000");
		stageSetting [10].minBossHp = new BigInteger ("109128000000000");
		stageSetting [11].minBossHp = new BigInteger ("1434720000000000");
		stageSetting [12].minBossHp = new BigInteger ("4692000000000000");
		stageSetting [13].minBossHp = new BigInteger ("15491760000000000");
		stageSetting [14].minBossHp = new BigInteger ("3009717600000000000");
		stageSetting [15].minBossHp = new BigInteger ("27167940000000000000");
		stageSetting [16].minBossHp = new BigInteger ("60509400000000000000");
		stageSetting [17].minBossHp = new BigInteger ("97200000000000000000");
		stageSetting [18].minBossHp = new BigInteger ("119517600000000000000");
		stageSetting [19].minBossHp = new BigInteger ("306000000000000000000");
		stageSetting [20].minBossHp = new BigInteger ("570211200000000000000");
		stageSetting [21].minBossHp = new BigInteger ("1247422000000000000000");
		stageSetting [22].minBossHp = new BigInteger ("4912378000000000000000");
		stageSetting [23].minBossHp = new BigInteger ("38211330000000000000000");
		stageSetting [24].minBossHp = new BigInteger ("103685670000000000000000");
		stageSetting [25].minBossHp = new BigInteger ("157113300000000000000000");
		stageSetting [26].minBossHp = new BigInteger ("491237800000000000000000");
		stageSetting [27].minBossHp = new BigInteger ("1347422000000000000000000");
		stageSetting [28].minBossHp = new BigInteger ("3912378000000000000000000");
		stageSetting [29].minBossHp = new BigInteger ("12474220000000000000000000");
		stageSetting [30].minBossHp = new BigInteger ("935103780000000000000000000");
		stageSetting [31].minBossHp = new BigInteger ("990224722337306000000000000000000000000");
		
		// Second-set boss floor. Stage 1's value is likewise a tenth of its stageHp2.
		stageSetting [1].minBossHp2 = new BigInteger ("1993535289130000000000000000");
		stageSetting [2].minBossHp2 = new BigInteger ("6192242346956000000000000000");
		stageSetting [3].minBossHp2 = new BigInteger ("10430690816347200000000000000");
		stageSetting [4].minBossHp2 = new BigInteger ("49373463183693300000000000000");
		stageSetting [5].minBossHp2 = new BigInteger ("110060194775539000000000000000");
		stageSetting [6].minBossHp2 = new BigInteger ("633708350595971000000000000000");
		stageSetting [7].minBossHp2 = new BigInteger ("1383708350595970000000000000000");
		stageSetting [8].minBossHp2 = new BigInteger ("3033708350595960000000000000000");
		stageSetting [9].minBossHp2 = new BigInteger ("6483708350595960000000000000000");
		stageSetting [10].minBossHp2 = new BigInteger ("13533708350596000000000000000000");
		stageSetting [11].minBossHp2 = new BigInteger ("18033708350595900000000000000000");
		stageSetting [12].minBossHp2 = new BigInteger ("48033708350595900000000000000000");
		stageSetting [13].minBossHp2 = new BigInteger ("82022472233730600000000000000000");
		stageSetting [14].minBossHp2 = new BigInteger ("190224722337306000000000000000000");
		stageSetting [15].minBossHp2 = new BigInteger ("490224722337306000000000000000000");
		stageSetting [16].minBossHp2 = new BigInteger ("890224722337306000000000000000000");
		stageSetting [17].minBossHp2 = new BigInteger ("1902247223373060000000000000000000");
		stageSetting [18].minBossHp2 = new BigInteger ("3902247223373060000000000000000000");
		stageSetting [19].minBossHp2 = new BigInteger ("8902247223373060000000000000000000");
		stageSetting [20].minBossHp2 = new BigInteger ("19022472233730600000000000000000000");
		stageSetting [21].minBossHp2 = new BigInteger ("39022472233730600000000000000000000");
		stageSetting [22].minBossHp2 = new BigInteger ("89022472233730600000000000000000000");
		stageSetting [23].minBossHp2 = new BigInteger ("190224722337306000000000000000000000");
		stageSetting [24].minBossHp2 = new BigInteger ("390224722337306000000000000000000000");
		stageSetting [25].minBossHp2 = new BigInteger ("890224722337306000000000000000000000");
		stageSetting [26].minBossHp2 = new BigInteger ("1902247223373060000000000000000000000");
		stageSetting [27].minBossHp2 = new BigInteger ("7902247223373060000000000000000000000");
		stageSetting [28].minBossHp2 = new BigInteger ("19022472233730600000000000000000000000");
		stageSetting [29].minBossHp2 = new BigInteger ("39022472233730600000000000000000000000");
		stageSetting [30].minBossHp2 = new BigInteger ("89022472233730600000000000000000000000");
		stageSetting [31].minBossHp2 = new BigInteger ("990224722337306000000000000000000000000");

		// Per-stage multiplier on GetTotalPPS() that is added to the boss in the first set. It
		// goes from 240 at stage 1 to 9000 at stage 30, and stage 31 uses 6000.
		stageSetting [1].bonusBossHPByPPS = 240;
		stageSetting [2].bonusBossHPByPPS = 600;
		stageSetting [3].bonusBossHPByPPS = 720;
		stageSetting [4].bonusBossHPByPPS = 900;
		stageSetting [5].bonusBossHPByPPS = 1200;
		stageSetting [6].bonusBossHPByPPS = 1500;
		stageSetting [7].bonusBossHPByPPS = 2100;
		stageSetting [8].bonusBossHPByPPS = 2400;
		stageSetting [9].bonusBossHPByPPS = 2520;
		stageSetting [10].bonusBossHPByPPS = 2640;
		stageSetting [11].bonusBossHPByPPS = 2760;
		stageSetting [12].bonusBossHPByPPS = 2880;
		stageSetting [13].bonusBossHPByPPS = 3000;
		stageSetting [14].bonusBossHPByPPS = 3120;
		stageSetting [15].bonusBossHPByPPS = 3240;
		stageSetting [16].bonusBossHPByPPS = 3360;
		stageSetting [17].bonusBossHPByPPS = 3480;
		stageSetting [18].bonusBossHPByPPS = 3600;
		stageSetting [19].bonusBossHPByPPS = 3720;
		stageSetting [20].bonusBossHPByPPS = 3840;
		stageSetting [21].bonusBossHPByPPS = 3960;
		stageSetting [22].bonusBossHPByPPS = 4080;
		stageSetting [23].bonusBossHPByPPS = 4200;
		stageSetting [24].bonusBossHPByPPS = 4320;
		stageSetting [25].bonusBossHPByPPS = 4440;
		stageSetting [26].bonusBossHPByPPS = 4560;
		stageSetting [27].bonusBossHPByPPS = 4680;
		stageSetting [28].bonusBossHPByPPS = 4800;
		stageSetting [29].bonusBossHPByPPS = 5400;
		stageSetting [30].bonusBossHPByPPS = 9000;
		stageSetting [31].bonusBossHPByPPS = 6000;
		
		// The second set uses 4800 for every stage except 31, which uses 6000.
		stageSetting [1].bonusBossHPByPPS2 = 4800;
		stageSetting [2].bonusBossHPByPPS2 = 4800;
		stageSetting [3].bonusBossHPByPPS2 = 4800;
		stageSetting [4].bonusBossHPByPPS2 = 4800;
		stageSetting [5].bonusBossHPByPPS2 = 4800;
		stageSetting [6].bonusBossHPByPPS2 = 4800;
		stageSetting [7].bonusBossHPByPPS2 = 4800;
		stageSetting [8].bonusBossHPByPPS2 = 4800;
		stageSetting [9].bonusBossHPByPPS2 = 4800;
		stageSetting [10].bonusBossHPByPPS2 = 4800;
		stageSetting [11].bonusBossHPByPPS2 = 4800;
		stageSetting [12].bonusBossHPByPPS2 = 4800;
		stageSetting [13].bonusBossHPByPPS2 = 4800;
		stageSetting [14].bonusBossHPByPPS2 = 4800;
		stageSetting [15].bonusBossHPByPPS2 = 4800;
		stageSetting [16].bonusBossHPByPPS2 = 4800;
		stageSetting [17].bonusBossHPByPPS2 = 4800;
		stageSetting [18].bonusBossHPByPPS2 = 4800;
		stageSetting [19].bonusBossHPByPPS2 = 4800;
		stageSetting [20].bonusBossHPByPPS2 = 4800;
		stageSetting [21].bonusBossHPByPPS2 = 4800;
		stageSetting [22].bonusBossHPByPPS2 = 4800;
		stageSetting [23].bonusBossHPByPPS2 = 4800;
		stageSetting [24].bonusBossHPByPPS2 = 4800;
		stageSetting [25].bonusBossHPByPPS2 = 4800;
		stageSetting [26].bonusBossHPByPPS2 = 4800;
		stageSetting [27].bonusBossHPByPPS2 = 4800;
		stageSetting [28].bonusBossHPByPPS2 = 4800;
		stageSetting [29].bonusBossHPByPPS2 = 4800;
		stageSetting [30].bonusBossHPByPPS2 = 4800;
		stageSetting [31].bonusBossHPByPPS2 = 6000;

		// For stages 1 to 30, each array's length matches that stage's enemyCount, so i %
		// zakoLength never wraps there; stage 31 has 30 entries but no regular enemies. From stage
		// 4 on, each list repeats the previous stage's list and appends one value, until stage 21
		// reaches 30 entries; the lists from stage 21 onward are identical. For example, stage 1's
		// enemy 3 uses 40, giving 40 times GetTotalPPS().
		stageSetting [1].zakoHpSecond = new int[] {
			20, 25, 30, 40, 25, 30, 40, 60
		};
		stageSetting [2].zakoHpSecond = new int[] {
			25, 30, 35, 60, 35, 35, 45, 60, 45, 60
		};
		stageSetting [3].zakoHpSecond = new int[] {
			30, 35, 40, 65, 40, 40, 50, 65, 50, 65, 36, 42
		};
		stageSetting [4].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54
		};
		stageSetting [5].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64
		};
		stageSetting [6].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54
		};
		stageSetting [7].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54
		};
		stageSetting [8].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66
		};
		stageSetting [9].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74
		};
		stageSetting [10].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66
		};
		stageSetting [11].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84
		};
		stageSetting [12].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46
		};
		stageSetting [13].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52
		};
		stageSetting [14].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59
		};
		stageSetting [15].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84
		};
		stageSetting [16].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59
		};
		stageSetting [17].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59
		};
		stageSetting [18].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72
		};
		stageSetting [19].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84
		};
		stageSetting [20].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72
		};
		stageSetting [21].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [22].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [23].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [24].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [25].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [26].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [27].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [28].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [29].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [30].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [31].zakoHpSecond = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		
		// Every stage's second-set list holds the same 30 values, matching the enemyCount2 of 30
		// for stages 1 to 30.
		stageSetting [1].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [2].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [3].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [4].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [5].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [6].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [7].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [8].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [9].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [10].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [11].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [12].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [13].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [14].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [15].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [16].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [17].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [18].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [19].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [20].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [21].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [22].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [23].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [24].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [25].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [26].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [27].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [28].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [29].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [30].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};
		stageSetting [31].zakoHpSecond2 = new int[] {
			35, 40, 45, 70, 45, 45, 55, 70, 55, 70, 42, 48, 54, 64, 54, 54, 66, 74, 66, 84, 46, 52, 59, 84, 59, 59, 72, 84, 72, 84
		};

		// Regular enemies per first-set battle: 8 at stage 1, 10 at stage 2, 12 at stage 3, then
		// one more per stage up to 30 at stage 21, held at 30 through stage 30.
		stageSetting [1].enemyCount = 8;
		stageSetting [2].enemyCount = 10;
		stageSetting [3].enemyCount = 12;
		stageSetting [4].enemyCount = 13;
		stageSetting [5].enemyCount = 14;
		stageSetting [6].enemyCount = 15;
		stageSetting [7].enemyCount = 16;
		stageSetting [8].enemyCount = 17;
		stageSetting [9].enemyCount = 18;
		stageSetting [10].enemyCount = 19;
		stageSetting [11].enemyCount = 20;
		stageSetting [12].enemyCount = 21;
		stageSetting [13].enemyCount = 22;
		stageSetting [14].enemyCount = 23;
		stageSetting [15].enemyCount = 24;
		stageSetting [16].enemyCount = 25;
		stageSetting [17].enemyCount = 26;
		stageSetting [18].enemyCount = 27;
		stageSetting [19].enemyCount = 28;
		stageSetting [20].enemyCount = 29;
		stageSetting [21].enemyCount = 30;
		stageSetting [22].enemyCount = 30;
		stageSetting [23].enemyCount = 30;
		stageSetting [24].enemyCount = 30;
		stageSetting [25].enemyCount = 30;
		stageSetting [26].enemyCount = 30;
		stageSetting [27].enemyCount = 30;
		stageSetting [28].enemyCount = 30;
		stageSetting [29].enemyCount = 30;
		stageSetting [30].enemyCount = 30;
		// Stage 31 has no regular enemies, so its battle array holds only the boss and its
		// enemyTreasure is empty.
		stageSetting [31].enemyCount = 0;
		
		// Second-set battles have 30 regular enemies in stages 1 to 30. Since enemyOrder also has
		// 30 entries, each of the ten image slots appears exactly three times.
		stageSetting [1].enemyCount2 = 30;
		stageSetting [2].enemyCount2 = 30;
		stageSetting [3].enemyCount2 = 30;
		stageSetting [4].enemyCount2 = 30;
		stageSetting [5].enemyCount2 = 30;
		stageSetting [6].enemyCount2 = 30;
		stageSetting [7].enemyCount2 = 30;
		stageSetting [8].enemyCount2 = 30;
		stageSetting [9].enemyCount2 = 30;
		stageSetting [10].enemyCount2 = 30;
		stageSetting [11].enemyCount2 = 30;
		stageSetting [12].enemyCount2 = 30;
		stageSetting [13].enemyCount2 = 30;
		stageSetting [14].enemyCount2 = 30;
		stageSetting [15].enemyCount2 = 30;
		stageSetting [16].enemyCount2 = 30;
		stageSetting [17].enemyCount2 = 30;
		stageSetting [18].enemyCount2 = 30;
		stageSetting [19].enemyCount2 = 30;
		stageSetting [20].enemyCount2 = 30;
		stageSetting [21].enemyCount2 = 30;
		stageSetting [22].enemyCount2 = 30;
		stageSetting [23].enemyCount2 = 30;
		stageSetting [24].enemyCount2 = 30;
		stageSetting [25].enemyCount2 = 30;
		stageSetting [26].enemyCount2 = 30;
		stageSetting [27].enemyCount2 = 30;
		stageSetting [28].enemyCount2 = 30;
		stageSetting [29].enemyCount2 = 30;
		stageSetting [30].enemyCount2 = 30;
		stageSetting [31].enemyCount2 = 0;
		
		// If any assignment above throws, this stays false and the next call starts again from the
		// top.
		initialized = true;
	}
	
	/// <summary>
	/// Entry point for the stage currently being played. It makes sure the table is filled, then
	/// builds battle data for the stage id that UserData.GetPlayingStageId returns.
	/// </summary>
	public static RealStageData GetPlayingStageData()
	{
		// Must come before the lookup. Without it, GetRealStageData would read the initializer's
		// values, for example an enemyCount of 0, a stageHp of 1 and a one-element zakoHpSecond.
		Initialize();

		return GetRealStageData (UserData.GetPlayingStageId ());
	}

	/// <summary>
	/// Builds a new RealStageData for one stage id and does not call Initialize itself, so direct
	/// callers must have run it first. It chooses the first or second data set from the clear
	/// count, then creates enemyCount regular enemies whose hit points are GetTotalPPS() times a
	/// per-position multiplier. Last it adds a boss whose hit points are the set's floor, plus any
	/// stage total not yet dealt as damage, plus GetTotalPPS() times the bonus multiplier. Example
	/// for stage 1 with clear count 0, GetTotalPPS 10 and damage 4000: there are 8 enemies of 200
	/// to 600 hit points, and the boss has 1500 + 11000 + 2400 = 14900.
	/// </summary>
	public static RealStageData GetRealStageData(int stageId) {
		// A new object on every call; only clearBonus is shared with the table.
		RealStageData result = new RealStageData ();

		// Throws KeyNotFoundException for ids outside 1 to 31.
		StageSettingBase targetStage = stageSetting [stageId];
		// Clamped to 1 below, so this value only chooses a set. A value of 0 picks the unsuffixed
		// fields, and any other value, including a negative one, which the clamp leaves as it is,
		// picks the fields ending in 2.
		int repeatCount = UserData.GetGameClearCount ();
		if (repeatCount > 1) {
			repeatCount = 1;
		}
		// background has a single copy and is used for both sets.
		result.background = targetStage.background;
		// Chosen once here; it sizes both enemy and enemyTreasure and bounds the loop below.
		int enemyCount;
		if (repeatCount == 0) {
			enemyCount = targetStage.enemyCount;
		} else {
			enemyCount = targetStage.enemyCount2;
		}
		// One extra slot beyond the regular enemies holds the boss, so stage 31, with a count of
		// 0, gets an array of length 1.
		result.enemy = new EnemySettingBase[enemyCount + 1];
		
		int[] zakoHpSecond;
		if (repeatCount == 0) {
			zakoHpSecond = targetStage.zakoHpSecond;
		} else {
			zakoHpSecond = targetStage.zakoHpSecond2;
		}
		// Read once for the modulo below, which keeps the index inside the array if enemyCount
		// were ever larger than the list.
		int zakoLength = zakoHpSecond.Length;

		// Covers indices 0 to enemyCount - 1 only; the boss slot is filled after the loop.
		for (int i = 0; i < enemyCount; i++) {
			// GetTotalPPS() is called once per regular enemy and once more for the boss bonus. In
			// the first set, stage 2's enemy 3 uses the multiplier 60, which gives 600 when
			// GetTotalPPS returns 10.
			BigInteger zakoHp = BattleMemberController.GetTotalPPS ()
				* zakoHpSecond [i % zakoLength];
			// The image comes through enemyOrder, not from i directly: in stage 1, enemy 0 shows
			// slot 0 and enemy 1 shows slot 3. With only 8 enemies, stage 1 never reaches slots 2
			// and 9, since enemyOrder's first eight entries are 0, 3, 4, 7, 5, 1, 6 and 8.
			result.enemy[i] = new EnemySettingBase()
			{
				imageFileName = targetStage.enemyImageFile [enemyOrder [i % enemyOrder.Length]],
				hp = zakoHp
			};
		}
		// The boss sits at index enemyCount and starts from the first-set floor. The lines below
		// may replace that floor and then add to it.
		result.enemy[enemyCount] = new EnemySettingBase() {
			imageFileName = targetStage.bossImageFile,
			hp = targetStage.minBossHp
		};
		// For repeat runs the floor becomes minBossHp2 before any additions, so the stage
		// remainder and bonus below build on the second-set value.
		if (repeatCount != 0) {
			result.enemy [enemyCount].hp = targetStage.minBossHp2;
		}

		//stageHp
		BigInteger stageHp = targetStage.stageHp - UserData.GetStageTotalDamage ();
		// In repeat runs, the first-set subtraction above is discarded and replaced by stageHp2
		// minus the damage, and UserData.GetStageTotalDamage is called a second time for it.
		if (repeatCount != 0) {
			stageHp = targetStage.stageHp2 - UserData.GetStageTotalDamage ();
		}

		// Only a positive remainder is added. Once damage reaches the stage total, the boss keeps
		// just its floor and the bonus. In stage 1's first set, 4000 damage leaves 11000 to add,
		// while 15000 or more damage adds nothing.
		if (stageHp > 0) {
			result.enemy [enemyCount].hp += stageHp;
		}

		//bonus
		if (repeatCount == 0) {
			// Added last, on top of the floor and any remainder. Stage 30's first-set 9000, with a
			// GetTotalPPS of 10, adds 90000.
			result.enemy [enemyCount].hp += BattleMemberController.GetTotalPPS ()
				* targetStage.bonusBossHPByPPS;
		} else {
			// Second-set bonus: 4800 times GetTotalPPS() for stages 1 to 30, and 6000 times for
			// stage 31.
			result.enemy [enemyCount].hp += BattleMemberController.GetTotalPPS ()
				* targetStage.bonusBossHPByPPS2;
		}

		// The array reference is passed through, not copied. For stage 31 in the first set it is
		// null, because that entry has no clearBonus.
		result.clearBonus = targetStage.clearBonus;
		if (repeatCount != 0) {
			result.clearBonus = targetStage.clearBonus2;
		}

		// One treasure per regular enemy and none for the boss, so this array is one shorter than
		// enemy.
		result.enemyTreasure = new treasureSetting[enemyCount];
		for (int i = 0 ; i < enemyCount ; ++i) {
			// Each entry is new, with type left at Empty, the enum's first member; nothing here
			// assigns a count.
			result.enemyTreasure[i] = new treasureSetting();
		}

		// Every enemy slot, the boss included, has been filled by this point; clearBonus is the
		// only field that can come back null.
		return result;
	}
}
