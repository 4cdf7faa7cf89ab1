/*
 * Static helpers behind the raid-boss scenes. They log in to the server on a throttle, load the
 * player's own boss and the list of invited bosses, run attacks and prize claims, and settle
 * ranking rewards. Two kinds of boss pass through them: server bosses with positive ids, and "Air"
 * requests with negative ids that ArrivesAirRequest generates locally and UserData stores. Attack,
 * PrizeGet and AllPrizeGet pick the server call or the local path from the sign of the id. Results
 * reach the scene scripts through their static fields, which must be filled before
 * ChangeSceneWithBlackOut switches scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using ScottGarland;
using static com.dornetro.unityLibraries.LS;

/// <summary>
/// RaidBossの各SceneのScript用静的クラス
/// </summary>
public class RaidBoss {

    /// <summary>
    /// Unix time of the last login attempt, shared by every call. Starting at 0 means the first
    /// call passes the throttle.
    /// </summary>
    private static int ServerCheckTime = 0;
    /// <summary>
    /// Minimum number of seconds between two logins that are not forced.
    /// </summary>
    private static int ServerCheckCycle = 60;
    /// <summary>
    /// A throttled call returns silently and never runs successChainAction. For example, with the
    /// last check at 1000, a call at 1030 returns, while a call at 1060 proceeds because 1000 + 60
    /// &gt; 1060 is false. Passing antiRegulation skips the wait.
    /// </summary>
    public static void ServerLogin(Action successChainAction,bool antiRegulation = false) {
        // チェックまでの時間
        if (!antiRegulation && ServerCheckTime + ServerCheckCycle > Utils.GetUnixTime_JP()) {
            return;
        }

        // The timestamp is set before the user name is checked, so an attempt that fails on an
        // empty name still starts a new 60-second wait.
        ServerCheckTime = Utils.GetUnixTime_JP();

        string userName = UserData.getUserName();
        if (userName == string.Empty) {
            RaidBossSetting.ServerErrorAction();
            return;
        }

        // The login id is the device UUID and the app id joined by an underscore.
        RaidBossSetting.API_Login(Globals.UUID + "_" + Globals.dornetroAppId, userName, successChainAction);
    }

    /// <summary>
    /// 自分のボスをサーバから取ってきて、RaidBossInformationに入れる
    /// </summary>
    public static void GetSelfBossData() {
        // When the load succeeds, a null boss (no own boss) is still stored and the list image is
        // redrawn. ArrivesAirRequest then runs, so every fetch of the own boss is also a chance to
        // spawn new Air requests.
        RaidBossSetting.API_LoadRaidBossData(() => {
            RaidBossInformationBase boss = RaidBossSetting.raidBossInformation;
            if (boss != null) {
                boss.type = FriendType.Real;
                boss.ownerUUID = Globals.UUID;
                boss.ownerName = UserData.getUserName();
                boss.bossHpPercent = GetHpPercent(boss.bossHp, boss.bossMaxHp);
                // Seconds left on the boss; this becomes negative once finishTime has passed.
                boss.restTime = boss.finishTime - Utils.GetUnixTime_JP();
            }

            RaidBossScene.RaidBossTopScript.selfBoss = boss;
            RaidBossScene.RaidBossTopScript.SetListImage();
            ArrivesAirRequest();
        });
    }

    /// <summary>
    /// ボスの状況(HP等)更新
    /// </summary>
    /// <param name="successChainAction"></param>
    public static void CheckBossData(Action successChainAction) {

        // noCheckNoticeSelfBoss is only cleared here. noCheckNoticeRequest is raised again by the
        // loop below when an unexpired Air request has not had its notice checked.
        RaidBossSetting.noCheckNoticeSelfBoss = false;
        RaidBossSetting.noCheckNoticeRequest = false;
        List<RaidBossInformationBase> requestBossInfo = UserData.GetRequestAirFriend();
        foreach (RaidBossInformationBase bossInfo in requestBossInfo) {
            // Expired requests never raise the notice flag, even if they were never checked.
            if (bossInfo.finishTime < Utils.GetUnixTime_JP()) {
                continue;
            }
            if (UserData.GetRaidBossStatusBool("noticeCheckedRequest_" + bossInfo.id) == false) {
                RaidBossSetting.noCheckNoticeRequest = true;
            }
        }

        // The local notice check finishes before the server load starts. successChainAction is
        // handed straight to the load.
        RaidBossSetting.API_LoadRaidBossData(successChainAction);
    }

    /// <summary>
    /// 招待ボス一覧を取る
    /// </summary>
    /// <returns></returns>
    public static RaidBossInformationBase[] GetRequestBossList() {
        // Builds the display list. The stored Air requests come first, with their derived fields
        // rebuilt; the server's request bosses are appended after them. Only references are
        // copied, so the fields set below land on the same objects that GetRequestAirFriend
        // returned.
        List<RaidBossInformationBase> returnList = new List<RaidBossInformationBase>();
        List<RaidBossInformationBase> requestBossInfo = UserData.GetRequestAirFriend();

        foreach (RaidBossInformationBase bossInfo in requestBossInfo) {
            returnList.Add(bossInfo);
        }

        for (int i = 0; i < returnList.Count; i++) {
            returnList[i].type = FriendType.Air;
            // Owner names come from airFriends, keyed by the generated "A_<number>" UUIDs.
            returnList[i].ownerName = RaidBossSetting.airFriends[returnList[i].ownerUUID];
            returnList[i].bossMaxHp = new BigInteger(RaidBossSetting.GetBossMaxHpData(returnList[i].bossLevel));
            // HP is rebuilt on every call: the level's max HP, minus the owner's damage, minus
            // each helper's damage. For example, max 1000, owner 100 and helpers 300 and 700 give
            // 900, then 600, then -100, which is clamped to 0.
            returnList[i].bossHp = returnList[i].bossMaxHp;
            returnList[i].bossHp = returnList[i].bossHp - returnList[i].ownerTotalDamage;
            returnList[i].restTime = returnList[i].finishTime - Utils.GetUnixTime_JP();
            if (returnList[i].helper != null) {
                // This loop expects exactly ten helper slots, the layout that ArrivesAirRequest
                // creates.
                for (int j = 0; j < 10; j++) {
                    if (returnList[i].helper[j].UUID == Globals.UUID) {
                        returnList[i].helper[j].name = UserData.getUserName();
                    }
                    else {
                        returnList[i].helper[j].name = RaidBossSetting.airFriends[returnList[i].helper[j].UUID];
                    }

                    returnList[i].bossHp -= returnList[i].helper[j].totalDamage;
                    // The clamp runs after each subtraction, so later helpers subtract from 0,
                    // never from a negative value.
                    if (returnList[i].bossHp < 0) {
                        returnList[i].bossHp = new BigInteger("0");
                    }

                    // The slot that holds the player's UUID supplies the player's own attack count
                    // and damage for display.
                    if (returnList[i].helper[j].UUID == Globals.UUID) {
                        returnList[i].selfAttackCount = returnList[i].helper[j].attackCount;
                        returnList[i].selfTotalDamage = returnList[i].helper[j].totalDamage;
                    }
                }
            }
            returnList[i].bossHpPercent = GetHpPercent(returnList[i].bossHp, returnList[i].bossMaxHp);
        }

        // リアルボスリクエストリスト
        foreach (RaidBossInformationBase boss in RaidBossSetting.requestBossInformation) {
            // Server request bosses keep the HP the server sent. Only the remaining time and the
            // HP fraction are refreshed.
            boss.restTime = boss.finishTime - Utils.GetUnixTime_JP();
            boss.bossHpPercent = GetHpPercent(boss.bossHp, boss.bossMaxHp);
            returnList.Add(boss);
        }

        return returnList.ToArray();
    }

    /// <summary>
    /// ボスに攻撃かけたとき
    /// </summary>
    /// <param name="raidbossId"></param>
    public static void Attack(int raidbossId, BigInteger bossHp, BigInteger bossMaxHp, int bossLevel, bool isSelfBoss) {
        // The prize id is cleared here. Only AttackToAirRequest sets it again, when a hit finishes
        // an Air boss.
        RaidBossBattleScene.RaidBossBattleScript.directPrizeId = 0;
        // Points grow by 4 per level above 1. Level 11 gives 200 + 40 = 240, and a boss that is
        // not the player's own gives half of that, 120, by integer division.
        RaidBossBattleScene.RaidBossBattleScript.directPrizePoint = 200 + ((bossLevel - 1) * 4);

        if (!isSelfBoss) {
            RaidBossBattleScene.RaidBossBattleScript.directPrizePoint /= 2;
        }

        RaidBossBattleScene.RaidBossBattleScript.directPrizeBossLevel = bossLevel;
        RaidBossBattleScene.RaidBossBattleScript.effectSetting = new RaidBossBattleScene.RaidBossBattleScript.EffectSetting();
        RaidBossBattleScene.RaidBossBattleScript.effectSetting.maxHp = bossMaxHp;
        RaidBossBattleScene.RaidBossBattleScript.effectSetting.startHp = bossHp;
        RaidBossBattleScene.RaidBossBattleScript.effectSetting.bossType = RaidBossSetting.bossType;
        // A common effect is turned on when its stored level is anything other than 0.
        RaidBossBattleScene.RaidBossBattleScript.effectSetting.enableCommonDragon = (UserData.GetRaidBossStatusInt("common1Level") == 0) ? false : true;
        RaidBossBattleScene.RaidBossBattleScript.effectSetting.enableCommonSlime = (UserData.GetRaidBossStatusInt("common2Level") == 0) ? false : true;

        // Negative ids are Air requests. They are settled on the device with no server attack.
        if (raidbossId < 0) {
            AttackToAirRequest(raidbossId, bossHp);
            return;
        }

        // Damage is computed from the HP the caller passes and sent as a decimal string. The
        // battle scene opens only in the success callback.
        BigInteger damage = RaidBossSetting.GetDamage(bossHp);

        RaidBossSetting.API_Attack(
            raidbossId
            , damage + ""
            , () => {
                SceneControl.ChangeSceneWithBlackOut("RaidBossBattleScene", "RaidBossBattle");
            });


    }

    /// <summary>
    /// ALLAIRREQUESTのボスを攻撃
    /// </summary>
    /// <param name="raidbossId"></param>
    static void AttackToAirRequest(int raidbossId, BigInteger bossHp) {
        // Looks up the Air request by id; slot 0 of its helpers is the player. The first attack on
        // a request uses no stamina, because API_UseStamina runs only once the player's attack
        // count is above 0.
        List<RaidBossInformationBase> requestBossInfo = UserData.GetRequestAirFriend();

        int requestIndex = -1;
        RaidBossInformationBase beforBossInfo = new RaidBossInformationBase();
        for (int i = 0; i < requestBossInfo.Count; i++) {
            if (requestBossInfo[i].id == raidbossId) {
                requestIndex = i;
                beforBossInfo = requestBossInfo[i];
                if (beforBossInfo.helper[0].attackCount != 0) {
                    RaidBossSetting.API_UseStamina();
                }
                BigInteger damage = RaidBossSetting.GetDamage(bossHp);
                // This is true when this hit takes the rest of the boss's HP. In that case the
                // points are halved again and the prize id is recorded.
                if (bossHp <= damage) {
                    RaidBossBattleScene.RaidBossBattleScript.directPrizePoint /= 2;
                    RaidBossBattleScene.RaidBossBattleScript.directPrizeId = raidbossId;
                }
                beforBossInfo.helper[0].attackCount++;
                beforBossInfo.helper[0].totalDamage += damage;
                break;
            }
        }
        // An unknown id leaves storage untouched and opens no scene, yet the battle settings
        // already written by Attack stay in place.
        if (requestIndex == -1) {
            return;
        }
        // The updated entry is written back, and the whole list is saved at once.
        requestBossInfo[requestIndex] = beforBossInfo;

        UserData.SaveAirRequestData(requestBossInfo);
        SceneControl.ChangeSceneWithBlackOut("RaidBossBattleScene", "RaidBossBattle");
    }

    /// <summary>
    /// ボス応援リクエスト送信
    /// </summary>
    /// <param name="raidbossId"></param>
    /// <param name="raidbossLevel"></param>
    /// <param name="successChainAction"></param>
    public static void HelpRequest(int raidbossId, int raidbossLevel, Action successChainAction) {
        // Only after the help request succeeds does it reload the own boss, which can also spawn
        // Air requests, run the caller's callback and send the analytics event, in that order.
        RaidBossSetting.API_HelpRequest(raidbossId, raidbossLevel, () => {
            GetSelfBossData();
            successChainAction();
            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "boss_ouencall", string.Empty);
        });
    }

    /// <summary>
    /// ボスを招待して発射する
    /// </summary>
    public static void ArrivesAirRequest() {
        // Four guards run in this order: the cooldown, the 2:00–7:59 block by device local time, a
        // cap of 5 stored requests, and an active campaign. Only a call that passes all four
        // starts the next 180-second cooldown.
        List<RaidBossInformationBase> requestBossInfo = UserData.GetRequestAirFriend();

        if (UserData.GetRaidBossStatusInt("nextAirRequestTime") > Utils.GetUnixTime_JP()) {
            return;
        }

        // 2時～7時台は来ないようにします
        if (DateTime.Now.Hour == 2 ||
               DateTime.Now.Hour == 3 ||
               DateTime.Now.Hour == 4 ||
               DateTime.Now.Hour == 5 ||
               DateTime.Now.Hour == 6 ||
               DateTime.Now.Hour == 7) {
            return;
        }

        if (requestBossInfo.Count >= 5) {
            return;
        }

        if (RaidBossSetting.currentCampaignId == 0) {
            return;
        }

        UserData.SetRaidBossStatusInt("nextAirRequestTime", Utils.GetUnixTime_JP() + 180);

        // With integer arguments the upper bound is exclusive, so 0, 1 or 2 bosses arrive. A 0
        // still uses up the cooldown.
        int count = UnityEngine.Random.Range(0, 3);

        // n keeps the ids apart within one second. With now = 5000, the ids are -5001 and -5002.
        for (int n = 1; n <= count; n++) {

            List<string> helperList = new List<string>();
            int errorCount = 0;
            // Draws distinct air friends "A_k" at random, skipping anyone who already owns a
            // stored request. It aims for 11 names and gives up after 1000 draws. Entry 0 becomes
            // the owner and entries 1–9 the helpers.
            while (helperList.Count < 11) {
                errorCount++;
                if (errorCount > 1000) {
                    break;
                }
                // The upper bound is exclusive, so k runs from 1 to airFriends.Count.
                int id = UnityEngine.Random.Range(1, RaidBossSetting.airFriends.Count + 1);
                bool flag = false;
                // リクエスト送る人がまだ発射中なら採用しない
                foreach (RaidBossInformationBase bossInfo in requestBossInfo) {
                    if (bossInfo.ownerUUID == "A_" + id) {
                        flag = true;
                    }
                }
                if (flag) {
                    continue;
                }
                if (helperList.IndexOf("A_" + id) != -1) {
                    continue;
                }
                helperList.Add("A_" + id);
            }
            // If too few names were drawn, the list is filled in order from A_1 up to 10 entries.
            // This pass checks only for duplicates, not for friends who already own a request.
            if (helperList.Count < 10) {
                for (int i = 1; i <= RaidBossSetting.airFriends.Count; i++) {
                    if (helperList.IndexOf("A_" + i) != -1) {
                        continue;
                    }
                    helperList.Add("A_" + i);
                    if (helperList.Count >= 10) {
                        break;
                    }
                }
            }
            RaidBossInformationBase bossInfoBase = new RaidBossInformationBase();
            bossInfoBase.id = 0 - Utils.GetUnixTime_JP() - n;
            bossInfoBase.campaignId = RaidBossSetting.currentCampaignId;
            bossInfoBase.ownerUUID = helperList[0];
            // The boss expires between 500 and 4999 seconds from now.
            bossInfoBase.finishTime = Utils.GetUnixTime_JP() + UnityEngine.Random.Range(500, 5000);

            // 出現ボスのレベルを決める
            int minLevel = 0;
            // Takes the first range entry, in enumeration order, whose key is at least
            // reinforceDeflateCount, and rolls a level above the previous entry's value. With
            // {3:10, 6:20} and a count of 5, key 3 is skipped (minLevel becomes 10) and key 6
            // gives a level from 11 to 20. If no key matches, bossLevel stays 0.
            foreach (KeyValuePair<int, int> pair in RaidBossSetting.airRequestBossLevelRange) {
                if (pair.Key >= RaidBossSetting.reinforceDeflateCount) {
                    bossInfoBase.bossLevel = UnityEngine.Random.Range(minLevel + 1, pair.Value + 1);
                    break;
                }
                minLevel = pair.Value;
            }

            // 討伐した総ダメージ
            int helperCount = UnityEngine.Random.Range(1, 6);
            int attackPercent = UnityEngine.Random.Range(20, 40);
            int ownerPercent = UnityEngine.Random.Range(1, attackPercent);
            attackPercent -= ownerPercent;

            // Damage is a whole percent of the level's max HP, truncated by BigInteger division.
            BigInteger ownerDamage = new BigInteger(RaidBossSetting.GetBossMaxHpData(bossInfoBase.bossLevel)) * ownerPercent / 100;
            bossInfoBase.ownerTotalDamage = ownerDamage;
            bossInfoBase.ownerAttackCount = 1;

            int[] damagePercent = new int[helperCount];

            // Each helper except the last takes a random part of what the owner leaves. The last
            // helper gets the rest, so owner and helper shares add up to the starting percent.
            // Example: 30 with the owner's 10 leaves 20, split as 12 then 8.
            for (int m = 1; m < helperCount; m++) {
                damagePercent[m - 1] = UnityEngine.Random.Range(1, attackPercent);
                if (damagePercent[m - 1] < 0) {
                    // ダメージがマイナスの時は0にします
                    damagePercent[m - 1] = 0;
                }
                attackPercent -= damagePercent[m - 1];
            }
            damagePercent[helperCount - 1] = attackPercent;

            // There are always ten slots. Slot 0 is the player, with no damage yet. Slots 1 to
            // helperCount get a scheduled attack time and a damage share, and the remaining slots
            // carry only a UUID.
            bossInfoBase.helper = new HelperBase[10];
            bossInfoBase.helper[0] = new HelperBase();
            bossInfoBase.helper[0].UUID = Globals.UUID;
            for (int i = 1; i <= 9; i++) {
                bossInfoBase.helper[i] = new HelperBase();
                bossInfoBase.helper[i].UUID = helperList[i];

                if (i <= helperCount) {
                    float radomTime = UnityEngine.Random.Range(4f, 70f);
                    // The delay is t² × 0.8 seconds with t in [4, 70), so from 12 up to just under
                    // 3920 seconds. For example, t = 10 gives 80.
                    bossInfoBase.helper[i].airAttackTime = Utils.GetUnixTime_JP() + (int)(radomTime * radomTime * 0.8F);
                    bossInfoBase.helper[i].totalDamage = new BigInteger(RaidBossSetting.GetBossMaxHpData(bossInfoBase.bossLevel)) * damagePercent[i - 1] / 100;
                }
            }

            UserData.SaveNewAirRequest(bossInfoBase);
            // The notice flag is raised only after the request is saved.
            RaidBossSetting.noCheckNoticeRequest = true;
        }
    }

    /// <summary>
    /// ご飯回復処理
    /// </summary>
    public static void StaminaMax() {
        // The analytics event is sent only after the server confirms the stamina refill.
        RaidBossSetting.API_StaminaMax(() => {
            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "boss_kaihuku", string.Empty);
        });
    }

    /// <summary>
    /// ボスを討伐してから、勝利した時(DefuatBossの時間切れ含む)
    /// </summary>
    /// <param name="prizeId"></param>
    public static void PrizeGet(int prizeId, int getPoint, int bossLevel, bool selfBossFlag = false) {
        // These flags are set before the branch, so the Air path uses them too. On that path the
        // getPoint argument is ignored.
        RaidBossScene.RaidBossPrizeGetScript.selfBossFlag = selfBossFlag;
        RaidBossScene.RaidBossPrizeGetScript.selfBossLevel = bossLevel;

        if (prizeId < 0) {
            PrizeGetAirRequest(prizeId);
            return;
        }


        // The effect settings are filled before the request. Gacha points are added, and the scene
        // opens, only inside the success callback.
        RaidBossScene.RaidBossPrizeGetScript.effectSetting = new RaidBossScene.RaidBossPrizeGetScript.EffectSetting();
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint = getPoint;
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.prizeCount = 1;

        RaidBossSetting.API_PrizeGet(
            prizeId
            , () => {
                UserData.AddRaidBossGachaPoint(getPoint);
                SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossPrizeGet");

                if (selfBossFlag) {
                    dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "boss", "gakiha_LV" + bossLevel);
                }
            }
        );
    }

    /// <summary>
    /// An Air claim pays half the stored prizeGachaPoint, by integer division (75 gives 37). It
    /// sends the ranking point, adds the gacha points and deletes the request. The prize scene
    /// opens even when no request matches, showing 0 points.
    /// </summary>
    static void PrizeGetAirRequest(int raidbossId) {
        List<RaidBossInformationBase> requestBossInfo = UserData.GetRequestAirFriend();

        RaidBossScene.RaidBossPrizeGetScript.effectSetting = new RaidBossScene.RaidBossPrizeGetScript.EffectSetting();
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint = 0;
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.prizeCount = 1;

        for (int i = 0; i < requestBossInfo.Count; i++) {
            if (requestBossInfo[i].id == raidbossId) {
                RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint = requestBossInfo[i].prizeGachaPoint / 2;
                UserData.SendAirRequestRankingPoint(raidbossId);
                UserData.AddRaidBossGachaPoint(requestBossInfo[i].prizeGachaPoint / 2);
                UserData.DeleteAirRequest(raidbossId);
                break;
            }
        }

        SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossPrizeGet");

    }

    /// <summary>
    /// 全部賞品を受け取る
    /// </summary>
    /// 
    public static void AllPrizeGet(Dictionary<int, int> prizeList, int bossLevel, bool selfBossFlag) {
        // Works in two passes. The first settles Air entries (keys that are not positive) on the
        // device at once. The second sends a server claim for each key that is not negative and
        // adds up the displayed points and prize count.
        RaidBossScene.RaidBossPrizeGetScript.selfBossFlag = selfBossFlag;
        RaidBossScene.RaidBossPrizeGetScript.selfBossLevel = bossLevel;
        RaidBossScene.RaidBossPrizeGetScript.effectSetting = new RaidBossScene.RaidBossPrizeGetScript.EffectSetting();
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint = 0;
        RaidBossScene.RaidBossPrizeGetScript.effectSetting.prizeCount = 0;
        // Counts the Air entries so the server pass knows how many callbacks it issues.
        int airReqCount = 0;
        foreach (KeyValuePair<int, int> pair in prizeList) {
            if (pair.Key > 0) {
                continue;
            }
            airReqCount++;
            RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint += pair.Value;
            RaidBossScene.RaidBossPrizeGetScript.effectSetting.prizeCount++;
            UserData.SendAirRequestRankingPoint(pair.Key);
            UserData.AddRaidBossGachaPoint(pair.Value);
            UserData.DeleteAirRequest(pair.Key);
        }


        int count = 0;

        foreach (KeyValuePair<int, int> pair in prizeList) {
            if (pair.Key < 0) {
                continue;
            }
            count++;
            // Per-iteration copies keep each callback's own values, because count keeps changing.
            // The scene switch happens in the callback whose index equals the number of server
            // claims, which is the last one issued but not necessarily the last to finish. For
            // example, 3 Air and 2 server entries give 2, so the second server callback switches
            // the scene.
            int count_copy = count;
            int prizeListCount_copy = prizeList.Count - airReqCount;

            int KV_Value_Copy = pair.Value;
            RaidBossScene.RaidBossPrizeGetScript.effectSetting.getPoint += KV_Value_Copy;
            RaidBossScene.RaidBossPrizeGetScript.effectSetting.prizeCount++;

            RaidBossSetting.API_PrizeGet(
            pair.Key
            , () => {
                UserData.AddRaidBossGachaPoint(KV_Value_Copy);
                if (count_copy == prizeListCount_copy) {
                    SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossPrizeGet");
                }
            }
        );
        }

        // With no server claims, no callback will switch the scene, so it switches here.
        if (count == 0) {
            SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossPrizeGet");
        }
    }

    /// <summary>
    /// ランキングを更新する
    /// </summary>
    /// <param name="rankingIndex"></param>
    /// <param name="successChainAction"></param>
    public static void GetRankingData(int rankingIndex, Action successChainAction) {
        // The two loads are chained, and successChainAction runs only after both succeed.
        RaidBossSetting.API_SelfRankData(rankingIndex, () => {
            RaidBossSetting.API_RankingListGet(rankingIndex, () => {
                successChainAction();
            });
        });
    }

    /// <summary>
    /// ランキング入賞したとき
    /// </summary>
    /// <param name="campaignId"></param>
    /// <param name="rank"></param>
    public static void RankingPrizeGet(int campaignId, int rank) {
        // Returns without a reward when there is no campaign, when rank is 0 (unranked) or above
        // 5000, or when this campaign's reward was already taken.
        if (campaignId == 0) {
            return;
        }
        if (rank == 0) {
            return;
        }
        if (rank > 5000) {
            return;
        }
        if (UserData.GetRaidBossStatusBool("rankingPrizeGet_" + campaignId)) {
            return;
        }
        // Tier 10, a point payout, is the fallback. Each check below runs from the widest rank
        // limit to the narrowest, so the last one that passes wins: the best bonus the rank
        // reaches that the player does not own yet. For example, at rank 500 with chara19boost
        // owned and chara18boost not, the 950 check is the last that passes, giving 5.
        int getPrize = 10;
        // Any boss type other than "Slime" uses the Dragon table below.
        if (RaidBossSetting.GetBossTypeByCampaignId(campaignId) == "Slime") {
            if (rank <= 2000 && !UserData.RaidBossBonus["chara13boost"]) {
                getPrize = 9;
            }
            if (rank <= 1700 && !UserData.RaidBossBonus["chara15boost"]) {
                getPrize = 8;
            }
            if (rank <= 1450 && !UserData.RaidBossBonus["chara16boost"]) {
                getPrize = 7;
            }
            if (rank <= 1200 && !UserData.RaidBossBonus["chara17boost"]) {
                getPrize = 6;
            }
            if (rank <= 950 && !UserData.RaidBossBonus["chara18boost"]) {
                getPrize = 5;
            }
            if (rank <= 700 && !UserData.RaidBossBonus["chara19boost"]) {
                getPrize = 4;
            }
            if (rank <= 450 && !UserData.RaidBossBonus["chara20boost"]) {
                getPrize = 3;
            }
            if (rank <= 200 && !UserData.RaidBossBonus["kyouka_su"]) {
                getPrize = 2;
            }
            if (rank <= 30 && !UserData.RaidBossBonus["surapr"]) {
                getPrize = 1;
            }
            if (getPrize == 10) {
                // When every bonus the rank reaches is already owned, the reward is 3000 times the
                // total PPS in points.
                Counter.AddTotalPoint(BattleMemberController.GetTotalPPS() * 3000);
            }
            else if (getPrize == 9) {
                UserData.RaidBossBonus["chara13boost"] = true;
            }
            else if (getPrize == 8) {
                UserData.RaidBossBonus["chara15boost"] = true;
            }
            else if (getPrize == 7) {
                UserData.RaidBossBonus["chara16boost"] = true;
            }
            else if (getPrize == 6) {
                UserData.RaidBossBonus["chara17boost"] = true;
            }
            else if (getPrize == 5) {
                UserData.RaidBossBonus["chara18boost"] = true;
            }
            else if (getPrize == 4) {
                UserData.RaidBossBonus["chara19boost"] = true;
            }
            else if (getPrize == 3) {
                UserData.RaidBossBonus["chara20boost"] = true;
            }
            else if (getPrize == 2) {
                UserData.RaidBossBonus["kyouka_su"] = true;
            }
            else if (getPrize == 1) {
                UserData.RaidBossBonus["surapr"] = true;
            }
            RaidBossScene.RaidBossRankingPrizeScript.bossType = "Slime";
        }
        else {
            if (rank <= 2000 && !UserData.RaidBossBonus["chara1boost"]) {
                getPrize = 9;
            }
            if (rank <= 1700 && !UserData.RaidBossBonus["chara2boost"]) {
                getPrize = 8;
            }
            if (rank <= 1450 && !UserData.RaidBossBonus["chara5boost"]) {
                getPrize = 7;
            }
            if (rank <= 1200 && !UserData.RaidBossBonus["chara6boost"]) {
                getPrize = 6;
            }
            if (rank <= 950 && !UserData.RaidBossBonus["chara8boost"]) {
                getPrize = 5;
            }
            if (rank <= 700 && !UserData.RaidBossBonus["chara9boost"]) {
                getPrize = 4;
            }
            if (rank <= 450 && !UserData.RaidBossBonus["chara10boost"]) {
                getPrize = 3;
            }
            if (rank <= 200 && !UserData.RaidBossBonus["minami_su"]) {
                getPrize = 2;
            }
            if (rank <= 30 && !UserData.RaidBossBonus["dragonpri"]) {
                getPrize = 1;
            }
            if (getPrize == 10) {
                Counter.AddTotalPoint(BattleMemberController.GetTotalPPS() * 3000);
            }
            else if (getPrize == 9) {
                UserData.RaidBossBonus["chara1boost"] = true;
            }
            else if (getPrize == 8) {
                UserData.RaidBossBonus["chara2boost"] = true;
            }
            else if (getPrize == 7) {
                UserData.RaidBossBonus["chara5boost"] = true;
            }
            else if (getPrize == 6) {
                UserData.RaidBossBonus["chara6boost"] = true;
            }
            else if (getPrize == 5) {
                UserData.RaidBossBonus["chara8boost"] = true;
            }
            else if (getPrize == 4) {
                UserData.RaidBossBonus["chara9boost"] = true;
            }
            else if (getPrize == 3) {
                UserData.RaidBossBonus["chara10boost"] = true;
            }
            else if (getPrize == 2) {
                UserData.RaidBossBonus["minami_su"] = true;
            }
            else if (getPrize == 1) {
                UserData.RaidBossBonus["dragonpri"] = true;
            }
            RaidBossScene.RaidBossRankingPrizeScript.bossType = "Dragon";
        }

        // The claimed flag is saved only after the reward is granted, just before the prize scene
        // reads getPrize and bossType.
        RaidBossScene.RaidBossRankingPrizeScript.getPrize = getPrize;
        UserData.SetRaidBossStatusBool("rankingPrizeGet_" + campaignId, true);
        SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossRankingPrize");
    }

    /// <summary>
    /// Checks ranking 1 first. Ranking 2 is loaded only when ranking 1 has rank 0 or a rank of 5000
    /// or more, so an already-claimed ranking 1 prize means IsAction is not called at all. IsAction
    /// receives the ranking index, the rank and the campaign id, read from the shared
    /// selfRankingData after each load.
    /// </summary>
    public static void IsRankingPrize(Action<int, int, int> IsAction) {
        RaidBossSetting.API_SelfRankData(1, () => {
            if (RaidBossSetting.selfRankingData.rank != 0 && RaidBossSetting.selfRankingData.rank < 5000) {
                if (!UserData.GetRaidBossStatusBool("rankingPrizeGet_" + RaidBossSetting.selfRankingData.campaignId)) {
                    IsAction(1, RaidBossSetting.selfRankingData.rank, RaidBossSetting.selfRankingData.campaignId);
                }
            }
            else {
                RaidBossSetting.API_SelfRankData(2, () => {
                    if (RaidBossSetting.selfRankingData.rank != 0 && RaidBossSetting.selfRankingData.rank < 5000) {
                        if (!UserData.GetRaidBossStatusBool("rankingPrizeGet_" + RaidBossSetting.selfRankingData.campaignId)) {
                            IsAction(2, RaidBossSetting.selfRankingData.rank, RaidBossSetting.selfRankingData.campaignId);
                        }
                    }
                });
            }
        });
    }

    /// <summary>
    /// HPの割合(0～1)を返す
    /// </summary>
    /// <param name="value"></param>
    /// <param name="maxValue"></param>
    /// <returns></returns>
    public static float GetHpPercent(BigInteger value, BigInteger maxValue) {
        // Multiplying by 10000 before the division keeps four decimal places in integer math. For
        // example, 1234 of 5000 gives 2468, which becomes 0.2468.
        BigInteger per10000 = value * 10000 / maxValue;
        // The BigInteger reaches float through its decimal string.
        float percent = float.Parse(per10000.ToString()) / 10000f;
        if (percent < 0f) {
            percent = 0f;
        }
        if (percent > 1f) {
            percent = 1f;
        }
        return percent;
    }

    /// <summary>
    /// ヘルパーをダメージの多い順に並べる
    /// </summary>
    /// <param name="beforSort"></param>
    /// <returns></returns>
    public static HelperBase[] SortHelperByDamage(HelperBase[] beforSort) {
        // A selection sort. Each pass takes the largest damage not yet taken; IndexOf matches by
        // reference, since HelperBase overrides no Equals. The strict comparison keeps the earlier
        // of two equal entries. The -1 sentinel lets zero damage win. A pass that finds nothing
        // adds the blank sentinel helper instead.
        List<HelperBase> sortedList = new List<HelperBase>();
        for (int n = 0; n < beforSort.Length; n++) {
            HelperBase topHelper = new HelperBase();
            topHelper.totalDamage = new BigInteger("-1");
            foreach (HelperBase helper in beforSort) {
                if (topHelper.totalDamage < helper.totalDamage && sortedList.IndexOf(helper) == -1) {
                    topHelper = helper;
                }
            }
            sortedList.Add(topHelper);
        }
        return sortedList.ToArray();
    }


    /// <summary>
    /// ボスの種類
    /// </summary>
    public enum FriendType {
        /// <summary>
        /// Real marks bosses loaded from the server, and Air marks locally generated requests.
        /// </summary>
        Real,
        Air
    }

    /// <summary>
    /// ボス情報
    /// </summary>
    public class RaidBossInformationBase {
        /// <summary>
        /// Positive for server bosses and negative for locally generated Air requests, which use
        /// minus the creation time minus n.
        /// </summary>
        public int id = 0;
        public int campaignId;
        public FriendType type;
        public string ownerUUID;
        public string ownerName;
        public int ownerAttackCount;
        /// <summary>
        /// For Air requests, this is subtracted from the level's max HP to rebuild the boss's HP.
        /// </summary>
        public BigInteger ownerTotalDamage;
        public int bossLevel;
        public BigInteger bossMaxHp;
        public BigInteger bossHp;
        public float bossHpPercent;
        /// <summary>
        /// finishTime minus the current time, refreshed whenever the lists are built.
        /// </summary>
        public int restTime;
        public int finishTime;
        /// <summary>
        /// Air requests always have ten slots, with the player in slot 0.
        /// </summary>
        public HelperBase[] helper;
        public int prizeId;
        /// <summary>
        /// An Air request claim pays half of this.
        /// </summary>
        public int prizeGachaPoint;
        public int selfAttackCount;
        public BigInteger selfTotalDamage;
        public int isRankingPointSent;
    }

    /// <summary>
    /// ヘルパー情報
    /// </summary>
    public class HelperBase {
        public FriendType type;
        public string UUID;
        public string name;
        public int attackCount;
        public BigInteger totalDamage;
        /// <summary>
        /// The time set for a generated helper's attack, in the same seconds as
        /// Utils.GetUnixTime_JP.
        /// </summary>
        public int airAttackTime;
    }

    /// <summary>
    /// ランキングのデータリスト
    /// </summary>
    public class RankingDataBase {
        public string playerId;
        public string name;
        /// <summary>
        /// A rank of 0 is treated as unranked by the prize checks.
        /// </summary>
        public int rank;
        public int point;
        public int campaignId;
        public int campaignStartTime;
        public int campaignEndTime;
    }

    /// <summary>
    /// ボスとアカウント+空リクエストからもらえる賞品の情報
    /// </summary>
    public class RaidBossPrizeSettingBase {
        public int odds;
        public RaidBossPrizeType type;
        public int boosterTarget;
        public int boosterEffective;
        public int goldSecond;
    }

    /// <summary>
    /// ボス賞品の種類
    /// </summary>
    public enum RaidBossPrizeType {
        Booster,
        Gold
    }

}
