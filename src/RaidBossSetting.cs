/*
 * Holds one shared, static copy of raid boss settings and state: endpoint URLs built from a single
 * base address, request descriptors, player and campaign values, boss and ranking data, nested
 * price and effect tables, and a word list. Every part of this partial class reads and writes
 * these same fields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class RaidBossSetting
{
  /// <summary>
  /// The environment variable is used when it is set, and the fallback applies only when it is
  /// null.
  /// </summary>
  static readonly string BASE_URL = Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "https://game-server.example/API/";
  /// <summary>
  /// Static initializers run in textual order, so BASE_URL must stay above these lines; if it were
  /// null here, this would evaluate to just "base_api/".
  /// </summary>
  static readonly string MAIN_SERVER_URL = BASE_URL + "base_api/";
  static readonly string RAIDBOSS_SERVER_URL = BASE_URL + "raidboss_api/";
  static readonly string RAIDBOSS_RANKING_SERVER_URL = BASE_URL + "raidboss_ranking_api/";
  static readonly string PRIZE_SERVER_URL = BASE_URL + "prize_api/";

  public static Action ServerErrorAction;

  static APIHelper.EncQuerySet MAIN_SERVER_LOGIN;
  static APIHelper.EncQuerySet GET_AND_UPDATE_RAIDBOSSES_STATUS;
  static APIHelper.EncQuerySet ATTACK_RAIDBOSS;
  static APIHelper.EncQuerySet CALL_FOR_REINFORCEMENTS;
  static APIHelper.EncQuerySet GET_CURRENT_RANK;
  static APIHelper.EncQuerySet GET_RANKING_LIST;
  static APIHelper.EncQuerySet STAMINA_RESTORE;
  static APIHelper.EncQuerySet GET_PRIZE_LIST;
  static APIHelper.EncQuerySet GET_PRIZE;
  static APIHelper.EncQuerySet USE_STAMINA;
  static APIHelper.EncQuerySet ADD_RANKING_POINT;
  static APIHelper.EncQuerySet GET_OLD_RANK;

  /// <summary>
  /// Starts at -1, while the other int fields start at 0.
  /// </summary>
  public static int playerId = -1;
  public static int campaignStartTime;
  public static int campaignEndTime;
  public static int stamina;
  public static int staminaRestoreRestTime;
  public static RaidBoss.RaidBossInformationBase raidBossInformation;
  public static List<RaidBoss.RaidBossInformationBase> requestBossInformation;
  public static RaidBoss.RankingDataBase selfRankingData;
  public static RaidBoss.RankingDataBase[] rankingData;
  public static int currentCampaignId;
  public static int reinforceDeflateCount;

  public static bool noCheckNoticeSelfBoss;
  public static bool noCheckNoticeRequest;

  /// <summary>
  /// Two int keys lead to an int value, as in summonPrice[a][b]. The dictionaries are created up
  /// front, so reads never meet a null table, but the indexer throws KeyNotFoundException for a
  /// missing key.
  /// </summary>
  public static Dictionary<int, Dictionary<int, int>> summonPrice = new Dictionary<int, Dictionary<int, int>>();
  public static Dictionary<int, Dictionary<int, int>> summonEffective = new Dictionary<int, Dictionary<int, int>>();
  public static Dictionary<int, Dictionary<int, int>> itemPrice = new Dictionary<int, Dictionary<int, int>>();
  public static Dictionary<int, Dictionary<int, int>> itemEffective = new Dictionary<int, Dictionary<int, int>>();

  public static Dictionary<string, string> airFriends = new Dictionary<string, string>();
  public static Dictionary<int, int> airRequestBossLevelRange = new Dictionary<int, int>();
  /// <summary>
  /// Private, unlike its neighbours, so only code in RaidBossSetting can reach it.
  /// </summary>
  static Dictionary<int, string> bossMaxHpData = new Dictionary<int, string>();

  /// <summary>
  /// NG判定をするチェックリスト。
  /// </summary>
  public static string[] NGWords = new string[0];
}
