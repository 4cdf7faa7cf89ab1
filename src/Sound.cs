/*
 * Maps each game event to a fixed resource path under Common/Sound and plays it through the
 * LS.Sound library. Music goes to PlayBGM with a flag and a per-track float; the flag is false for
 * Fanfare and GameOver and true for the other tracks. Effects and voices go to PlaySEAutoChannel
 * with a float, except LevelUp, which uses PlaySE with an extra int. Several methods pick at
 * random from a short list of clip names, and attackSeEnable gates only AttackEffectSE.
 */
using com.dornetro.unityLibraries;
using static com.dornetro.unityLibraries.LS;
using LSSound = com.dornetro.unityLibraries.LS.Sound;
using UnityEngine;

public class Sound
{
	/// <summary>
	/// Read on each AttackEffectSE call, which plays nothing while it is false; no other method
	/// checks it.
	/// </summary>
	public static bool attackSeEnable = true;

	public static void TestBGM()
	{
		LSSound.PlayBGM ("Common/Sound/TestBGM/normal",true,0.5f);
	}
	
	public static void BossBGM()
	{
		LSSound.PlayBGM ("Common/Sound/TestBGM/boss2",true,0.35f);
	}

	public static void StoryBGM()
	{
		LSSound.PlayBGM ("Common/Sound/TestBGM/story",true,0.5f);
	}

	public static void Fanfare()
	{
		// The path is under the SE folder, but this still goes through PlayBGM, with the flag
		// false as in GameOver.
		LSSound.PlayBGM ("Common/Sound/SE/fanfare",false,0.25f);
	}

	public static void GameOver()
	{
		LSSound.PlayBGM ("Common/Sound/TestBGM/gameover",false,0.7f);
	}
	public static void AdventureBGM()
	{
		LSSound.PlayBGM ("Common/Sound/TestBGM/Window_Shopping_9696100001_", true, 0.3f);
	}
	
	/// <summary>
	/// RaidBossBGM and RaidBossBattle pass the same flag and float and differ only in clip path.
	/// </summary>
	public static void RaidBossBGM()
	{
		LSSound.PlayBGM ("Common/Sound/TestBGM/RaidBoss", true, 0.4f);
	}
	
	public static void RaidBossBattle()
	{
		LSSound.PlayBGM ("Common/Sound/TestBGM/RaidBossBattle", true, 0.4f);
	}

	public static void GachaBGM()
	{
		LSSound.PlayBGM ("Common/Sound/TestBGM/Gacha", true, 0.5f);
	}



	public static void LevelUp(int listNumber)
	{
		// With one entry, Random.Range(0, 1) always returns 0, so this always plays the same clip.
		string[] sounds = {
			"LevelUp_",
		};
		int sel = UnityEngine.Random.Range (0, sounds.Length);
		// The only call in this class through PlaySE, passing an int 1 before the float.
		LSSound.PlaySE ("Common/Sound/Voice/" + sounds [sel], 1, 1f);
	}
	public static void BossWarning()
	{
		// BossWarning and TapAttackBomb both use 0.4, below the voice clips at 1.
		LSSound.PlaySEAutoChannel ("Common/Sound/SE/mecha13_d", 0.4f);
	}

	public static void AttackEffectSE(string fileName)
	{
		if (!attackSeEnable) {
			return;
		}
		// fileName is appended as given, so callers pass a path relative to the AttackEffect
		// folder.
		LSSound.PlaySEAutoChannel ("Common/Sound/AttackEffect/"+fileName, 0.45f);
	}

