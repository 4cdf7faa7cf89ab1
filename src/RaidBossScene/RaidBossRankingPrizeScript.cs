/*
 * Shows the reward screen for a raid boss ranking prize. The static getPrize and bossType fields
 * pick what SetImage shows when OnChangeScenery runs: a gold icon for 10, a character beside its
 * charaBefor sprite for 1 or 2, and the Kakusei card panel for any other value. Code outside this
 * class is expected to set those fields before this layout opens. Loop animates six falling Storm
 * objects each frame, and the close button returns to the ranking layout.
 */
using static com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
    public class RaidBossRankingPrizeScript : SceneryBase, ISceneryBase
    {
        public RaidBossRankingPrizeScript(string layoutName) : base(layoutName)
        {

        }

        /// <summary>
        /// Defaults to 10, the gold case in SetImage. Because the field is static, a value stays
        /// set across visits until something reassigns it.
        /// </summary>
        public static int getPrize = 10;
        /// <summary>
        /// Compared only against "Slime"; the empty default and any other value take the second
        /// sprite set in each branch of SetImage.
        /// </summary>
        public static string bossType = string.Empty;
        public void Initialize()
        {
            ClickEvent.SetOnClickEvent(Find("Button_Close"), () =>
            {
                SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossRanking");
            });
        }
        public void OnChangeScenery()
        {
            Control.subLayouts["BottomButtons"].SetActive(true);

            Sound.RaidBoss_Congratulations();
            SetImage();

            // Reloads the girl data on every entry to this layout, after the prize image has been
            // set.
            BattleMemberController.ReloadAllGirlData();
        }
        public void Loop()
        {
            // Reset x positions indexed by storm number. Slot 0 is never read because the loop
            // runs 1 to 6, so storms wrap back alternately at the left (-560, -550) and right
            // (550).
            float[] staticX = { 0, -560, 550, -550, 550, -550, 550 };
            for (int i = 1; i <= 6; i++)
            {
                // Each storm drifts left at i*40 and down at 300 units per second, scaled by
                // deltaTime so the speed does not depend on frame rate; for example, Storm3 moves
                // 120 units left per second.
                Find("Storm" + i).transform.localPosition = new UnityEngine.Vector3(Find("Storm" + i).transform.localPosition.x - i * 40 * UnityEngine.Time.deltaTime,
                                                                                   Find("Storm" + i).transform.localPosition.y - 300 * UnityEngine.Time.deltaTime,
                                                                                   Find("Storm" + i).transform.localPosition.z);
                // Once it falls below -720, the storm jumps back to y 720 at its fixed x and keeps
                // its z, so it falls in an endless loop.
                if (Find("Storm" + i).transform.localPosition.y < -720)
                {
                    Find("Storm" + i).transform.localPosition = new UnityEngine.Vector3(staticX[i],
                                                         720,
                                                         Find("Storm" + i).transform.localPosition.z);
                }
                // Expects every storm to have at least 70 children. Child n spins at 5*n degrees
                // per second, so child 0 stays still and child 69 turns 345 degrees per second.
                for (int n = 0; n < 70; n++)
                {
                    Find("Storm" + i).transform.GetChild(n).Rotate(0, 0, UnityEngine.Time.deltaTime * 5 * n);
                }
            }

        }

        public void SetImage()
        {
            // Gold reward: hides the character and card elements, shows the gold icon and writes
            // the gold message into text1.
            if (getPrize == 10)
            {
                Hide("Special/chara");
                Show("Special/Icon_Gold3");
                Find("Special/text1").GetComponent<UILabel>().text = "3000秒分のゴールド\nGET!!";

                Hide("Special/PrizeGet_Get");
                Hide("Special/CharaName");
                Hide("Special/charaBefor");
                Hide("Special/PrizeGet_Image1");
                Hide("Special/PrizeGet_Image2");
                Hide("Special/text2");
                Hide("Special/text3");
                Hide("Special/Kakusei");

            }
            else if (getPrize == 1 || getPrize == 2)
            {
                // Prizes 1 and 2 show a character next to its charaBefor sprite. bossType then
                // picks which of two sprite and name sets fills them.
                Show("Special/chara");
                Hide("Special/Icon_Gold3");
                Hide("Special/text1");

                Show("Special/PrizeGet_Get");
                Show("Special/CharaName");
                Show("Special/charaBefor");
                Show("Special/PrizeGet_Image1");
                Show("Special/PrizeGet_Image2");
                Show("Special/text2");
                Show("Special/text3");
                Hide("Special/Kakusei");
                Find("Special/text3").GetComponent<UILabel>().text = "攻撃力超アップ";
                if (bossType == "Slime")
                {
                    if (getPrize == 1)
                    {
                        Find("Special/charaBefor").GetComponent<UISprite>().spriteName = "light01_03_a";
                        Find("Special/chara").GetComponent<UISprite>().spriteName = "surapr_03_a";
                        Find("Special/CharaName").GetComponent<UISprite>().spriteName = "PrizeGet_Name_surapr";
                        Find("Special/text2").GetComponent<UILabel>().text = "一条かおり";
                    }
                    else if (getPrize == 2)
                    {
                        Find("Special/charaBefor").GetComponent<UISprite>().spriteName = "dia01_03_a";
                        Find("Special/chara").GetComponent<UISprite>().spriteName = "kyouka_su_03_a";
                        Find("Special/CharaName").GetComponent<UISprite>().spriteName = "PrizeGet_Name_kyouka_su";
                        Find("Special/text2").GetComponent<UILabel>().text = "ダイヤの兵隊";
                    }
                }
                else
                {
                    if (getPrize == 1)
                    {
                        Find("Special/charaBefor").GetComponent<UISprite>().spriteName = "spade01_03_a";
                        Find("Special/chara").GetComponent<UISprite>().spriteName = "dragonpri_03_a";
                        Find("Special/CharaName").GetComponent<UISprite>().spriteName = "PrizeGet_Name_dragonpri";
                        Find("Special/text2").GetComponent<UILabel>().text = "スペードの兵隊";
                    }
                    else if (getPrize == 2)
                    {
                        Find("Special/charaBefor").GetComponent<UISprite>().spriteName = "magician01_03_a";
                        Find("Special/chara").GetComponent<UISprite>().spriteName = "minami_su_03_a";
                        Find("Special/CharaName").GetComponent<UISprite>().spriteName = "PrizeGet_Name_minami_su";
                        Find("Special/text2").GetComponent<UILabel>().text = "ココア";
                    }
                }
            }
            else
            {
                // Every other value, including 3 to 9, uses the Kakusei card panel. The card key
                // chosen below feeds three sprite names by suffix.
                Hide("Special/chara");
                Hide("Special/PrizeGet_Get");
                Hide("Special/CharaName");
                Hide("Special/charaBefor");
                Hide("Special/PrizeGet_Image1");
                Show("Special/PrizeGet_Image2");
                Hide("Special/Icon_Gold3");
                Hide("Special/text1");
                Hide("Special/text2");
                Show("Special/text3");
                Show("Special/Kakusei");
                Find("Special/text3").GetComponent<UILabel>().text = "攻撃力大アップ";

                // Stays empty for values outside 3 to 9 (e.g. 0 or 11). In that case the three
                // sprite names become just "_03_a", "_aura_1" and "PrizeGet_Name_".
                string card = string.Empty;
                if (bossType == "Slime")
                {
                    if (getPrize == 9) card = "fork01";
                    else if (getPrize == 8) card = "manami01";
                    else if (getPrize == 7) card = "humptydumpty01";
                    else if (getPrize == 6) card = "wknight01";
                    else if (getPrize == 5) card = "yuzuki01";
                    else if (getPrize == 4) card = "rprincess01";
                    else if (getPrize == 3) card = "wprincess01";
                }
                else
                {
                    if (getPrize == 9) card = "hat01";
                    else if (getPrize == 8) card = "grape";
                    else if (getPrize == 7) card = "gunner01";
                    else if (getPrize == 6) card = "shizuku01";
                    else if (getPrize == 5) card = "wrabbit01";
                    else if (getPrize == 4) card = "cheshirecat01";
                    else if (getPrize == 3) card = "melon";
                }


                // With card "melon", these resolve to melon_03_a, melon_aura_1 and
                // PrizeGet_Name_melon.
                Find("Special/Kakusei/chara").GetComponent<UISprite>().spriteName = card + "_03_a";
                Find("Special/Kakusei/aura").GetComponent<UISprite>().spriteName = card + "_aura_1";
                Find("Special/Kakusei/CharaName").GetComponent<UISprite>().spriteName = "PrizeGet_Name_" + card;
            }
        }
    }
}
