/*
 * Talks to the game server for the raid-boss feature. It logs in to get a player id, loads the
 * player's own boss, requested bosses and prizes into static fields, and sends attacks, help
 * requests, stamina, prize and ranking calls. Every request goes through
 * APIHelper.CallEncryptionAPI with semicolon-joined arguments, and every transport error ends in
 * ServerErrorAction. A successful reply continues by invoking the caller's chain action. The calls
 * after login report an error while playerId is still -1, so API_Login has to succeed first.
 * API_LoadRaidBossData rebuilds requestBossInformation and then chains into API_LoadPrizeList,
 * which appends to it before the caller's action runs.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using ScottGarland;
using static com.dornetro.unityLibraries.LS;

public partial class RaidBossSetting{

    /// <summary>
    /// Derived only from the parity of currentCampaignId, with the same rule as
    /// GetBossTypeByCampaignId. For example, campaign 4 gives Dragon, while 7 or -3 (whose
    /// remainder is -1) give Slime.
    /// </summary>
    public static BossType bossType {
        get{
            if(currentCampaignId % 2 == 0){
                return BossType.Dragon;
            }
            return BossType.Slime;
        }
        set{
            // Assignments are discarded after logging, so the value can only change through
            // currentCampaignId.
            Debug.LogError("bossType is not settable");
        }
    }

    /// <summary>
    /// When playerId is already known, the server is skipped and the chain continues at once.
    /// Otherwise the reply must be an object whose "result" is "ok" and which carries a numeric
    /// "playerId". Anything else calls ServerErrorAction instead of the chain. Unlike the other
    /// calls, the app key comes from the caller rather than from Globals.
    /// </summary>
    public static void API_Login(string appUUID, string userName, Action successChainAction){
        if(playerId != -1){
            successChainAction();
            return;
        }
        // An empty user name returns without calling either the chain or ServerErrorAction, so the
        // caller's sequence just stops.
        if(UserData.getUserName() == string.Empty){return;}
        APIHelper.CallEncryptionAPI(appUUID, MAIN_SERVER_LOGIN, APIHelper.GetSemiColonList(new object[]{userName}), delegate(string json){
            Dictionary<string, object> obj = new Dictionary<string, object>();
            try{
                obj = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
            }catch(Exception e){
                ServerErrorAction();
                return;
            }
            if(obj == null){
                ServerErrorAction();
                return;
            }
            if(!obj.ContainsKey("result")){
                ServerErrorAction();
                return;
            }
            if(((string)obj["result"]) != "ok"){
                ServerErrorAction();
                return;
            }
            try{
                // MiniJSON boxes JSON integers as long, so the value must be unboxed as long
                // before narrowing to int. A direct int unbox would throw and land in the catch.
                playerId = (int)((long)obj["playerId"]);
            }catch(Exception e){
                ServerErrorAction();
                return;
            }
            successChainAction();
        }, delegate(string error){
            ServerErrorAction();
            return;
        });
    }

    /// <summary>
    /// Needs a logged-in playerId. On success it fills the stamina, campaign and boss fields, calls
    /// RaidBoss.ArrivesAirRequest, and then passes the chain on to API_LoadPrizeList rather than
    /// calling it directly.
    /// </summary>
    public static void API_LoadRaidBossData(Action successChainAction){
        if(UserData.getUserName() == string.Empty){return;}
        if(playerId == -1){
            ServerErrorAction();
            return;
        }
        // The player id is sent as a string, and the app key joins Globals.UUID and
        // Globals.dornetroAppId with an underscore.
        APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId, GET_AND_UPDATE_RAIDBOSSES_STATUS, APIHelper.GetSemiColonList(new object[]{"" + playerId}), delegate(string raidbossJson){
            Dictionary<string, object> obj = new Dictionary<string, object>();
            try{
                obj = MiniJSON.Json.Deserialize(raidbossJson) as Dictionary<string, object>;
            }catch(Exception e){
                ServerErrorAction();
                return;
            }
            if(obj == null){
                ServerErrorAction();
                return;
            }
            if(!obj.ContainsKey("player")){
                ServerErrorAction();
                return;
            }
            // Replaced before any parsing. A parse failure further down therefore leaves the list
            // empty or partly filled rather than holding the previous contents.
            requestBossInformation = new List<RaidBoss.RaidBossInformationBase>();
            try{
                Dictionary<string, object> player = obj["player"] as Dictionary<string, object>;
                // latestStamina and reinforceDeflateCount arrive as strings and are parsed. The
                // second-based counters arrive as JSON numbers and go through long.
                stamina = int.Parse((string)player["latestStamina"]);
                staminaRestoreRestTime = (int)((long)player["nextStaminaHealSec"]);
                currentCampaignId = (int)((long)obj["currentCampaignId"]);
                reinforceDeflateCount = int.Parse((string)player["reinforceDeflateCount"]);
                // Campaign start and end are read as seconds from the nested campaignData object.
                // A missing key throws into the catch below.
                Dictionary<string, object> campaignData = obj["campaignData"] as Dictionary<string, object>;
                campaignStartTime = (int)((long)campaignData["currentCampaignStartSec"]);
                campaignEndTime = (int)((long)campaignData["currentCampaignLastDateSec"]);
            }catch(Exception e){
                ServerErrorAction();
                return;
            }
            try{
                List<object> dataList = obj["bossDatas"] as List<object>;
                // Each boss is sorted by its detector. A boss found by this player goes to
                // raidBossInformation, and any other goes into requestBossInformation. If several
                // bosses match the player, the last one read wins.
                foreach (object raidBoss in dataList) {
                Dictionary<string, object> dictbossData = raidBoss as Dictionary<string, object>;
                // Ids are compared as strings. For example, playerId 42 matches a detectorPlayerId
                // of "42".
                if((string)dictbossData["detectorPlayerId"] == "" + playerId){
                    raidBossInformation = new RaidBoss.RaidBossInformationBase();
                    raidBossInformation.id = int.Parse((string)dictbossData["id"]);
                    raidBossInformation.bossLevel = int.Parse((string)dictbossData["level"]);
                    // Hit points are big-number strings, so they are parsed into
                    // ScottGarland.BigInteger rather than int.
                    raidBossInformation.bossMaxHp = new ScottGarland.BigInteger((string)dictbossData["maxHitpointBignum"]);
                    raidBossInformation.bossHp = new ScottGarland.BigInteger((string)dictbossData["currentHitpointBignum"]);
                    // A boss ends 7200 seconds (two hours) after its insert time. For example,
                    // inserted at 1000, it finishes at 8200.
                    raidBossInformation.finishTime = int.Parse((string)dictbossData["insertUnixtime"]) + 60 * 120;
                    raidBossInformation.campaignId = int.Parse((string)dictbossData["campaignId"]);
                // A single unchecked notice for any own boss is enough to set the flag. Nothing
                // here sets it back to false.
                if(!UserData.GetRaidBossStatusBool("noticeCheckedSelfBoss_" + raidBossInformation.id)){
                    noCheckNoticeSelfBoss = true;
                }
                    try{
                        Dictionary<string, BigInteger> totalAttackDamage = new Dictionary<string, BigInteger>();
                        Dictionary<string, int> totalAttackCount = new Dictionary<string, int>();
                        // attackHistoriesJSON is a JSON string embedded in the reply, so it needs
                        // its own Deserialize call. In the prize list the same data arrives as an
                        // already parsed list.
                        var attackHistories = MiniJSON.Json.Deserialize((string)dictbossData["attackHistoriesJSON"]) as List<object>;
                        // Totals and hit counts are summed per attacker id. For example, entries
                        // ("5", "100"), ("5", "50") and ("A_3", "20") give "5" a total of 150 over
                        // 2 hits and "A_3" a total of 20 over 1 hit.
                        foreach (Dictionary<string, object> attackHistory in attackHistories) {
                            string tempUUID = (string)attackHistory["id"];
                            if(!totalAttackDamage.ContainsKey(tempUUID)){
                                totalAttackDamage[tempUUID] = new ScottGarland.BigInteger("0");
                                totalAttackCount[tempUUID] = 0;
                            }
                            totalAttackDamage[tempUUID] += new ScottGarland.BigInteger((string)attackHistory["damage"]);
                            totalAttackCount[tempUUID] += 1;
                        }

                        // On the player's own boss the owner and the player are the same person,
                        // so both the owner and self fields take the same totals, or zero when the
                        // player never attacked.
                        if(totalAttackDamage.ContainsKey("" + playerId)){
                            raidBossInformation.ownerAttackCount = totalAttackCount["" + playerId];
                            raidBossInformation.selfAttackCount = totalAttackCount["" + playerId];
                            raidBossInformation.ownerTotalDamage = totalAttackDamage["" + playerId];
                            raidBossInformation.selfTotalDamage = totalAttackDamage["" + playerId];
                        }else{
                            raidBossInformation.ownerAttackCount = 0;
                            raidBossInformation.selfAttackCount = 0;
                            raidBossInformation.ownerTotalDamage = new ScottGarland.BigInteger("0");
                            raidBossInformation.selfTotalDamage = new ScottGarland.BigInteger("0");
                        }

                        // Reinforcements skip the player's own id and the "TEST" id. Ids starting
                        // with "A_" are air friends whose name comes from airFriends, and the rest
                        // are real players named by the reply. An "A_" id missing from airFriends
                        // throws and is caught below.
                        List<object> reinforcements = dictbossData["reinforcementIDs"] as List<object>;
                        List<RaidBoss.HelperBase> helperList = new List<RaidBoss.HelperBase>();
                        foreach(Dictionary<string, object> rein in reinforcements){
                            RaidBoss.HelperBase helper = new RaidBoss.HelperBase();
                            helper.UUID = (string)rein["id"];
                            if(helper.UUID == "" + playerId){
                                continue;
                            }else if(helper.UUID == "TEST"){
                                continue;
                            }else if(helper.UUID.Length >= 2 && helper.UUID.Substring(0, 2) == "A_"){
                                helper.type = RaidBoss.FriendType.Air;
                                helper.name = airFriends[helper.UUID];
                            }else{
                                helper.type = RaidBoss.FriendType.Real;
                                helper.name = (string)rein["name"];
                            }

                            if(!totalAttackDamage.ContainsKey(helper.UUID)){
                                helper.attackCount = 0;
                                helper.totalDamage = new ScottGarland.BigInteger("0");
                            }else{
                                helper.attackCount = totalAttackCount[helper.UUID];
                                helper.totalDamage = totalAttackDamage[helper.UUID];
                            }
                            // Only some reinforcement entries carry "unixtime" (API_HelpRequest
                            // sends it for the first few helpers). For the others airAttackTime
                            // keeps its default.
                            if(rein.ContainsKey("unixtime")){
                                helper.airAttackTime = (int)((long)rein["unixtime"]);
                            }

                            helperList.Add(helper);
                        }
                        // When every reinforcement was filtered out, helper is left unassigned
                        // instead of holding an empty array.
                        if(helperList.Count > 0){
                            raidBossInformation.helper = helperList.ToArray();
                        }


                    }catch(Exception e){
                        // This return leaves the whole reply handler, so the remaining bosses,
                        // ArrivesAirRequest and the prize load are all skipped.
                        ServerErrorAction();
                        return;
                    }
                }else{
                    // For another player's boss, the owner's id and name come from the detector
                    // fields, and the owner and self totals are computed separately.
                    RaidBoss.RaidBossInformationBase information = new RaidBoss.RaidBossInformationBase();
                    information.id = int.Parse((string)dictbossData["id"]);
                    information.ownerUUID = (string)dictbossData["detectorPlayerId"];
                    information.ownerName = (string)dictbossData["detectorPlayerName"];
                    information.bossLevel = int.Parse((string)dictbossData["level"]);
                    information.bossMaxHp = new ScottGarland.BigInteger((string)dictbossData["maxHitpointBignum"]);
                    information.bossHp = new ScottGarland.BigInteger((string)dictbossData["currentHitpointBignum"]);
                    information.finishTime = int.Parse((string)dictbossData["insertUnixtime"]) + 60 * 120;
                    information.campaignId = int.Parse((string)dictbossData["campaignId"]);

                // Per-boss notice keys use the "noticeCheckedRequest_" prefix, kept apart from the
                // own-boss keys.
                if(!UserData.GetRaidBossStatusBool("noticeCheckedRequest_" + information.id)){
                    noCheckNoticeRequest = true;
                }

                    try{
                        Dictionary<string, BigInteger> totalAttackDamage = new Dictionary<string, BigInteger>();
                        Dictionary<string, int> totalAttackCount = new Dictionary<string, int>();
                        var attackHistories = MiniJSON.Json.Deserialize((string)dictbossData["attackHistoriesJSON"]) as List<object>;
                        foreach (Dictionary<string, object> attackHistory in attackHistories) {
                            string tempUUID = (string)attackHistory["id"];
                            if(!totalAttackDamage.ContainsKey(tempUUID)){
                                totalAttackDamage[tempUUID] = new ScottGarland.BigInteger("0");
                                totalAttackCount[tempUUID] = 0;
                            }
                            totalAttackDamage[tempUUID] += new ScottGarland.BigInteger((string)attackHistory["damage"]);
                            totalAttackCount[tempUUID] += 1;
                        }
                        if(totalAttackDamage.ContainsKey("" + playerId)){
                            information.selfAttackCount = totalAttackCount["" + playerId];
                            information.selfTotalDamage = totalAttackDamage["" + playerId];
                        }else{
                            information.selfAttackCount = 0;
                            information.selfTotalDamage = new ScottGarland.BigInteger("0");
                        }
                        if(totalAttackDamage.ContainsKey(information.ownerUUID)){
                            information.ownerAttackCount = totalAttackCount[information.ownerUUID];
                            information.ownerTotalDamage = totalAttackDamage[information.ownerUUID];
                        }else{
                            information.ownerAttackCount = 0;
                            information.ownerTotalDamage = new ScottGarland.BigInteger("0");
                        }

                        List<object> reinforcements = dictbossData["reinforcementIDs"] as List<object>;
                        List<RaidBoss.HelperBase> helperList = new List<RaidBoss.HelperBase>();
                        foreach(Dictionary<string, object> rein in reinforcements){
                            RaidBoss.HelperBase helper = new RaidBoss.HelperBase();
                            helper.UUID = (string)rein["id"];
                            // Here the owner's id is filtered out rather than the local player's,
                            // so the player's own contribution appears among the helpers.
                            if(helper.UUID == information.ownerUUID){
                                continue;
                            }else if(helper.UUID == "TEST"){
                                continue;
                            }else if(helper.UUID.Length >= 2 && helper.UUID.Substring(0, 2) == "A_"){
                                helper.type = RaidBoss.FriendType.Air;
                                helper.name = airFriends[helper.UUID];
                            }else{
                                helper.type = RaidBoss.FriendType.Real;
                                helper.name = (string)rein["name"];
                            }
                            if(!totalAttackDamage.ContainsKey(helper.UUID)){
                                helper.attackCount = 0;
                                helper.totalDamage = new ScottGarland.BigInteger("0");
                            }else{
                                helper.attackCount = totalAttackCount[helper.UUID];
                                helper.totalDamage = totalAttackDamage[helper.UUID];
                            }
                            if(rein.ContainsKey("unixtime")){
                                helper.airAttackTime = (int)((long)rein["unixtime"]);
                            }

                            helperList.Add(helper);
                        }
                        if(helperList.Count > 0){
                            information.helper = helperList.ToArray();
                        }
                    }catch(Exception e){
                        ServerErrorAction();
                        return;
                    }
                    // Added only after the boss and its helpers have parsed completely. A boss
                    // that fails inside the inner try never reaches the list.
                    requestBossInformation.Add(information);
                }
                }
            }catch(Exception e){
                ServerErrorAction();
                return;
            }
            // Runs only after every boss parsed. The prize load that follows is what finally
            // invokes the caller's chain.
            RaidBoss.ArrivesAirRequest();
            API_LoadPrizeList(successChainAction);
        }, delegate(string error){
            ServerErrorAction();
            return;
        });
    }

    /// <summary>
    /// Returns the name that bossType would give for an arbitrary campaign, by the same even/odd
    /// rule.
    /// </summary>
    public static string GetBossTypeByCampaignId(int campaignId){
        if(campaignId % 2 == 0){
            return "Dragon";
        }
        return "Slime";
    }

    /// <summary>
    /// Called from API_LoadRaidBossData. It appends finished-boss prizes to requestBossInformation
    /// without clearing it, so it depends on that method having just rebuilt the list. The reply
    /// must contain "total", and its "rows" each hold a prize with a boss snapshot.
    /// </summary>
    private static void API_LoadPrizeList(Action successChainAction){
        if(UserData.getUserName() == string.Empty){return;}
        if(playerId == -1){
            ServerErrorAction();
            return;
        }
        APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId, GET_PRIZE_LIST, APIHelper.GetSemiColonList(new object[]{playerId}), delegate(string prizeJson){
            Dictionary<string, object> obj = new Dictionary<string, object>();
            try{
                obj = MiniJSON.Json.Deserialize(prizeJson) as Dictionary<string, object>;
            }catch(Exception e){
                ServerErrorAction();
                return;
            }
            if(obj == null){
                ServerErrorAction();
                return;
            }
            if(!obj.ContainsKey("total")){
                ServerErrorAction();
                return;
            }
            try{
                List<object> dataList = obj["rows"] as List<object>;
                foreach (object prizes in dataList) {
                    Dictionary<string, object> prize = prizes as Dictionary<string, object>;
                    // The boss snapshot is a JSON string in additionalJSON. Inside it,
                    // attackHistories and reinforcements are already lists, unlike the boss load.
                    Dictionary<string, object> raidbossData = MiniJSON.Json.Deserialize((string)prize["additionalJSON"]) as Dictionary<string, object>;
                // A prize for the player's own boss overwrites raidBossInformation, replacing
                // whatever API_LoadRaidBossData stored there.
                if((string)raidbossData["detectorPlayerId"] == "" + playerId){
                    raidBossInformation = new RaidBoss.RaidBossInformationBase();
                    // Prize entries get hit points of 0 out of 1 and no id or finishTime. They
                    // carry prizeId and the gacha point quantity instead.
                    raidBossInformation.bossMaxHp = new ScottGarland.BigInteger("1");
                    raidBossInformation.bossHp = new ScottGarland.BigInteger("0");
                    raidBossInformation.prizeId = int.Parse((string)prize["id"]);
                    raidBossInformation.prizeGachaPoint = int.Parse((string)prize["quantity"]);
                    raidBossInformation.bossLevel = int.Parse((string)raidbossData["level"]);
                    raidBossInformation.campaignId = int.Parse((string)raidbossData["campaignId"]);
                    try{
                        Dictionary<string, BigInteger> totalAttackDamage = new Dictionary<string, BigInteger>();
                        Dictionary<string, int> totalAttackCount = new Dictionary<string, int>();
                        var attackHistories = raidbossData["attackHistories"] as List<object>;
                        foreach (Dictionary<string, object> attackHistory in attackHistories) {
                            string tempUUID = (string)attackHistory["id"];
                            if(!totalAttackDamage.ContainsKey(tempUUID)){
                                totalAttackDamage[tempUUID] = new ScottGarland.BigInteger("0");
                                totalAttackCount[tempUUID] = 0;
                            }
                            totalAttackDamage[tempUUID] += new ScottGarland.BigInteger((string)attackHistory["damage"]);
                            totalAttackCount[tempUUID] += 1;
                        }

                        // This branch has no else. When the player is absent from the histories,
                        // the owner and self fields keep whatever the constructor gave them.
                        if(totalAttackDamage.ContainsKey("" + playerId)){
                            raidBossInformation.ownerAttackCount = totalAttackCount["" + playerId];
                            raidBossInformation.selfAttackCount = totalAttackCount["" + playerId];
                            raidBossInformation.ownerTotalDamage = totalAttackDamage["" + playerId];
                            raidBossInformation.selfTotalDamage = totalAttackDamage["" + playerId];
                        }

                        List<object> reinforcements = raidbossData["reinforcements"] as List<object>;
                        List<RaidBoss.HelperBase> helperList = new List<RaidBoss.HelperBase>();
                        // Prize reinforcements follow the same filtering as the boss load, but no
                        // unixtime is read for them.
                        foreach(Dictionary<string, object> rein in reinforcements){
                            RaidBoss.HelperBase helper = new RaidBoss.HelperBase();
                            helper.UUID = (string)rein["id"];
                            if(helper.UUID == "" + playerId){
                                continue;
                            }else if(helper.UUID == "TEST"){
                                continue;
                            }else if(helper.UUID.Length >= 2 && helper.UUID.Substring(0, 2) == "A_"){
                                helper.type = RaidBoss.FriendType.Air;
                                helper.name = airFriends[helper.UUID];
                            }else{
                                helper.type = RaidBoss.FriendType.Real;
                                helper.name = (string)rein["name"];
                            }

                            if(!totalAttackDamage.ContainsKey(helper.UUID)){
                                helper.attackCount = 0;
                                helper.totalDamage = new ScottGarland.BigInteger("0");
                            }else{
                                helper.attackCount = totalAttackCount[helper.UUID];
                                helper.totalDamage = totalAttackDamage[helper.UUID];
                            }

                            helperList.Add(helper);
                        }
                        if(helperList.Count > 0){
                            raidBossInformation.helper = helperList.ToArray();
                        }


                    }catch(Exception e){
                        ServerErrorAction();
                        return;
                    }
                }else{
                    RaidBoss.RaidBossInformationBase information = new RaidBoss.RaidBossInformationBase();
                    // Another player's prize mirrors the boss-load branch, but with the fixed 0/1
                    // hit points and prize fields.
                    information.ownerUUID = (string)raidbossData["detectorPlayerId"];
                    information.ownerName = (string)raidbossData["detectorPlayerName"];
                    information.bossMaxHp = new ScottGarland.BigInteger("1");
                    information.bossHp = new ScottGarland.BigInteger("0");
                    information.prizeId = int.Parse((string)prize["id"]);
                    information.prizeGachaPoint = int.Parse((string)prize["quantity"]);
                    information.bossLevel = int.Parse((string)raidbossData["level"]);
                    information.campaignId = int.Parse((string)raidbossData["campaignId"]);

                    try{
                        Dictionary<string, BigInteger> totalAttackDamage = new Dictionary<string, BigInteger>();
                        Dictionary<string, int> totalAttackCount = new Dictionary<string, int>();
                        var attackHistories = raidbossData["attackHistories"] as List<object>;
                        foreach (Dictionary<string, object> attackHistory in attackHistories) {
                            string tempUUID = (string)attackHistory["id"];
                            if(!totalAttackDamage.ContainsKey(tempUUID)){
                                totalAttackDamage[tempUUID] = new ScottGarland.BigInteger("0");
                                totalAttackCount[tempUUID] = 0;
                            }
                            totalAttackDamage[tempUUID] += new ScottGarland.BigInteger((string)attackHistory["damage"]);
                            totalAttackCount[tempUUID] += 1;
                        }
                        if(totalAttackDamage.ContainsKey("" + playerId)){
                            information.selfAttackCount = totalAttackCount["" + playerId];
                            information.selfTotalDamage = totalAttackDamage["" + playerId];
                        }else{
                            information.selfAttackCount = 0;
                            information.selfTotalDamage = new ScottGarland.BigInteger("0");
                        }
                        if(totalAttackDamage.ContainsKey(information.ownerUUID)){
                            information.ownerAttackCount = totalAttackCount[information.ownerUUID];
                            information.ownerTotalDamage = totalAttackDamage[information.ownerUUID];
                        }else{
                            information.ownerAttackCount = 0;
                            information.ownerTotalDamage = new ScottGarland.BigInteger("0");
                        }

                        List<object> reinforcements = raidbossData["reinforcements"] as List<object>;
                        List<RaidBoss.HelperBase> helperList = new List<RaidBoss.HelperBase>();
                        foreach(Dictionary<string, object> rein in reinforcements){
                            RaidBoss.HelperBase helper = new RaidBoss.HelperBase();
                            helper.UUID = (string)rein["id"];
                            if(helper.UUID == information.ownerUUID){
                                continue;
                            }else if(helper.UUID == "TEST"){
                                continue;
                            }else if(helper.UUID.Length >= 2 && helper.UUID.Substring(0, 2) == "A_"){
                                helper.type = RaidBoss.FriendType.Air;
                                helper.name = airFriends[helper.UUID];
                            }else{
                                helper.type = RaidBoss.FriendType.Real;
                                helper.name = (string)rein["name"];
                            }
                            if(!totalAttackDamage.ContainsKey(helper.UUID)){
                                helper.attackCount = 0;
                                helper.totalDamage = new ScottGarland.BigInteger("0");
                            }else{
                                helper.attackCount = totalAttackCount[helper.UUID];
                                helper.totalDamage = totalAttackDamage[helper.UUID];
                            }

                            helperList.Add(helper);
                        }
                        if(helperList.Count > 0){
                            information.helper = helperList.ToArray();
                        }
                    }catch(Exception e){
                        ServerErrorAction();
                        return;
                    }
                    // Appended after the requested bosses loaded earlier, so both live bosses and
                    // prizes share the one list.
                    requestBossInformation.Add(information);
                }
                }
            }catch(Exception e){
                ServerErrorAction();
                return;
            }

            // Reached only if every prize row parsed. Any exception in the loop goes to
            // ServerErrorAction instead.
            successChainAction();
        }, delegate(string error){
            ServerErrorAction();
            return;
        });
    }

    /// <summary>
    /// Sends the player id, boss id and damage. Damage is passed as a string so big-number values
    /// survive. The reply is not checked for a result field.
    /// </summary>
    public static void API_Attack(int raidbossId, string damage, Action successChainAction){
        if(UserData.getUserName() == string.Empty){return;}
        if(playerId == -1){
            ServerErrorAction();
            return;
        }
        APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId, ATTACK_RAIDBOSS, APIHelper.GetSemiColonList(new object[]{playerId, raidbossId, damage}), delegate(string attackJson){
            Dictionary<string, object> obj = new Dictionary<string, object>();
            try{
                obj = MiniJSON.Json.Deserialize(attackJson) as Dictionary<string, object>;
            }catch(Exception e){
                ServerErrorAction();
                return;
            }
            if(obj == null){
                ServerErrorAction();
                return;
            }
            // An optional prizeId in the reply is handed to the battle script. It is unboxed
            // through long, like the other JSON integers.
            if(obj.ContainsKey("prizeId")){
                RaidBossBattleScene.RaidBossBattleScript.directPrizeId = (int)(long)obj["prizeId"];
            }
            // The analytics event fires after every successfully parsed attack reply, before the
            // chain continues.
            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "boss_battle", "");
            
            successChainAction();
        }, delegate(string error){
            ServerErrorAction();
            return;
        });
    }

    /// <summary>
    /// Makes up the reinforcements sent to the server: a set of air friend ids, the first few of
    /// which get an arrival time and a damage share. The server reply is ignored beyond success.
    /// </summary>
    public static void API_HelpRequest(int raidbossId, int raidbossLevel, Action successChainAction){
        if(UserData.getUserName() == string.Empty){return;}
        if(playerId == -1){
            ServerErrorAction();
            return;
        }
        List<string> lastHelpRequestFriends = new List<string>();
        int count = 0;
        // Draws unique ids from "A_1" to "A_n", where n is airFriends.Count, because the int Range
        // excludes its upper bound. The loop stops at 11 ids or after 1000 draws, and the cap ends
        // the loop when fewer than 11 friends exist.
        while(lastHelpRequestFriends.Count < 11){
            count++;
            if(count > 1000){
                break;
            }
            int ri = UnityEngine.Random.Range(1, airFriends.Count + 1);
            if(lastHelpRequestFriends.IndexOf("A_" + ri) != -1){
                continue;
            }
            lastHelpRequestFriends.Add("A_" + ri);
        }
        // When the random phase got fewer than 10 ids, the unused ids are added in order until
        // there are 10 or none are left.
        if(lastHelpRequestFriends.Count < 10){
            for(int i=1;i<airFriends.Count + 1;i++){
                if(lastHelpRequestFriends.IndexOf("A_" + i) != -1){
                    continue;
                }
                lastHelpRequestFriends.Add("A_" + i);
                if(lastHelpRequestFriends.Count >= 10){
                    break;
                }
            }
        }

        string helpersJson = "[";
        // One to three helpers attack, sharing between 20 and 39 percent of the boss's max hit
        // points.
        int helpRequestCount = UnityEngine.Random.Range(1, 4);
        int remaining = UnityEngine.Random.Range(20, 40);
        int[] healPercent = new int[helpRequestCount];
        // Every share except the last is drawn from what remains, and the last share takes the
        // rest, so the shares add up to the starting total. For example, 3 helpers with 30 percent
        // might draw 12, then 5, leaving 13 for the last.
        for(int i=1;i<helpRequestCount;i++){
            healPercent[i - 1] = UnityEngine.Random.Range(1, remaining);
            if(healPercent[i - 1] < 0){
                healPercent[i - 1] = 0;
            }
            remaining -= healPercent[i - 1];
        }
        healPercent[helpRequestCount - 1] = remaining;

        // The JSON is built by hand. Every id gets an "id" field, and only the first
        // helpRequestCount entries also get "unixtime" and "damage".
        int pointer = 0;
        foreach(string id in lastHelpRequestFriends){
            pointer++;
            if(pointer != 1){
                helpersJson += ",";
            }
            helpersJson += "{";
            helpersJson += "\"id\":\"" + id + "\"";
            if(pointer <= helpRequestCount){
                // The delay is r squared times 0.8, truncated to int. With r between 4 and 70,
                // that gives 12 to 3920 seconds after the current time from Utils.GetUnixTime_JP.
                float r = UnityEngine.Random.Range(4f, 70f);
                helpersJson += ",\"unixtime\":" + (Utils.GetUnixTime_JP() + (int)(r * r * 0.8f));
                // The multiply happens before the integer divide, so small percentages keep their
                // precision. For example, a max of 1000 at 13 percent gives 130. Arithmetic binds
                // tighter than the string concatenation around it.
                helpersJson += ",\"damage\":\"" + new BigInteger(GetBossMaxHpData(raidbossLevel)) * healPercent[pointer - 1] / 100 + "\"";
            }
            helpersJson += "}";
        }
        helpersJson += "]";
        // The reply text is ignored. Success only requires that the call itself did not fail.
        APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId, CALL_FOR_REINFORCEMENTS, APIHelper.GetSemiColonList(new object[]{playerId, raidbossId, helpersJson}), delegate(string text){
            successChainAction();
        }, delegate(string error){
            ServerErrorAction();
            return;
        });
    }
    
    /// <summary>
    /// Asks the server to restore stamina. The chain continues on any successful reply without
    /// reading it.
    /// </summary>
    public static void API_StaminaMax(Action successChainAction){
        if(UserData.getUserName() == string.Empty){return;}
        if(playerId == -1){
            ServerErrorAction();
            return;
        }
        APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId, STAMINA_RESTORE, APIHelper.GetSemiColonList(new object[]{playerId}), delegate(string text){
            successChainAction();
        }, delegate(string error){
            ServerErrorAction();
            return;
        });
    }

    /// <summary>
    /// Fire-and-forget: the success callback is empty and there is no chain action. Only a failure
    /// is reported, through ServerErrorAction.
    /// </summary>
    public static void API_UseStamina(){
        if(UserData.getUserName() == string.Empty){return;}
        if(playerId == -1){
            ServerErrorAction();
            return;
        }
        
        APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId, USE_STAMINA, APIHelper.GetSemiColonList(new object[]{playerId}), delegate(string text){},
        delegate(string error){
            ServerErrorAction();
            return;
        });
    }

    /// <summary>
    /// Claims one prize by id for the player. The reply body is not read.
    /// </summary>
    public static void API_PrizeGet(int prizeId, Action successChainAction){
        if(UserData.getUserName() == string.Empty){return;}
        if(playerId == -1){
            ServerErrorAction();
            return;
        }
        APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId, GET_PRIZE, APIHelper.GetSemiColonList(new object[]{playerId, prizeId}), delegate(string text){
            successChainAction();
        }, delegate(string error){
            ServerErrorAction();
            return;
        });
    }

    /// <summary>
    /// Sends only the ranking index, though a logged-in playerId is still required. An empty reply
    /// yields an empty ranking and still continues the chain.
    /// </summary>
    public static void API_RankingListGet(int rankingIndex, Action successChainAction){
        if(UserData.getUserName() == string.Empty){return;}
        if(playerId == -1){
            ServerErrorAction();
            return;
        }

        APIHelper.CallEncryptionAPI(Globals.UUID + "_" + Globals.dornetroAppId, GET_RANKING_LIST, APIHelper.GetSemiColonList(new object[]{rankingIndex}), delegate(string json){
            List<RaidBoss.RankingDataBase> datas = new List<RaidBoss.RankingDataBase>();

            if(json == string.Empty){
                rankingData = datas.ToArray();
                successChainAction();
                return;
            }
            Dictionary<string, object> obj = new Dictionary<string, object>();
            try{
                obj = MiniJSON.Json.Deserialize(json) as Dictionary<string, object>;
            }catch(Exception e){
                ServerErrorAction();
                return;
            }
            if(obj == null){
                ServerErrorAction();
                return;
            }
            try{
                List<object> dataList = obj["rows"] as List<object>;
                int count = 0;
                // Ranks are 1-based positions in server row order, not values from the reply. For
                // example, the third row gets rank 3.
                foreach (object row in dataList) {
                    count++;
                    Dictionary<string, object> rowData = row as Dictionary<string, object>;
                    RaidBoss.RankingDataBase rankingData = new RaidBoss.RankingDataBase();
                    rankingData.rank = count;
                    rankingData.playerId = (string)rowData["playerId"];
                    rankingData.name = (string)rowData["name"];
                    rankingData.point = int.Parse((string)rowData["point"]);
                    datas.Add(rankingData);
                    // The check runs after adding, so up to 301 entries are kept. The 301st add
                    // makes Count exceed 300 and ends the loop.
                    if(datas.Count > 300){
                        break;
                    }
                }
                // The static ranking is replaced only after every kept row parsed. A bad row
                // leaves the previous ranking in place and reports an error.
                RaidBossSetting.rankingData = datas.ToArray();
            }catch(Exception e){
                ServerErrorAction();
                return;
            }
            successChainAction();
        }, delegate(string error){
            ServerErrorAction();
            return;
        });
    }
}