	public static void OpenTreasureBox()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/SE/treasureBoxOpen", 0.6f);
	}

	public static void BuyExCharacter()
	{
		string[] sounds = {
			"BuyExCharacter1_",
			"BuyExCharacter2_"
		};
		// The int overload of Random.Range excludes its upper bound, so with two names sel is 0 or
		// 1, each about half the time.
		int sel = UnityEngine.Random.Range (0, sounds.Length);
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/" + sounds [sel], 1f);
	}
	public static void ExCharacterLimitOver()
	{
		string[] sounds = {
			"ExCharacterLimitOver_",
			"a6"
		};
		int sel = UnityEngine.Random.Range (0, sounds.Length);
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/" + sounds [sel], 1f);
	}

	public static void BuyItem()
	{
		string[] sounds = {
			"BuyItem_"
		};
		// Single-name lists like this one always pick index 0; the same holds in GetBooster,
		// AdventureForceFinish and RaidBoss_WinSE.
		int sel = UnityEngine.Random.Range (0, sounds.Length);
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/" + sounds [sel], 1f);
	}

	public static void TapAttack()
	{
	}

	public static void LimitOver()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/limitOver", 1f);
	}

	public static void BuyCharacter()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/BuyCharacter_", 1f);
	}

	public static void GetBooster()
	{
		string[] sounds = {
			"getBooster"
		};
		int sel = UnityEngine.Random.Range (0, sounds.Length);
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/" + sounds [sel], 1f);
	}

	public static void GoAdventure()
	{
		string[] sounds = {
			"GoAdventure1_",
			"GoAdventure2_",
		};
		int sel = UnityEngine.Random.Range (0, sounds.Length);
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/" + sounds [sel], 1f);
	}
	public static void AdventureForceFinish()
	{
		string[] sounds = {
			"AdventureForceFinish_",
		};
		int sel = UnityEngine.Random.Range (0, sounds.Length);
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/" + sounds [sel], 1f);
	}

	public static void AdventureFinish()
	{
		string[] sounds = {
			"AdventureFinish1_",
			"AdventureFinish2_",
		};
		int sel = UnityEngine.Random.Range (0, sounds.Length);
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/" + sounds [sel], 1f);
	}

	public static void BossBattleStart()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/BossBattleStart_", 1f);
	}
	public static void StageClear()
	{
		string[] sounds = {
			"StageClear1_",
			"StageClear2_"
		};
		int sel = UnityEngine.Random.Range (0, sounds.Length);
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/" + sounds [sel], 1f);
	}


	public static void TapAttackBomb()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/SE/bomb", 0.4f);
	}

	public static void Keta_Cho()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/a1",1f);
	}

	public static void Keta_Jo()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/a2",1f);
	}

	public static void Keta_Kou()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/a3",1f);
	}

	public static void GachaResult_ItemGet()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/itemGet",1f);
	}
	
	public static void RaidBoss_WinSE()
	{
		string[] sounds = {
			"win"
		};
		int sel = UnityEngine.Random.Range (0, sounds.Length);
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/" + sounds [sel], 1f);
	}
	
	public static void RaidBoss_StaminaMax()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/yossya",1f);
	}
	
	public static void RaidBoss_Congratulations()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/congratulations",1f);
	}
	
	public static void RaidBoss_Request()
	{
		string[] sounds = {
			"a20_",
			"a21_"
		};
		// Each call picks one of the two lines independently, so consecutive calls can repeat the
		// same one.
		int sel = UnityEngine.Random.Range (0, sounds.Length);
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/" + sounds [sel], 1f);
	}
	
	public static void RaidBoss_PrizeGet()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/a18",1f);
	}
	
	public static void RaidBoss_LVPrizeGet()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/LVPrizeGet",1f);
	}
	
	public static void RaidBoss_BuySummon()
	{
		string[] sounds = {
			"a9",
			"a10_"
		};
		int sel = UnityEngine.Random.Range (0, sounds.Length);
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/" + sounds [sel], 1f);
	}
	
	public static void RaidBoss_BuyItem()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/a7", 1f);
	}
	
	public static void RaidBoss_BattleStart()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/Voice/RaidBoss_BattleStart", 1f);
	}
	
	public static void SummonInSE()
	{
		// This and the summon and bomb methods below read from the RaidBoss folder, all with a
		// float of 1.
		LSSound.PlaySEAutoChannel ("Common/Sound/RaidBoss/summon_in_",1f);
	}
	
	public static void SummonUnionAttackEffectSE()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/RaidBoss/summonUnionEffect_",1f);
	}
	
	public static void SummonDragonAttackEffectSE()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/RaidBoss/summonDragonEffect_",1f);
	}
	
	public static void SummonSlimeAttackEffectSE()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/RaidBoss/summonSlimeEffect_",1f);
	}
	
	public static void SummonDragonAttackSE()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/RaidBoss/summonDragonAttack_",1f);
	}
	
	public static void SummonSlimeAttackSE()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/RaidBoss/summonSlimeAttack_",1f);
	}
	
	public static void Bomb1()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/RaidBoss/bomb1_",1f);
	}
	
	public static void Bomb2()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/RaidBoss/bomb2_",1f);
	}
	
	public static void Bomb3()
	{
		LSSound.PlaySEAutoChannel ("Common/Sound/RaidBoss/bomb3_",1f);
	}
}
