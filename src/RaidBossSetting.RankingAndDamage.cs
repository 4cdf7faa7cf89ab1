/*
 * Masks listed words in player names, loads the player's own raid ranking entry, submits ranking
 * points, works out the damage of one boss attack, and looks up boss max HP by level.
 * API_SelfRankData and API_AddRankingPoint need a non-empty user name and a playerId other than -1
 * before they call the server. They call successChainAction only after the shared selfRankingData
 * has been filled, and they route malformed or failed responses to ServerErrorAction. Past
 * rankings are kept in raid boss status strings keyed by campaign id, so each older campaign is
 * fetched from the server at most once while that cache entry exists. GetDamage both returns the
 * total and writes each damage component into the battle scene's effectSetting.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using static com.dornetro.unityLibraries.LS;
using MiniJSON;
using ScottGarland;
using static RaidBoss;

public partial class RaidBossSetting
{
    /// <summary>
    /// Returns an empty string for null, otherwise replaces every occurrence of each listed word
    /// with "***" in list order, so "abcd" with the word "bc" becomes "a***d"; a later word that
    /// overlapped an already masked span no longer matches.
    /// </summary>
    public static string CheckNGWord(string name)
    {
        if (name == null)
        {
            return string.Empty;
        }

        foreach (string word in NGWords)
        {
            if (name.Contains(word))
            {
                name = name.Replace(word, "***");
            }
        }
        return name;
    }

    /// <summary>
    /// A rankingIndex of 0 means the current campaign, and n means n campaigns back. An empty user
    /// name returns silently, with neither the callback nor ServerErrorAction.
    /// </summary>
    public static void API_SelfRankData(int rankingIndex, Action successChainAction)
    {
        if (UserData.getUserName() == string.Empty)
        {
            return;
        }

        if (playerId == -1)
        {
            ServerErrorAction();
            return;
        }
        // Reset first so a cache hit starts from a fresh object; the cache holds no name, so name
        // stays unset on that path.
        selfRankingData = new RankingDataBase();

        // ランキングインデックスと該当キャンペーンIDを結びつける
        int cacheTargetCampaignId = currentCampaignId - rankingIndex;

        // 現在キャンペーン中のキャンペーンIDを取得できていない場合、もしくは今回が現在のランキングの場合はAPIを叩く
        // それ以外はキャッシュしているランキングを叩く
        if (currentCampaignId != 0 && rankingIndex != 0 && UserData.GetRaidBossStatusString("selfRankCache_" + cacheTargetCampaignId) != string.Empty)
        {
            // Cache format is "rank,point,startTime,endTime", as written further down, e.g.
            // "12,3400,100,200" gives rank 12 and point 3400.
            string[] splitData = UserData.GetRaidBossStatusString("selfRankCache_" + cacheTargetCampaignId).Split(',');

            selfRankingData.rank = int.Parse(splitData[0]);
            selfRankingData.point = int.Parse(splitData[1]);
            // The id is derived locally, e.g. currentCampaignId 20 with rankingIndex 2 gives
            // campaign 18.
            selfRankingData.campaignId = cacheTargetCampaignId;
            selfRankingData.campaignStartTime = int.Parse(splitData[2]);
            selfRankingData.campaignEndTime = int.Parse(splitData[3]);
            successChainAction.Invoke();
            return;
        }


        // A past ranking is fetched from the server when it is not cached or when
        // currentCampaignId is still 0.
        if (rankingIndex != 0)
        {
            APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId,
                                GET_OLD_RANK,
                                APIHelper.GetSemiColonList(rankingIndex, playerId),
            (json) =>
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                try
                {
                    // The "as" cast yields null when the JSON is not an object, which the null
                    // check below treats as a server error.
                    result = Json.Deserialize(json) as Dictionary<string, object>;
                }
                catch (Exception)
                {
                    ServerErrorAction();
                    return;
                }
                if (result == null)
                {
                    ServerErrorAction();
                    return;
                }

                selfRankingData = new RankingDataBase();

                try
                {
                    // On this endpoint status is a JSON number; 40, 41 and 42 leave rank 0 and
                    // skip name and campaign fields, yet the entry is still cached below.
                    if (((long)result["status"]) == 40 || ((long)result["status"]) == 41 || ((long)result["status"]) == 42)
                    {
                        // 順位外
                        selfRankingData.rank = 0;
                    }
                    else
                    {
                        if (((long)result["status"]) == 0)
                        {
                            selfRankingData.rank = 0;
                        }
                        else
                        {
                            // Here rank arrives as a number but point as a string, so the casts
                            // differ; a mismatched type throws and is caught as a server error.
                            selfRankingData.rank = (int)(long)result["rank"];
                            selfRankingData.point = int.Parse((string)result["point"]);
                        }

                        selfRankingData.name = UserData.getUserName();

                        // A missing weeklyData makes the indexer below throw on null, which the
                        // catch turns into ServerErrorAction.
                        Dictionary<string, object> weeklyData = result["weeklyData"] as Dictionary<string, object>;
                        selfRankingData.campaignId = (int)(long)weeklyData["campaignId"];
                        selfRankingData.campaignStartTime = (int)(long)weeklyData["currentCampaignStartSec"];
                        selfRankingData.campaignEndTime = (int)(long)weeklyData["currentCampaignLastDateSec"];
                    }

                }
                catch (Exception)
                {
                    ServerErrorAction();
                    return;
                }

                if (rankingIndex != 0)
                {
                    // The cache key uses the locally derived campaign id, not the campaignId
                    // returned in weeklyData.
                    string text = string.Empty;
                    text += selfRankingData.rank + ",";
                    text += selfRankingData.point + ",";
                    text += selfRankingData.campaignStartTime + ",";
                    text += selfRankingData.campaignEndTime;
                    UserData.SetRaidBossStatusString("selfRankCache_" + cacheTargetCampaignId, text);
                }
                successChainAction();
            },
            (error) =>
            {
                ServerErrorAction();
                return;
            });
        }
        else
        {
            // For the current campaign the campaign id and times come from the locally held static
            // values, not from the response.
            APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId,
                                GET_CURRENT_RANK,
                                APIHelper.GetSemiColonList("" + playerId),
            (json) =>
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                try
                {
                    result = Json.Deserialize(json) as Dictionary<string, object>;
                }
                catch (Exception)
                {
                    ServerErrorAction();
                    return;
                }
                if (result == null)
                {
                    ServerErrorAction();
                    return;
                }

                selfRankingData = new RankingDataBase();
                selfRankingData.campaignId = currentCampaignId;
                selfRankingData.campaignStartTime = campaignStartTime;
                selfRankingData.campaignEndTime = campaignEndTime;
                selfRankingData.name = UserData.getUserName();

                try
                {
                    // This endpoint sends status as a string, so a non-string value throws
                    // InvalidCastException and ends in ServerErrorAction.
                    if ((string)result["status"] == "false")
                    {
                        selfRankingData.rank = 0;
                    }
                    else
                    {
                        selfRankingData.rank = int.Parse((string)result["rank"]);
                        selfRankingData.point = int.Parse((string)result["point"]);
                    }

                }
                catch (Exception)
                {
                    ServerErrorAction();
                    return;
                }

                successChainAction();
            },
            (error) =>
            {
                ServerErrorAction();
                return;
            });
        }
    }

    /// <summary>
    /// Sends playerId, point and campaignId; the response body is ignored, and on error nothing
    /// happens, so successChainAction is not called and no error action runs.
    /// </summary>
    public static void API_AddRankingPoint(int point, int campaignId, Action successChainAction)
    {
        if (UserData.getUserName() == string.Empty)
        {
            return;
        }

        if (playerId == -1)
        {
            ServerErrorAction();
            return;
        }

        APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId,
                                 ADD_RANKING_POINT,
                                 APIHelper.GetSemiColonList("" + playerId, "" + point, "" + campaignId),
            (status) =>
            {
                successChainAction();
            },
            (error) =>
            {
                return;
            });
    }

    /// <summary>
    /// Chooses which summon and item tables GetDamage reads and which items count as flat PPS
    /// bonuses.
    /// </summary>
    public enum BossType
    {
        Dragon,
        Slime
    }

    /// <summary>
    /// bossHp is only read, never reduced here. Summon damage comes first, then a percentage of
    /// whatever HP remains, then amounts scaled by total PPS; all arithmetic is BigInteger with
    /// truncating division.
    /// </summary>
    public static BigInteger GetDamage(BigInteger bossHp)
    {
        BigInteger damageTotal = new BigInteger("0");
        BigInteger tempBossHp = bossHp;
        BigInteger ppsTotal = BattleMemberController.GetTotalPPS();
        BigInteger sommonDamage = new BigInteger("0");
        if (bossType == BossType.Dragon)
        {
            // Dragon summon: both commons set gives (summonEffective[1][common1Level] + 10)% of
            // full HP, e.g. 10000 HP at 20 gives 3000. common1 alone gives the plain percentage,
            // common2 alone gives ppsTotal * 300, and neither gives 0.
            if (UserData.GetRaidBossStatusInt("common1Level") != 0 && UserData.GetRaidBossStatusInt("common2Level") != 0)
            {
                sommonDamage = (bossHp * (summonEffective[1][UserData.GetRaidBossStatusInt("common1Level")] + 10)) / 100;
            }
            else if (UserData.GetRaidBossStatusInt("common1Level") != 0 && UserData.GetRaidBossStatusInt("common2Level") == 0)
            {
                sommonDamage = (bossHp * summonEffective[1][UserData.GetRaidBossStatusInt("common1Level")]) / 100;
            }
            else if (UserData.GetRaidBossStatusInt("common1Level") == 0 && UserData.GetRaidBossStatusInt("common2Level") != 0)
            {
                sommonDamage = ppsTotal * 300;
            }
            damageTotal += sommonDamage;
            tempBossHp -= sommonDamage;
            RaidBossBattleScene.RaidBossBattleScript.effectSetting.SommonDamage = sommonDamage;

            // Clamped so a summon larger than the boss HP cannot make the percentage item below
            // negative.
            if (tempBossHp < 0) { tempBossHp = new BigInteger("0"); }

            // Continuing the example, 7000 remaining HP with itemEffective 10 adds 700.
            damageTotal += (tempBossHp * itemEffective[2][UserData.GetRaidBossStatusInt("item2Level")]) / 100;
            RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[2] = (tempBossHp * itemEffective[2][UserData.GetRaidBossStatusInt("item2Level")]) / 100;

            // PPSをかけるダメージ量
            damageTotal += ppsTotal * 1000 * itemEffective[1][UserData.GetRaidBossStatusInt("item1Level")];
            // bombDamage[1] receives the item1 level itself, while its damage value is stored in
            // girlsDamage.
            RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[1] = UserData.GetRaidBossStatusInt("item1Level");
            RaidBossBattleScene.RaidBossBattleScript.effectSetting.girlsDamage = ppsTotal * 1000 * itemEffective[1][UserData.GetRaidBossStatusInt("item1Level")];

            // This item adds a flat multiple of PPS, unlike the percentage item above.
            damageTotal += ppsTotal * itemEffective[3][UserData.GetRaidBossStatusInt("item3Level")];
            RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[3] = ppsTotal * itemEffective[3][UserData.GetRaidBossStatusInt("item3Level")];

            // Items 4 to 6 add a fixed ppsTotal * 100 each whenever their level is non-zero,
            // whatever that level is.
            if (UserData.GetRaidBossStatusInt("item4Level") != 0)
            {
                damageTotal += ppsTotal * 100;
                RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[4] = ppsTotal * 100;
            }
            if (UserData.GetRaidBossStatusInt("item5Level") != 0)
            {
                damageTotal += ppsTotal * 100;
                RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[5] = ppsTotal * 100;
            }
            if (UserData.GetRaidBossStatusInt("item6Level") != 0)
            {
                damageTotal += ppsTotal * 100;
                RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[6] = ppsTotal * 100;
            }
        }
        else
        {
            // Slime mirrors the Dragon rules with the roles of the commons swapped: the percentage
            // uses summonEffective[2] indexed by common2Level, and common1 alone gives ppsTotal *
            // 300.
            if (UserData.GetRaidBossStatusInt("common1Level") != 0 && UserData.GetRaidBossStatusInt("common2Level") != 0)
            {
                sommonDamage = (bossHp * (summonEffective[2][UserData.GetRaidBossStatusInt("common2Level")] + 10)) / 100;
            }
            else if (UserData.GetRaidBossStatusInt("common1Level") != 0 && UserData.GetRaidBossStatusInt("common2Level") == 0)
            {
                sommonDamage = ppsTotal * 300;
            }
            else if (UserData.GetRaidBossStatusInt("common1Level") == 0 && UserData.GetRaidBossStatusInt("common2Level") != 0)
            {
                sommonDamage = (bossHp * (summonEffective[2][UserData.GetRaidBossStatusInt("common2Level")])) / 100;
            }
            damageTotal += sommonDamage;
            tempBossHp -= sommonDamage;
            RaidBossBattleScene.RaidBossBattleScript.effectSetting.SommonDamage = sommonDamage;

            if(tempBossHp < 0) { tempBossHp = new BigInteger("0"); }

            // For Slime, item5 takes the share of remaining HP, item4 the PPS * 1000 term, item6
            // the plain PPS term, and items 1 to 3 the fixed bonuses.
            damageTotal += (tempBossHp * itemEffective[5][UserData.GetRaidBossStatusInt("item5Level")]) / 100;
            RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[5] = ((tempBossHp * itemEffective[5][UserData.GetRaidBossStatusInt("item5Level")])) / 100;

            // PPSをかけるダメージ量
            damageTotal += ppsTotal * 1000 * itemEffective[4][UserData.GetRaidBossStatusInt("item4Level")];
            // As in the Dragon branch, the bomb slot holds the level and girlsDamage holds the
            // amount.
            RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[4] = UserData.GetRaidBossStatusInt("item4Level");
            RaidBossBattleScene.RaidBossBattleScript.effectSetting.girlsDamage = ppsTotal * 1000 * itemEffective[4][UserData.GetRaidBossStatusInt("item4Level")];

            damageTotal += ppsTotal * itemEffective[6][UserData.GetRaidBossStatusInt("item6Level")];
            RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[6] = ppsTotal * itemEffective[6][UserData.GetRaidBossStatusInt("item6Level")];

            if (UserData.GetRaidBossStatusInt("item1Level") != 0)
            {
                damageTotal += ppsTotal * 100;
                RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[1] = ppsTotal * 100;
            }
            if (UserData.GetRaidBossStatusInt("item2Level") != 0)
            {
                damageTotal += ppsTotal * 100;
                RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[2] = ppsTotal * 100;
            }
            if (UserData.GetRaidBossStatusInt("item3Level") != 0)
            {
                damageTotal += ppsTotal * 100;
                RaidBossBattleScene.RaidBossBattleScript.effectSetting.bombDamage[3] = ppsTotal * 100;
            }
        }

        return damageTotal;
    }

    /// <summary>
    /// Levels above 1500 are clamped to 1500, so 2000 reads entry 1500. There is no lower clamp, so
    /// the level must be a valid index into bossMaxHpData.
    /// </summary>
    public static string GetBossMaxHpData(int bossLevel)
    {
        if (bossLevel >= 1501) { bossLevel = 1500; }
        return bossMaxHpData[bossLevel];
    }
}
