/*
 * Computes the result of one adventure. A static table keyed by the adventureId constants gives
 * each adventure its duration, icons, roll count and gold multiplier, and three reward tables
 * indexed by stage give the material for each roll. GetReadAdventureData reads one entry, derives
 * gold from the party's total PPS, rolls a reward tier once per material, and flattens the chosen
 * rows into clearBonus.
 */
using System;
using ScottGarland;
using System.Collections.Generic;
using UnityEngine;

public class AdventureSetting
{
	/// <summary>
	/// Integer keys of adventureSetting; GetReadAdventureData also compares the id against hour4
	/// and premium8 to apply their special rules.
	/// </summary>
	public class adventureId {
		public static int min30 = 1;
		public static int hour4 = 2;
		public static int hour8 = 3;
		public static int premium8 = 4;
	}

	public class ReadAdventureData {
		public int id;
		public string timeString;
		public BigInteger getGold;
		public StageSetting.treasureSetting[] clearBonus;
	}
	
	public class AdventureSettingBase {
		public int id;
		public string name;
		public bool premiumFlag;
		public int diaPrice;
		public int time;
		public string timeString;
		public int goldIcon;
		public int materialIcon;
		public int materialCount;
		public BigInteger getGoldMagnification;
	}
	
	/// <summary>
	/// time is in seconds (2 * 60 * 60 = 7200) and materialCount is the number of reward rolls; a
	/// getGoldMagnification of 0 makes the gold 0 whatever the PPS.
	/// </summary>
	public static Dictionary<int, AdventureSettingBase> adventureSetting = new Dictionary<int, AdventureSettingBase>()
	{
		{
			adventureId.min30, new AdventureSettingBase
			{
				id = adventureId.min30,
				name = "泉のほとり",
				time = 3 * 60,
				timeString = "3分",
				materialIcon = 1,
				materialCount = 1,
				getGoldMagnification = new BigInteger("0"),
			}
		},
		{
			adventureId.hour4, new AdventureSettingBase
			{
				id = adventureId.hour4,
				name = "スライムの谷",
				time = 30 * 60,
				timeString = "30分",
				goldIcon = 3,
				materialIcon = 3,
				materialCount = 3,
				getGoldMagnification = new BigInteger("1"),
			}
		},
		{
			adventureId.hour8, new AdventureSettingBase
			{
				id = adventureId.hour8,
				name = "プルプルの碧海",
				time = 2 * 60 * 60,
				timeString = "2時間",
				goldIcon = 9,
				materialIcon = 9,
				materialCount = 9,
				getGoldMagnification = new BigInteger("1"),
			}
		},
		{
			adventureId.premium8, new AdventureSettingBase
			{
				id = adventureId.premium8,
				name = "地獄の氷山",
				premiumFlag = true,
				diaPrice = 100,
				time = 2 * 60 * 60,
				timeString = "2時間",
				goldIcon = 8,
				materialIcon = 8,
				materialCount = 24,
				getGoldMagnification = new BigInteger("4"),
			}
		}
	};

	/// <summary>
	/// Row index is the clamped stage id. Row 0 is empty, so a roll against it adds nothing, and
	/// row 1 yields one Material1 entry. The clamp uses this table's length for all three tables,
	/// so they must keep the same row count.
	/// </summary>
	public static StageSetting.treasureSetting[][] ooatariTable = new StageSetting.treasureSetting[][]{
		new StageSetting.treasureSetting[]{
		},
		new StageSetting.treasureSetting[]{
			new StageSetting.treasureSetting{
				type = StageSetting.TreasureType.Material1,
				count = new BigInteger("2"),
			}
		},
	};

	public static StageSetting.treasureSetting[][] atariTable = new StageSetting.treasureSetting[][]{
		new StageSetting.treasureSetting[]{
		},
		new StageSetting.treasureSetting[]{
			new StageSetting.treasureSetting{
				type = StageSetting.TreasureType.Material1,
				count = new BigInteger("2"),
			}
		},
	};
	
	public static StageSetting.treasureSetting[][] hazureTable = new StageSetting.treasureSetting[][]{
		new StageSetting.treasureSetting[]{
		},
		new StageSetting.treasureSetting[]{
			new StageSetting.treasureSetting{
				type = StageSetting.TreasureType.Material1,
				count = new BigInteger("1"),
			}
		},
	};

	/// <summary>
	/// Throws KeyNotFoundException for an id missing from adventureSetting, and each call rolls
	/// anew, so two calls with one id can differ.
	/// </summary>
	public static AdventureSetting.ReadAdventureData GetReadAdventureData(int adventure_id) 
	{
		AdventureSetting.ReadAdventureData readData = new AdventureSetting.ReadAdventureData ();
		
		AdventureSetting.AdventureSettingBase set = AdventureSetting.adventureSetting [adventure_id];

		readData.id = set.id;
		readData.timeString = set.timeString;

		// *** 獲得ゴールド計算 *** //
		readData.getGold = BattleMemberController.GetTotalPPS () * set.getGoldMagnification * 3600;
		
		// *** 素材取得計算 *** //
		List<StageSetting.treasureSetting[]> materialArray = new List<StageSetting.treasureSetting[]>();
		
		int playStageId = UserData.GetPlayingStageId ();

		if (UserData.GetGameClearCount () > 1) {
			// Later clears use stage 31.
			playStageId = 31; // 二週目クリア以降は特殊最高ステージ
		}
		// A stage past the tables' last row uses that row.
		playStageId = Math.Min (playStageId, ooatariTable.Length - 1);

		for (int i=1; i<=set.materialCount; i++) {
			// The int overload excludes its upper bound, giving 1 to 10. A 1 (10%) picks the top
			// table, 2 or 3 (20%) the middle one, and 4 to 10 (70%) the lowest.
			int rand = UnityEngine.Random.Range (1,11);
			if ( rand == 1 ) {
				// 大当たり
				materialArray.Add(AdventureSetting.ooatariTable[playStageId]);
			}else if( rand == 2 || rand == 3){
				// 当たり
				materialArray.Add(AdventureSetting.atariTable[playStageId]);
			}else{
				// 外れ
				materialArray.Add(AdventureSetting.hazureTable[playStageId]);
			}
		}

		// プレミアム8時間の場合は、必ず大当たり素材を出す処理にする
		if (adventure_id == AdventureSetting.adventureId.premium8) {
			// Replaces the first roll instead of adding one; premium8's materialCount of 24
			// guarantees index 0 exists.
			materialArray [0] = AdventureSetting.ooatariTable [playStageId];
		}

		// 4時間の場合、1/4にする。
		if (adventure_id == AdventureSetting.adventureId.hour4) {
			// BigInteger division truncates: total PPS 10 gives 10 * 1 * 3600 = 36000, then 9000.
			readData.getGold = readData.getGold / 4;
		}
		
		List<StageSetting.treasureSetting> treasures = new List<StageSetting.treasureSetting> ();
		
		// With row 1 each roll adds one entry, so premium8 yields 24 materials in roll order.
		foreach(StageSetting.treasureSetting[] treasureList in materialArray)
		{
			foreach(StageSetting.treasureSetting treasure in treasureList){
				treasures.Add(treasure);
			}
		}

		readData.clearBonus = treasures.ToArray ();

		return readData;
	}
}
