/*
 * Shows one of three raid boss ranking pages and lets the player claim a ranking prize.
 * OnChangeScenery clamps the static rankingIndex to 0..2, resets the scroll view, then chains
 * server login, boss data load and ranking fetch. Only the last callback copies the results into
 * the static fields and calls SetListImage to fill the page. The previous and next buttons change
 * rankingIndex and reload this same layout, so every page change repeats that chain. SetListImage
 * stores campaignId and selfRank, which the prize button later passes to RaidBoss.RankingPrizeGet.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using net.talvira.cs.game.IndependentModules;

using static com.dornetro.unityLibraries.LS;
using static RaidBoss;


namespace RaidBossScene
{
    public class RaidBossRankingScript : SceneryBase, ISceneryBase
    {
        /// <summary>
        /// Page selector that persists between scene loads. Page 0 never shows the prize button,
        /// and each end of the range hides one navigation button.
        /// </summary>
        public static int rankingIndex = 0;
        /// <summary>
        /// These two are filled by SetListImage from the player's own row and read only by the
        /// prize button handler, so they hold the values of the last page loaded.
        /// </summary>
        public static int campaignId = 0;
        public static int selfRank = 0;
        public RaidBossRankingScript(string layoutName) : base(layoutName) { }

        /// <summary>
        /// Both are copied from RaidBossSetting in the ranking callback. SetListImage dereferences
        /// them directly, so it must run after that copy.
        /// </summary>
        public static RankingDataBase selfRankingData;
        public static RankingDataBase[] rankingData;

        /// <summary>
        /// The row loop breaks only after drawing a row whose idx exceeds this value, so at most
        /// 200 rows (maxLines + 1) appear.
        /// </summary>
        public static int maxLines = 199;

        public void Initialize()
        {
            ClickEvent.SetOnClickEvent(Find("Scroll/Header/History_HeaderBackToTop"), () =>
            {
                SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop");
            });

            // Decrements with no lower bound here. This button is hidden on page 0, and
            // OnChangeScenery clamps the index on the next entry.
            ClickEvent.SetOnClickEvent(Find("Scroll/Data/Ranking_AfterRanking"), () =>
            {
                rankingIndex--;
                SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossRanking");
            });

            ClickEvent.SetOnClickEvent(Find("Scroll/Data/Ranking_BeforRanking"), () =>
            {
                rankingIndex++;
                SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossRanking");
            });

            ClickEvent.SetOnClickEvent(Find("Scroll/Ranking/Top_HeaderButtonRanking"), () =>
            {
                SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossPrize");
            });

            // The button is made visible only by SetListImage, so these arguments come from the
            // page currently on screen.
            ClickEvent.SetOnClickEvent(Find("Scroll/Ranking/Ranking_ButtonGetPrize"), () =>
             {
                 RaidBoss.RankingPrizeGet(campaignId,selfRank);
             });
        }
        public void OnChangeScenery()
        {

            // Without a user name, the page is not loaded at all; control returns to the top
            // layout before any server call.
            if (UserData.getUserName() == string.Empty)
            {
                SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop");
                return;
            }

            if (!UserData.GetOffAdFlag())
            {
                AdManager am = AdManager.GetInstance();
                am.ShowSelect("IMobileIconAd_top");
            }

            // Hidden first so it stays unavailable until SetListImage decides, after the server
            // data arrives.
            Hide("Scroll/Ranking/Ranking_ButtonGetPrize");

            Sequencer.ResetAll();

            // Clamps to the three pages 0..2; for example, a stored 3 becomes 2 and -1 becomes 0.
            if (rankingIndex < 0) rankingIndex = 0;
            if (rankingIndex > 2) rankingIndex = 2;

            // Reassigned on every entry so that a server failure during this page's requests opens
            // the error popup.
            RaidBossSetting.ServerErrorAction = () =>
            {
                Debug.Log("server error");
                Control.subLayouts["PopUp_ServerError"].SetActive(true);
            };

            // Zeroing both the position and the panel's clipOffset returns the list to its top on
            // each entry, since scrolling moves the two together.
            Find("Scroll").transform.localPosition = new Vector3(0, 0, 0);
            Find("Scroll").GetComponent<UIPanel>().clipOffset = new Vector3(0, 0, 0);
            Control.subLayouts["BottomButtons"].SetActive(true);
            // Captured so the fetch asks for the page chosen at this moment, even if a button
            // changes the static field before login completes.
            int rankingIndex_copy = rankingIndex;
            RaidBoss.ServerLogin(() =>
            {
                RaidBossSetting.API_LoadRaidBossData(() =>
                {
                    RaidBoss.GetRankingData(rankingIndex_copy, () =>
                    {
                        selfRankingData = RaidBossSetting.selfRankingData;
                        rankingData = RaidBossSetting.rankingData;
                        SetListImage();
                    });
                });
            }, true);

            // Set at once, before the asynchronous chain returns: page 0 hides the After button
            // and page 2 hides the Befor button.
            Find("Scroll/Data/Ranking_AfterRanking").SetActive(rankingIndex != 0);
            Find("Scroll/Data/Ranking_BeforRanking").SetActive(rankingIndex != 2);
        }
        public void Loop()
        {
            Sequencer.Update(Time.time);

        }

        public void SetListImage()
        {

            // Writes both the current and the viewed campaign ids into the Debug label on each
            // load.
            Find("Scroll/Data/Debug").GetComponent<UILabel>().text = "currentCampaignId "+RaidBossSetting.currentCampaignId+"\n viewCampaignId "+selfRankingData.campaignId;
            campaignId = selfRankingData.campaignId;
            selfRank = selfRankingData.rank;
            // The prize button never shows on page 0. On other pages it shows only when the
            // player's rank is 1 to 5000 and the rankingPrizeGet_<campaignId> status flag is
            // false; rank 5001 or an already claimed campaign hides it.
            if (rankingIndex == 0)
            {
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/Ranking_ButtonGetPrize").gameObject.SetActive(false);
            }
            else
            {
                if (selfRankingData.rank == 0)
                {
                    Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/Ranking_ButtonGetPrize").gameObject.SetActive(false);
                }
                else if (selfRankingData.rank > 5000)
                {
                    Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/Ranking_ButtonGetPrize").gameObject.SetActive(false);
                }
                else if (UserData.GetRaidBossStatusBool("rankingPrizeGet_"+selfRankingData.campaignId))
                {
                    Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/Ranking_ButtonGetPrize").gameObject.SetActive(false);
                }
                else
                {
                    Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/Ranking_ButtonGetPrize").gameObject.SetActive(true);
                }
            }

            // Campaign details need both a non-zero campaign id and at least one ranking row;
            // otherwise the noData label replaces the time and the boss icon.
            if (selfRankingData.campaignId != 0 && rankingData.Length != 0)
            {
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Data/BossIcon").gameObject.GetComponent<UISprite>().spriteName = "BossIcon" + RaidBossSetting.GetBossTypeByCampaignId(selfRankingData.campaignId);
                string text = "出現期間：";
                // The epoch is set to 09:00 so that adding the Unix seconds gives a clock nine
                // hours ahead of UTC; a start time of 0 reads as January 1. Only month and day are
                // printed, and the end line always says 6:00 whatever the hour of the end time.
                DateTime dt = new DateTime(1970, 1, 1, 9, 0, 0, System.DateTimeKind.Utc);
                DateTime dt2 = new DateTime(1970, 1, 1, 9, 0, 0, System.DateTimeKind.Utc);
                dt = dt.AddSeconds(selfRankingData.campaignStartTime);
                dt2 = dt2.AddSeconds(selfRankingData.campaignEndTime);
                text += dt.Month + "月";
                text += dt.Day + "日\n～\n";
                text += dt2.Month + "月";
                text += dt2.Day + "日6:00まで";

                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Data/Time").GetComponent<UILabel>().text = text;
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Data/Time").gameObject.SetActive(true);
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Data/BossIcon").gameObject.SetActive(true);

                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Data/noData").gameObject.SetActive(false);
            }
            else
            {
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Data/Time").gameObject.SetActive(false);
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Data/BossIcon").gameObject.SetActive(false);

                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Data/noData").gameObject.SetActive(true);
            }

            // Rank 0 means the player is unranked and is shown with a placeholder rank and a dash
            // for points. Ranks 1 to 3 also get a rank icon sprite such as Ranking_Rank2Icon.
            if (selfRankingData.rank != 0)
            {
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/SelfRank/Name").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(UserData.getUserName());
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/SelfRank/Rank").GetComponent<UILabel>().text = "" + selfRankingData.rank + ".";
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/SelfRank/Point").GetComponent<UILabel>().text = "" + selfRankingData.point;
                if (selfRankingData.rank < 4)
                {
                    Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/SelfRank/RankIcon").GetComponent<UISprite>().spriteName = "Ranking_Rank" + selfRankingData.rank + "Icon";
                    Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/SelfRank/RankIcon").gameObject.SetActive(true);
                }
                else
                {
                    Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/SelfRank/RankIcon").gameObject.SetActive(false);
                }
            }
            else
            {
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/SelfRank/Name").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(UserData.getUserName());
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/SelfRank/Rank").GetComponent<UILabel>().text = "ランク外.";
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/SelfRank/Point").GetComponent<UILabel>().text = "-";
                Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/SelfRank/RankIcon").gameObject.SetActive(false);
            }



            // ListBase is the row template and is hidden itself. All existing rows are hidden too,
            // and only rows rewritten below are turned back on, so leftover rows from a longer
            // earlier list stay hidden.
            GameObject ranking_base = Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/ListBase").gameObject;
            ranking_base.SetActive(false);
            Control.SetChildrenActive(Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/List").gameObject, false);
            float lastRowY = 0;
            int idx = 0;
            int rank = 0;
            int point = -1;

            foreach (RankingDataBase data in rankingData)
            {
                idx++;
                // Equal points share a rank: points 500, 500, 400 show ranks 1, 1, 3. The first
                // row always opens a new rank.
                if (point != data.point)
                {
                    point = data.point;
                    rank = idx;
                }
                GameObject tmp;
                // Rows are reused by the name list_<idx>. A missing row is cloned from ListBase,
                // parented under List and given unit scale after reparenting.
                if (Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/List/list_" + idx) == null)
                {
                    tmp = UnityEngine.Object.Instantiate(ranking_base) as GameObject;

                    tmp.transform.parent = Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/List");
                    tmp.name = "list_" + idx;
                    tmp.transform.localScale = new Vector3(1, 1, 1);
                }
                else
                {
                    tmp = Control.layouts["RaidBossRanking"].transform.Find("Scroll/Ranking/List/list_" + idx).gameObject;
                }
                // Rows step down 66 units from -172: idx 1 sits at -238 and idx 2 at -304.
                float listHeight = -172 - (idx * 66);

                lastRowY = listHeight;

                tmp.transform.localPosition = new Vector3(0, listHeight, 0);
                tmp.transform.Find("Name").GetComponent<UILabel>().text = RaidBossSetting.CheckNGWord(data.name);
                tmp.transform.Find("Point").GetComponent<UILabel>().text = "" + data.point;
                tmp.transform.Find("Rank").GetComponent<UILabel>().text = "" + rank + ".";
                // Uses the tie-aware rank, so two rows tied for first both get the rank 1 icon.
                if (rank < 4)
                {
                    tmp.transform.Find("RankIcon").GetComponent<UISprite>().spriteName = "Ranking_Rank" + rank + "Icon";
                    tmp.transform.Find("RankIcon").gameObject.SetActive(true);
                }
                else
                {
                    tmp.transform.Find("RankIcon").gameObject.SetActive(false);
                }
                        tmp.SetActive(true);

                if (idx > maxLines) break;
            }
            Find("Scroll/Ranking/dummy").SetActive(true);
            // The dummy is placed 120 below the last row so the scroll area reaches past it; with
            // no rows lastRowY stays 0 and it sits at -120.
            Find("Scroll/Ranking/dummy").transform.localPosition = new Vector3(0, lastRowY - 120, 0);
        }

    }

}
