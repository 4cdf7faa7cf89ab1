using System.Collections.Generic;

public partial class RaidBossSetting
{
    /// <summary>
    /// Fills the request sets and the raid tables; called once at start-up from
    /// AppSetting.Initialize. Each request set is its server's address plus the API name.
    /// </summary>
    public static void Initialize()
    {
        MAIN_SERVER_LOGIN = new APIHelper.EncQuerySet(MAIN_SERVER_URL + "MAIN_SERVER_LOGIN", API_KEY);
        GET_AND_UPDATE_RAIDBOSSES_STATUS = new APIHelper.EncQuerySet(RAIDBOSS_SERVER_URL + "GET_AND_UPDATE_RAIDBOSSES_STATUS", API_KEY);
        ATTACK_RAIDBOSS = new APIHelper.EncQuerySet(RAIDBOSS_SERVER_URL + "ATTACK_RAIDBOSS", API_KEY);
        CALL_FOR_REINFORCEMENTS = new APIHelper.EncQuerySet(RAIDBOSS_SERVER_URL + "CALL_FOR_REINFORCEMENTS", API_KEY);
        STAMINA_RESTORE = new APIHelper.EncQuerySet(RAIDBOSS_SERVER_URL + "STAMINA_RESTORE", API_KEY);
        USE_STAMINA = new APIHelper.EncQuerySet(RAIDBOSS_SERVER_URL + "USE_STAMINA", API_KEY);
        GET_RANKING_LIST = new APIHelper.EncQuerySet(RAIDBOSS_RANKING_SERVER_URL + "GET_RANKING_LIST", API_KEY);
        GET_OLD_RANK = new APIHelper.EncQuerySet(RAIDBOSS_RANKING_SERVER_URL + "GET_OLD_RANK", API_KEY);
        GET_CURRENT_RANK = new APIHelper.EncQuerySet(RAIDBOSS_RANKING_SERVER_URL + "GET_CURRENT_RANK", API_KEY);
        ADD_RANKING_POINT = new APIHelper.EncQuerySet(RAIDBOSS_RANKING_SERVER_URL + "ADD_RANKING_POINT", API_KEY);
        GET_PRIZE_LIST = new APIHelper.EncQuerySet(PRIZE_SERVER_URL + "GET_PRIZE_LIST", API_KEY);
        GET_PRIZE = new APIHelper.EncQuerySet(PRIZE_SERVER_URL + "GET_PRIZE", API_KEY);

        // Diamond price of summon levels 1-3, and each level's damage in percent of the boss HP
        // (+10 when both summons are owned, so 60% at most).
        summonPrice[1] = new Dictionary<int, int> { { 1, 100 }, { 2, 200 }, { 3, 300 } };
        summonPrice[2] = new Dictionary<int, int> { { 1, 100 }, { 2, 200 }, { 3, 300 } };
        summonEffective[1] = new Dictionary<int, int> { { 0, 0 }, { 1, 20 }, { 2, 35 }, { 3, 50 } };
        summonEffective[2] = new Dictionary<int, int> { { 0, 0 }, { 1, 20 }, { 2, 35 }, { 3, 50 } };

        // Diamond price of item levels 1-3, and each level's effect (index 4 repeats the top
        // level for the shop's "next" label): items 1 and 4 multiply the girls' damage, items 2
        // and 5 take a percent of the remaining HP, items 3 and 6 deal a multiple of the PPS.
        itemPrice[1] = new Dictionary<int, int> { { 1, 50 }, { 2, 100 }, { 3, 200 } };
        itemPrice[2] = new Dictionary<int, int> { { 1, 50 }, { 2, 100 }, { 3, 200 } };
        itemPrice[3] = new Dictionary<int, int> { { 1, 50 }, { 2, 100 }, { 3, 200 } };
        itemPrice[4] = new Dictionary<int, int> { { 1, 50 }, { 2, 100 }, { 3, 200 } };
        itemPrice[5] = new Dictionary<int, int> { { 1, 50 }, { 2, 100 }, { 3, 200 } };
        itemPrice[6] = new Dictionary<int, int> { { 1, 50 }, { 2, 100 }, { 3, 200 } };
        itemEffective[1] = new Dictionary<int, int> { { 0, 1 }, { 1, 2 }, { 2, 3 }, { 3, 5 }, { 4, 5 } };
        itemEffective[2] = new Dictionary<int, int> { { 0, 0 }, { 1, 5 }, { 2, 10 }, { 3, 20 }, { 4, 20 } };
        itemEffective[3] = new Dictionary<int, int> { { 0, 0 }, { 1, 500 }, { 2, 1000 }, { 3, 2000 }, { 4, 2000 } };
        itemEffective[4] = new Dictionary<int, int> { { 0, 1 }, { 1, 2 }, { 2, 3 }, { 3, 5 }, { 4, 5 } };
        itemEffective[5] = new Dictionary<int, int> { { 0, 0 }, { 1, 5 }, { 2, 10 }, { 3, 20 }, { 4, 20 } };
        itemEffective[6] = new Dictionary<int, int> { { 0, 0 }, { 1, 500 }, { 2, 1000 }, { 3, 2000 }, { 4, 2000 } };

        airFriends["A_1"] = "さくら";
        airFriends["A_2"] = "ゆうき";
        airFriends["A_3"] = "ひなた";
        airFriends["A_4"] = "そうた";
        airFriends["A_5"] = "あおい";
        airFriends["A_6"] = "はると";
        airFriends["A_7"] = "みお";
        airFriends["A_8"] = "りく";
        airFriends["A_9"] = "ゆい";
        airFriends["A_10"] = "かいと";
        airFriends["A_11"] = "めい";
        airFriends["A_12"] = "れん";
        airFriends["A_13"] = "こはる";
        airFriends["A_14"] = "たくみ";
        airFriends["A_15"] = "なな";
        airFriends["A_16"] = "しょう";

        // While reinforceDeflateCount is at most the key, friends' bosses are at most the value's level.
        airRequestBossLevelRange[5] = 5;
        airRequestBossLevelRange[20] = 15;
        airRequestBossLevelRange[50] = 30;
        airRequestBossLevelRange[100] = 50;
        airRequestBossLevelRange[int.MaxValue] = 100;

        InitializeBossMaxHpData();

        NGWords = new string[] { "死ね", "殺す", "fuck", "shit" };
    }
}
