/*
 * Runs the main tap-battle screen: the player taps the background to damage the current enemy, and
 * the team, drop effects, stage-clear rewards and story talks are shown on one layout. Initialize
 * wires the button handlers once, OnChangeScenery resets the layout and restores the stage on each
 * entry, and Loop runs every frame. Loop polls flags raised by EnemyController (gold or material
 * drop, HP refresh, next enemy, stage clear) and clears each one before calling the matching
 * method. Progress is kept in UserData and in a PlayerPrefs string "enemyMaxHp" that holds the
 * current enemy's maximum HP, which SetStageImage uses to turn damage stored while away into
 * defeated enemies. The opening, the pre-boss talks and two endings share one talk panel, driven
 * by talkMode, eventLine and three event flags and advanced one line per call by EventNextLine.
 */
using net.talvira.cs.game.IndependentModules;
using ScottGarland;
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using static com.dornetro.unityLibraries.LS;
using com.dornetro.unityLibraries;

namespace TopScene
{
    /// <summary>
    /// Scene controller for the battle layout. Find, Show and Hide take slash-separated object
    /// paths, and most game state lives in static helpers such as UserData, EnemyController and
    /// BattleMemberController rather than in this instance.
    /// </summary>
    public class TopScript : SceneryBase, ISceneryBase
    {
        /// <summary>
        /// Only hands the layout name to the base class; all setup happens in Initialize and
        /// OnChangeScenery.
        /// </summary>
        public TopScript(string layoutName)
            : base(layoutName)
        {
        }

        
        /// <summary>
        /// Set back to true on each scene entry and after each dismissed stage-clear overlay.
        /// </summary>
        public static bool tutorialEnable = true;
        /// <summary>
        /// Static, so once AdventureFinishPopUp has shown the adventure-end popup it is not shown
        /// again while the process lives, even across scene re-entries.
        /// </summary>
        public static bool adventurePopUpDisplayed = false;

        /// <summary>
        /// お清めレイヤーのオーラ
        /// </summary>
        public static GameObject[] auraGameObject = new GameObject[26];
        /// <summary>
        /// Slots 1 to 25 match auraGameObject, and slot 0 is unused in both arrays. OnChangeScenery
        /// sets a slot for each member with an aura, and the next Loop activates that aura and
        /// clears the slot, so each aura appears one frame after the layout is built.
        /// </summary>
        public static bool[] auraTrueFlag = new bool[26];

        /// <summary>
        /// Countdown in seconds for the stage-clear flashes. When it drops below zero Loop refills
        /// it from clearLightCycle and flips each flash by 180 degrees, which gives about ten flips
        /// per second at 0.1.
        /// </summary>
        private float clearLightTime = 0.1f;
        private float clearLightCycle = 0.1f;
        /// <summary>
        /// False from StageClear until the last reward tween of StageClearAnimation finishes, so
        /// taps on the clear overlay do nothing while the boxes are still opening.
        /// </summary>
        private bool clearEffectClickEnable = false;
        /// <summary>
        /// These three statics are filled by the ranking-prize callback in OnChangeScenery and read
        /// by the prize button handler in Initialize.
        /// </summary>
        public static int rankingPrizeIndex = 0;
        public static int rankingPrizeRank = 0;
        public static int rankingPrizeCampaignId = 0;

        /// <summary>
        /// Counts every background tap and is passed to Tutorial.Loop each frame; nothing in this
        /// class resets it.
        /// </summary>
        private int clickCount = 0;
        /// <summary>
        /// While true, Loop animates the flashes and falling storms of the clear overlay.
        /// StageClear sets it; dismissing the overlay, a new scene entry or an ending event clears
        /// it.
        /// </summary>
        private bool clearLightFlag = false;
        /// <summary>
        /// EventNextLine checks the three story flags in the order opening, first ending, second
        /// ending and uses the current stage's boss talk when none is set. Each flag is set by its
        /// Event method and cleared by its End method.
        /// </summary>
        private bool eventOpening = false;
        private bool eventEnding1 = false;
        private bool eventEnding2 = false;
        /// <summary>
        /// Index of the next script line to show. Each talk start resets it to 0, and EventNextLine
        /// raises it after showing a line.
        /// </summary>
        private int eventLine = 0;
        /// <summary>
        /// Gates EventNextLine and the lip animation in Loop. It is true only from the moment a
        /// talk panel opens until the matching end handler runs.
        /// </summary>
        private bool talkMode = false;
        /// <summary>
        /// Seconds since the last lip sprite change; reset after every step longer than 0.1 s.
        /// </summary>
        private float lipAnimationTime = 0;
        /// <summary>
        /// Set only by sakura and charlotte lines; enemy lines keep the previous value, so a
        /// charlotte lip keeps moving under an enemy line while sound slot 1 is still playing.
        /// </summary>
        private string talkingChara = string.Empty;
        /// <summary>
        /// Face name from the last charlotte line, used by Loop to build lip sprite names: face f
        /// gives "Event_Charlotte_fLip" or, with the closed variant, "Event_Charlotte_fLipC".
        /// </summary>
        private string leftCharaFace = string.Empty;
        /// <summary>
        /// シーン初期化
        /// </summary>
        public void Initialize()
        {
            // Wires the shared controllers and every button once per scene object. Visible state
            // is not set here; OnChangeScenery does that on each entry.
            BattleMemberController.Initialize();
            BottomButtons.Initialize(Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);
            EnemyController.SetEnemyObject(Find("enemy"));
            // auraGameObject is static, so the 25 aura lookups run only while slot 1 is still
            // empty. Later Initialize calls reuse the cached objects.
            if (auraGameObject[1] == null)
            {
                for (int i = 1; i <= 25; i++)
                {//最初に一回だけやる処理
                    auraGameObject[i] = Find("Aura/Aura" + i);
                }
            }
            // Every background tap adds to clickCount. Once tutorial 0 has been viewed and
            // Tutorial.antiClickTime has run out, it also shows the icon ads again (unless ads are
            // turned off) and hides the tutorial. TapAttack runs in every case.
            ClickEvent.SetOnClickEvent(Find("BackGround"), () =>
            {
                clickCount++;
                if (UserData.IsLookedTutorial(0) && Tutorial.antiClickTime <= 0)
                {
                    if (!UserData.GetOffAdFlag())
                    {
                        AdManager adManager = AdManager.GetInstance();
                        adManager.ShowSelect(new string[] { "IMobileIconAd_top" });
                    }
                    Hide(new string[] { "Tutorial" });
                }
                TapAttack();
            }, UIButtonMessage.Trigger.OnClick);

            // Turning effects off saves the preference, swaps the two buttons and hides all 25
            // member attack effects, so none stays on screen after switching.
            ClickEvent.SetOnClickEvent(Find("ButtonEffect"), () =>
            {
                UserData.SetTopEffectEnable(false);
                Hide(new string[] { "ButtonEffect" });
                Show(new string[] { "ButtonEffectOff" });
                for (int i = 1; i <= 25; i++)
                {
                    Hide(new string[] { "attackEffect/Effect_" + i });
                }
            }, UIButtonMessage.Trigger.OnClick);
            // Turning effects on only saves the preference and swaps the buttons; it shows no
            // attack effect itself.
            ClickEvent.SetOnClickEvent(Find("ButtonEffectOff"), () =>
            {
                UserData.SetTopEffectEnable(true);
                Show(new string[] { "ButtonEffect" });
                Hide(new string[] { "ButtonEffectOff" });
            }, UIButtonMessage.Trigger.OnClick);

            //イベントLayout
            //navigation
            ClickEvent.SetOnClickEvent(Find("Event/Title/alpha_gray"), () =>
            {
                // Tapping the dimmed story backdrop advances the talk. Taps during the title fade
                // do nothing, because EventNextLine returns while talkMode is false.
                EventNextLine();
            }, UIButtonMessage.Trigger.OnClick);

            //ケタオーバーPopUp
            ClickEvent.SetOnClickEvent(Find("PopUpKetaOver/PopUp_ButtonClose"), () =>
            {
                // Closes the unit-change popup opened at the end of OnChangeScenery.
                Hide(new string[] { "PopUpKetaOver" });
            }, UIButtonMessage.Trigger.OnClick);

            //WelcomeBack
            ClickEvent.SetOnClickEvent(Find("Welcome/PopUp_Peke"), () =>
            {
                Hide(new string[] { "Welcome" });
            }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Welcome/WelcomeButton"), () =>
            {
                // Leaves for the shop scene with a blackout transition.
                SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop");
            }, UIButtonMessage.Trigger.OnClick);
   
            // Dismisses the stage-clear overlay once rewards are shown. Clear stages 30 and 31 go
            // to the ending handling. Any other stage loads the background of the playing stage,
            // spawns its enemy through SetNextEnemy, hides the overlay and stops the clear
            // animation in Loop.
            ClickEvent.SetOnClickEvent(Find("ClearEffect/alpha_gray"), () =>
            {
                if (!clearEffectClickEnable) return;
                if (UserData.clearStageNumber == 30)
                {
                    ClearStage30();
                    return;
                }
                if (UserData.clearStageNumber == 31)
                {
                    ClearStage31();
                    return;
                }
                StageSetting.RealStageData stageData = StageSetting.GetPlayingStageData();
                Find("BackGround").GetComponent<UITexture>().mainTexture =
                            Resources.Load("Common/Image/Background/" + stageData.background) as Texture2D;
                SetNextEnemy();
                Hide(new string[] { "ClearEffect" });
                clearLightFlag = false;
                tutorialEnable = true;
                Debuger.DisplayMini(Find("debug/Debug_Stage"));
            }, UIButtonMessage.Trigger.OnClick);

            //角酸クリアブースト
            ClickEvent.SetOnClickEvent(Control.subLayouts["HeaderCounter"].transform.Find("kakusan_boost"), () =>
            {
                // Opens the boost window from the header counter; see OpenKakusanWindow.
                OpenKakusanWindow();
            });
            ClickEvent.ModificationColliderSize(Control.subLayouts["HeaderCounter"].transform.Find("kakusan_boost"), 1f, 1.4f);
            
            //角酸PopUp
            ClickEvent.SetOnClickEvent(Find("Kakusan/PopUp_Peke"), () =>
            {
                Hide(new string[] { "Kakusan" });
            }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("Kakusan/Kakusan_Button"), () =>
            {
                // Confirms the boost; see Kakusan_Now.
                Kakusan_Now();
            }, UIButtonMessage.Trigger.OnClick);

            ClickEvent.SetOnClickEvent(Find("KakusanTreasure/TreasureBox"), () =>
            {
                // Tapping the reward box collects the reward and plays the box-opening animation.
                KakusanGet();
            }, UIButtonMessage.Trigger.OnClick);

            //冒険クリア
            ClickEvent.SetOnClickEvent(Find("AdventureEnd/PopUp_Peke"), () =>
            {
                Hide(new string[] { "AdventureEnd" });
            }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("AdventureEnd/AdventureEnd_Button"), () =>
            {
                // Leaves for the adventure scene with a blackout transition.
                SceneControl.ChangeSceneWithBlackOut("AdventureScene", "Adventure");
            }, UIButtonMessage.Trigger.OnClick);

            //ランキング報酬
            ClickEvent.SetOnClickEvent(Find("RankingPrize/PopUp_Peke"), () =>
            {
                Hide(new string[] { "RankingPrize" });
            }, UIButtonMessage.Trigger.OnClick);
            ClickEvent.SetOnClickEvent(Find("RankingPrize/PopUp_RankingPrizeButton"), () =>
            {
                // Stores the prize's ranking index in the raid ranking script's static field
                // before RankingPrizeGet is called with the saved campaign id and rank.
                RaidBossScene.RaidBossRankingScript.rankingIndex = rankingPrizeIndex;
                RaidBoss.RankingPrizeGet(rankingPrizeCampaignId, rankingPrizeRank);
            }, UIButtonMessage.Trigger.OnClick);
        }

        /// <summary>
        /// シーン開始時
        /// </summary>
        public void OnChangeScenery()
        {
            // Runs on every entry to the scene. It shows the icon ads unless they are off, resets
            // sequences, buttons, back key and all overlays, lays out the team, restores the stage
            // and starts the raid server checks.
            if (!UserData.GetOffAdFlag())
            {
                AdManager adManager = AdManager.GetInstance();
                adManager.ShowSelect(new string[] { "IMobileIconAd_top" });
            }
            Sequencer.ResetAll();
            BottomButtons.ResetButtonImages(Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);
            // On this scene the back key quits the game.
            Control.SetBackKeyEvent(() =>
            {
                MainScript.GameQuit();
            });

            Control.subLayouts["BottomButtons"].SetActive(true);
            Control.subLayouts["HeaderCounter"].SetActive(true);

            // Called only for its side effects; the return value is not used.
            UserData.GetApplicationDownPoint();

            // Turns attack sounds and enemy death back on and stops any clear animation left from
            // the last visit.
            Sound.attackSeEnable = true;
            clearLightFlag = false;
            EnemyController.enemyDeathEnable = true;
            // Any talk left open is closed, and talkMode is reset so stale taps on the backdrop do
            // nothing.
            Hide(new string[] { "Event" });
            talkMode = false;

            EnemyController.ResetAll();
            
            // The TapEffect parent is shown, but its ten pooled children are hidden by the loop
            // below.
            Show(new string[] { "TapEffect" });
            Hide(new string[] { "ClearEffect" });
            Hide(new string[] { "Welcome" });
            Hide(new string[] { "Kakusan" });
            Hide(new string[] { "KakusanTreasure" });
            Control.subLayouts["HeaderCounter"].transform.Find("kakusan_boost").gameObject.SetActive(true);
            Hide(new string[] { "debug/Debug_AllStage" });
            Hide(new string[] { "PopUpKetaOver" });
            Hide(new string[] { "RankingPrize" });
            Hide(new string[] { "AdventureEnd" });

            // The tutorial root and all its children start hidden; Tutorial.Loop in Loop decides
            // what to show.
            Hide(new string[] { "Tutorial" });
            Control.SetChildrenActive(Find("Tutorial"), false);
            tutorialEnable = true;

            // Hides the ten pooled tap, bomb and damage-number objects. TapAttack uses the first
            // inactive one, so all must start inactive.
            for (int i = 1; i <= 10; i++)
            {
                Hide(new string[] { "TapEffect/Effect" + i });
                Hide(new string[] { "DamageEffect/Bomb/Bomb" + i });
                Hide(new string[] { "DamageEffect/Damage/Damage" + i });
            }

            // Lays out team slots 1 to 25. Slots above BattleMemberController.Count are hidden
            // together with their aura and effects. Filled slots take position and layer from row
            // Count of the CharacterPosition tables at index i - 1, so a three-member team uses
            // entries 0 to 2 of row 3.
            for (int i = 1; i <= 25; i++)
            {//オーラ角度と表示
                if (i > BattleMemberController.Count)
                {
                    auraGameObject[i].SetActive(false);
                    Hide(new string[] { "SSChara/Chara" + i });
                    Hide(new string[] { "attackEffect/Effect_" + i });
                    Hide(new string[] { "DamageEffect/Damage_" + i });
                    continue;
                }
                Show(new string[] { "SSChara/Chara" + i });
                Find("SSChara/Chara" + i).transform.localPosition = CharacterPosition.positionList[BattleMemberController.Count][i - 1];
                Find("SSChara/Chara" + i).layer = CharacterPosition.layerList[BattleMemberController.Count][i - 1];
                // Hands the slot's character, attack-effect and damage-effect objects to the
                // controller, which animates them later.
                BattleMemberController.SetCharacterObject(i, Find("SSChara/Chara" + i));
                BattleMemberController.SetAttackEffectObject(i, Find("attackEffect/Effect_" + i));
                BattleMemberController.SetDamageEffectObject(i, Find("DamageEffect/Damage_" + i));
                // An auraNumber of -1 means the member has no aura. Otherwise the sprite name is
                // built from the unique name and aura number, so unique name x with aura 2 gives
                // "x_aura_2".
                if (BattleMemberController.GetBattleMemberRealGirlData(i).auraNumber != -1)
                {
                    // Left inactive here; the raised auraTrueFlag makes Loop activate it on its
                    // next pass.
                    auraGameObject[i].SetActive(false);
                    auraTrueFlag[i] = true;
                    auraGameObject[i].GetComponent<UISprite>().spriteName = 
                        BattleMemberController.GetBattleMemberRealGirlData(i).uniqueName + "_aura_" + BattleMemberController.GetBattleMemberRealGirlData(i).auraNumber;
                    // The aura sits 110 units below the character at the same x and z.
                    auraGameObject[i].transform.localPosition = 
                        new Vector3(CharacterPosition.positionList[BattleMemberController.Count][i - 1].x, CharacterPosition.positionList[BattleMemberController.Count][i - 1].y - 110, CharacterPosition.positionList[BattleMemberController.Count][i - 1].z);
                    auraGameObject[i].GetComponent<UISprite>().depth = 1;
                    // One layer behind the character, under the matching Aura_Layer parent: a
                    // character on layer 12 gets an aura on layer 11 under "Aura_Layer11".
                    auraGameObject[i].layer = CharacterPosition.layerList[BattleMemberController.Count][i - 1] - 1;
                    auraGameObject[i].transform.parent = Find("Aura_Layer" + (CharacterPosition.layerList[BattleMemberController.Count][i - 1] - 1)).transform;
                }
                else {
                    // Without an aura the object stays inactive and no flag is set, so Loop skips
                    // the slot.
                    auraGameObject[i].SetActive(false);
                }
            }
            // Redraws both header counters once here; Loop then refreshes the total every frame
            // without the extra true argument.
            Counter.SetTotalPointImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject, true);
            Counter.SetPPSImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);
            BattleMemberController.SetAntiOnlyDamageNumber();

            // Stops any leftover damage animation, then rebuilds the stage (which also converts
            // stored damage) and the boost reward box.
            EnemyController.StopDamageAction();
            SetStageImage();
            SetKakusanTreasure();
            // When the notification object exists, schedules eleven local reminders with the same
            // text at 1, 3, 6 and then every 3 days up to 30 days from now. The delay is days
            // times 86400 seconds, e.g. 3 * 24 * 60 * 60 = 259200. Each reminder has its own key
            // named after its day.
            if (GameObject.Find("fello_push") != null)//guiにけんのせつめい通知オン
            {
                GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪", DateTime.UtcNow.AddSeconds(1 * 24 * 60 * 60), "dayAfter1");
                GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪", DateTime.UtcNow.AddSeconds(3 * 24 * 60 * 60), "dayAfter3");
                GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪", DateTime.UtcNow.AddSeconds(6 * 24 * 60 * 60), "dayAfter6");
                GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪", DateTime.UtcNow.AddSeconds(9 * 24 * 60 * 60), "dayAfter9");
                GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪", DateTime.UtcNow.AddSeconds(12 * 24 * 60 * 60), "dayAfter12");
                GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪", DateTime.UtcNow.AddSeconds(15 * 24 * 60 * 60), "dayAfter15");
                GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪", DateTime.UtcNow.AddSeconds(18 * 24 * 60 * 60), "dayAfter18");
                GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪", DateTime.UtcNow.AddSeconds(21 * 24 * 60 * 60), "dayAfter21");
                GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪", DateTime.UtcNow.AddSeconds(24 * 24 * 60 * 60), "dayAfter24");
                GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪", DateTime.UtcNow.AddSeconds(27 * 24 * 60 * 60), "dayAfter27");
                GameObject.Find("fello_push").GetComponent<FelloPush>().ScheduleLocalNotification("ゴールドがたくさんたまっています♪", DateTime.UtcNow.AddSeconds(30 * 24 * 60 * 60), "dayAfter30");
            }
            // Until the opening has been viewed, the story music and opening talk start here, and
            // Loop skips all battle work.
            if (!UserData.IsOpeningViewed())
            {
                Sound.StoryBGM();
                OpeningEvent();
            }

            // A raid server error is only written to the log.
            RaidBossSetting.ServerErrorAction = () =>
            {
                UnityEngine.Debug.Log("server error");
            };

            // The raid calls are nested: boss data is checked inside the login callback, and the
            // ranking prize check inside the boss data callback. The two bottom badges follow the
            // notice flags, and a pending prize fills the static prize fields and opens the
            // ranking popup.
            RaidBoss.ServerLogin(() =>
            {
                RaidBoss.CheckBossData(() =>
                {
                    Control.subLayouts["BottomButtons"].transform.Find("BottomButton/Bottom_RaidBossIs").gameObject.SetActive(RaidBossSetting.noCheckNoticeSelfBoss);
                    Control.subLayouts["BottomButtons"].transform.Find("BottomButton/Bottom_RaidBossRequest").gameObject.SetActive(RaidBossSetting.noCheckNoticeRequest);
                    Find("debug/Debug_campaign").GetComponent<UILabel>().text = "currentCampaignId " + RaidBossSetting.currentCampaignId;
                    RaidBoss.IsRankingPrize((rankingIndex, rank, campaignId) =>
                    {
                        rankingPrizeIndex = rankingIndex;
                        rankingPrizeRank = rank;
                        rankingPrizeCampaignId = campaignId;
                        Find("RankingPrize/Text").GetComponent<UILabel>().text = "あなたの順位" + rankingPrizeRank + "位";
                        Show(new string[] { "RankingPrize" });
                    });
                });
            });

            // Restores the effect toggle button that matches the saved preference.
            if (UserData.IsTopEffectEnable())
            {
                Show(new string[] { "ButtonEffect" });
                Hide(new string[] { "ButtonEffectOff" });
            }
            else
            {
                Hide(new string[] { "ButtonEffect" });
                Show(new string[] { "ButtonEffectOff" });
            }

            // IsketaOver returns 0 when the gold unit has not changed. Level 1 and level 2 choose
            // the first two texts and sounds, and any other non-zero value chooses the third.
            int ketaOverLevel = Counter.IsketaOver();
            if(ketaOverLevel != 0)
            {
                string overText = "ゴールドの単位が\n";
                if (ketaOverLevel == 1)
                {
                    overText += "「兆（ちょう）」";
                    Sound.Keta_Cho();
                }
                else if (ketaOverLevel == 2)
                {
                    overText += "「矛（じょ）」";
                    Sound.Keta_Jo();
                }
                else
                {
                    overText += "「溝（こう）」";
                    Sound.Keta_Kou();
                }
                overText += "\nになりました！";
                Find("PopUpKetaOver/text").GetComponent<UILabel>().text = overText;
                Show(new string[] { "PopUpKetaOver" });
            }
            // Cleared on each entry; Kakusan_Now sets it before leaving the app to share.
            MainScript.antiOnPauseQuit = false;
        }
        

        /// <summary>
        /// 毎フレーム実行
        /// </summary>
        public void Loop()
        {
            // Lip animation runs only while a talk is open and sound slot 1 is still playing. Each
            // step longer than 0.1 s draws an integer from 0 to 2, so about one step in three
            // shows the "C" lip sprite. Only the charlotte lip is swapped here.
            if (talkMode && com.dornetro.unityLibraries.LS.Sound.IsPlayingSE(1))
            {
                lipAnimationTime += Time.deltaTime;
                if (lipAnimationTime > 0.1f)
                {
                    lipAnimationTime = 0;
                    bool lipFlag = UnityEngine.Random.Range(0, 3) == 0;
                    if (talkingChara == "charlotte")
                    {
                        Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + leftCharaFace + "Lip" + (lipFlag ? "C" : string.Empty);
                    }
                }
            }

            // Until the opening has been viewed, only the sequencer runs; counters, enemies,
            // drops, the clear overlay and the tutorial all wait.
            if (!UserData.IsOpeningViewed())
            {
                Sequencer.Update(Time.time);
                return;
            }
            Counter.SetTotalPointImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);
            BattleMemberController.Loop();
            // Checked every frame, but the popup is shown at most once; see AdventureFinishPopUp.
            AdventureFinishPopUp();

            // Activates each aura set up in OnChangeScenery and clears its flag, so each one is
            // turned on only once per layout.
            for (int i = 1; i <= 25; i++)
            {//オーラ角度と表示
                if (!auraTrueFlag[i]) continue;
                auraTrueFlag[i] = false;
                auraGameObject[i].SetActive(true);
            }
            if (clearLightFlag)
            {
                clearLightTime -= Time.deltaTime;
                if (clearLightTime < 0)
                {
                    clearLightTime = clearLightCycle;
                    Find("ClearEffect/BigFlash1").transform.Rotate(0f, 0f, 180f);
                    Find("ClearEffect/BigFlash2").transform.Rotate(0f, 0f, -180f);
                    Find("ClearEffect/BigFlash3").transform.Rotate(0f, 0f, 180f);
                }
                // Reset x positions for Storm1 to Storm6; index 0 is unused.
                int[] storm_x = new int[7] { 0, -560, 550, -550, 550, -550, 550 };
                // Each storm falls 300 units per second and drifts left by i * 40 per second, so
                // Storm6 drifts 240 per second. Below y = -720 it jumps back to y = 720 at its
                // storm_x column. Child j (0 to 69) spins at 5 * j degrees per second, so each
                // storm needs at least 70 children.
                for (int i = 1; i <= 6; i++)
                {
                    Find("ClearEffect/Storm" + i).transform.localPosition = new Vector3(
                        Find("ClearEffect/Storm" + i).transform.localPosition.x - i * 40 * Time.deltaTime, 
                        Find("ClearEffect/Storm" + i).transform.localPosition.y - 300 * Time.deltaTime, 
                        Find("ClearEffect/Storm" + i).transform.localPosition.z
                        );
                    if (Find("ClearEffect/Storm" + i).transform.localPosition.y < -720)
                    {
                        Find("ClearEffect/Storm" + i).transform.localPosition = new Vector3(storm_x[i], 720, Find("ClearEffect/Storm" + i).transform.localPosition.z);
                    }
                    for (int j = 0; j < 70; j++)
                    {
                        Find("ClearEffect/Storm" + i).transform.GetChild(j).Rotate(0f, 0f, Time.deltaTime * 5 * j);
                    }
                }
            }

            // EnemyController raises these flags; each one is cleared before it is handled so one
            // event plays only one animation.
            if (EnemyController.dropGoldFlag)
            {
                EnemyController.dropGoldFlag = false;
                DropGoldAnimation();
            }
            // Material ids run from 1 to 5 and match the dropMaterialFlag slots; each raised slot
            // plays its own drop.
            for (int i = 1; i <= 5; i++)
            {
                if (EnemyController.dropMaterialFlag[i])
                {
                    EnemyController.dropMaterialFlag[i] = false;
                    DropMaterialAnimation(i);
                }
            }

            // The HP bar's x scale is set to GetHpPercent, so a value of 0.25 shows a
            // quarter-width bar; the debug label shows left and max HP.
            if (EnemyController.hpMeterRefrashFlag)
            {
                EnemyController.hpMeterRefrashFlag = false;
                Find("enemyData/enemyHpMeter").transform.localScale = new Vector3(EnemyController.GetHpPercent(), 1f, 1f);
                Find("debug/Debug_enemyHp").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(EnemyController.GetLeftHp(), 1) + "\n" + Counter.BigIntNumberFormat(EnemyController.GetMaxHp(), 1);

            }
            // If both transitions are queued in the same frame, the next enemy is set up before
            // the stage clear runs.
            if (EnemyController.waitingNextEnemy)
            {
                EnemyController.waitingNextEnemy = false;
                SetNextEnemy();
            }
            if (EnemyController.waitingStageClear)
            {
                EnemyController.waitingStageClear = false;
                StageClear();
            }
            // EnemyController.Loop runs after the flag checks, so flags it raises in this frame
            // are handled on the next one.
            EnemyController.Loop();
            Tutorial.Loop(Find("Tutorial"), clickCount, Control.subLayouts["BottomButtons"]);
            Sequencer.Update(Time.time);
        }

        /// <summary>
        /// タップ攻撃
        /// </summary>
        public void TapAttack()
        {
            // Nothing happens while noMoreAttack is set, which EventStart does and the end of
            // TalkEnd undoes.
            if (EnemyController.noMoreAttack)
            {
                return;
            }
            // damageCount becomes the 1-based number of the first inactive bomb. With all ten
            // bombs busy the tap is dropped with no damage, which limits how many taps count while
            // their animations run. With effects off no bomb is started, so slot 1 stays free and
            // every tap counts.
            int damageCount = 0;
            for (int i = 1; i <= 10; i++)
            {
                if (Find("DamageEffect/Bomb/Bomb" + i).activeSelf) continue;
                damageCount = i;
                if(UserData.IsTopEffectEnable())
                    Find("DamageEffect/Bomb/Bomb" + i).GetComponent<TapAtackBombAnimation>().Init();
                break;
            }
            if (damageCount == 0)
            {
                return;
            }
            // Uses the first free damage label, placed at the chosen bomb's position. Its text is
            // the formatted total PPS, with the multiplier added on extra lines when it is above
            // 1. With effects off the loop stops at the first free label without changing it.
            for (int i = 1; i <= 10; i++)
            {
                if (Find("DamageEffect/Damage/Damage" + i).activeSelf) continue;
                if (UserData.IsTopEffectEnable())
                {
                    string damageText = Counter.BigIntNumberFormat(BattleMemberController.GetTotalPPS(), 99);
                    if (UserData.GetDoubleTapEffect() > 1)
                    {
                        damageText += "\n×\n" + UserData.GetDoubleTapEffect();
                    }
                    Find("DamageEffect/Damage/Damage" + i).transform.localPosition = Find("DamageEffect/Bomb/Bomb" + damageCount).transform.localPosition;
                    Find("DamageEffect/Damage/Damage" + i).GetComponent<UILabel>().text = damageText;
                    Find("DamageEffect/Damage/Damage" + i).GetComponent<DamageNumberAnimation>().Init();
                }
                break;
            }
            // Damage is the total PPS times the tap multiplier, e.g. 500 * 2 = 1000. The same
            // BigInteger goes to the gold total, the saved damage, the daily log and the enemy.
            BigInteger damage = BattleMemberController.GetTotalPPS() * UserData.GetDoubleTapEffect();
            Counter.AddTotalPoint(damage);
            UserData.SetDamage(damage);
            UserData.SaveDailyLog(damage);
            EnemyController.AddDamage(damage);
            if (UserData.IsTopEffectEnable())
                Sound.TapAttackBomb();
        }

        /// <summary>
        /// ステージ表示
        /// </summary>
        public void SetStageImage()
        {
            // Rebuilds the current stage on scene entry. First it turns damage stored while away
            // into defeated enemies, then it shows the enemy now in play.
            StageSetting.RealStageData stageData = StageSetting.GetPlayingStageData();
            Find("BackGround").GetComponent<UITexture>().mainTexture =
                        Resources.Load("Common/Image/Background/" + stageData.background) as Texture2D;

            Hide(new string[] { "Drop/Gold", "Drop/Material" });
            // Enemy indices 0 to Length - 2 are normal enemies and index Length - 1 is the boss,
            // so this branch runs while a normal enemy is current.
            int clearCount = UserData.GetClearEnemyCount();
            if (clearCount < stageData.enemy.Length - 1)
            {
                // Catch-up loop, with stored damage reread on each pass. With hp 100, 200, 300 and
                // a boss, clear count 0 and damage 350: enemy 0 falls (damage passed down leaves
                // 250), enemy 1 falls (50 left), and enemy 2 with hp 300 stops the loop.
                for (int InitializeCount = clearCount; InitializeCount <= stageData.enemy.Length - 2; InitializeCount++)
                {
                    BigInteger damage = UserData.GetDamage();
                    int clearEnemyCount = UserData.GetClearEnemyCount();
                    if (stageData.enemy[clearEnemyCount].hp > damage) break;//初期化終了
                    // The last normal enemy (index Length - 2) is never defeated here. If the
                    // damage reaches its hp, the stored damage is set to its hp minus 5 times the
                    // total PPS, so it stays below its hp.
                    if (clearEnemyCount != stageData.enemy.Length - 2)
                    {
                        // A defeated enemy raises the clear count, grants its treasure and passes
                        // its hp to SetDamageMinus before the next pass.
                        UserData.UpClearEnemyCount();
                        UserData.GetEnemyTreasure(stageData.enemyTreasure[clearEnemyCount]);
                        UserData.SetDamageMinus(stageData.enemy[clearEnemyCount].hp);
                        // Clearing the saved max HP marks the next enemy as fresh, so the display
                        // step below gives it its treasure.
                        PlayerPrefs.SetString("enemyMaxHp", string.Empty);
                        continue;
                    }
                    UserData.SetDamageFree(stageData.enemy[clearEnemyCount].hp - BattleMemberController.GetTotalPPS() * 5);
                    break;
                }
                Sound.TestBGM();
            }
            else
            {
                // Boss branch. When no max HP is saved the key reads as 0 and the stage's boss hp
                // is used instead. Stored damage at or above that hp is set to hp minus 5 times
                // PPS: hp 10000 and PPS 300 give 8500.
                BigInteger damage = UserData.GetDamage();
                BigInteger enemyMaxHp = new BigInteger(PlayerPrefs.GetString("enemyMaxHp", string.Empty) == string.Empty ? "0" : PlayerPrefs.GetString("enemyMaxHp", string.Empty));
                if (enemyMaxHp == 0)
                {
                    if (stageData.enemy[clearCount].hp <= damage)
                    {
                        UserData.SetDamageFree(stageData.enemy[clearCount].hp - BattleMemberController.GetTotalPPS() * 5);
                    }
                }
                else if (enemyMaxHp <= damage)
                {
                    UserData.SetDamageFree(enemyMaxHp - BattleMemberController.GetTotalPPS() * 5);
                }
                Sound.BossBGM();
            }

            // Shows the away-reward popup when gold is waiting and the popup has not been shown
            // yet.
            if(!UserData.welcomeGot && UserData.welcomeGold != 0)
            {
                ViewWelcomeWindow();
            }

            // Read again because the catch-up loop may have raised it.
            clearCount = UserData.GetClearEnemyCount();
            Debuger.DisplayMini(Find("debug/Debug_Stage"));
            if (clearCount < stageData.enemy.Length - 1)
            {
                EnemyController.IsBoss = false;
                EnemyController.SetNewEnemy(stageData.enemy[clearCount]);
                // Treasure is assigned only when no max HP was saved, which means an enemy not
                // already in progress. The key is then written with this enemy's hp in every case.
                if (PlayerPrefs.GetString("enemyMaxHp", string.Empty) == string.Empty)
                {
                    EnemyController.SetTreasure(stageData.enemyTreasure[clearCount]);
                }
                //敵最大HPを記録
                PlayerPrefs.SetString("enemyMaxHp", stageData.enemy[clearCount].hp.ToString());

                // Counts the current enemy and those after it, leaving out the boss: Length 5 and
                // clear count 1 give 3.
                Find("enemyData/LeftCount").GetComponent<UILabel>().text = string.Empty + (stageData.enemy.Length - clearCount - 1);
                Show(new string[] { "enemyData/LeftCount" });
                Show(new string[] { "enemyData/text" });
                Sound.TestBGM();
            }
            else
            {
                // For the boss the saved max HP is written only when the key is empty, so a boss
                // already in progress keeps its saved value.
                if (PlayerPrefs.GetString("enemyMaxHp", string.Empty) == string.Empty)
                {
                    //敵最大HPを記録
                    PlayerPrefs.SetString("enemyMaxHp", stageData.enemy[clearCount].hp.ToString());
                }
                EnemyController.IsBoss = true;
                EnemyController.SetNewEnemy(stageData.enemy[clearCount]);
                Hide(new string[] { "enemyData/LeftCount" });
                Hide(new string[] { "enemyData/text" });
                Sound.BossBGM();
            }
            // The HP bar is set once here; later changes arrive through hpMeterRefrashFlag in
            // Loop.
            Find("enemyData/enemyHpMeter").transform.localScale = new Vector3(EnemyController.GetHpPercent(), 1f, 1f);
        }

        /// <summary>
        /// 次の敵
        /// </summary>
        public void SetNextEnemy()
        {
            // Called after an enemy dies, after a dismissed stage clear and after an ending. It
            // resets the stored damage to 0 and spawns the enemy at the current clear count with
            // its entry animation.
            StageSetting.RealStageData stageData = StageSetting.GetPlayingStageData();

            Debuger.DisplayMini(Find("debug/Debug_Stage"));
            UserData.SetDamageFree(0);
            int clearCount = UserData.GetClearEnemyCount();
            if (clearCount < stageData.enemy.Length - 1)
            {
                // The max HP is written only when the key is empty. Unlike SetStageImage, this
                // branch assigns the treasure every time.
                if (PlayerPrefs.GetString("enemyMaxHp", string.Empty) == string.Empty)
                {
                    //敵最大HPを記録
                    PlayerPrefs.SetString("enemyMaxHp", stageData.enemy[clearCount].hp.ToString());
                }
                EnemyController.IsBoss = false;
                EnemyController.SetNewEnemyWidthAnimatin(stageData.enemy[clearCount]);
                Find("enemyData/LeftCount").GetComponent<UILabel>().text = string.Empty + (stageData.enemy.Length - clearCount - 1);
                Show(new string[] { "enemyData/LeftCount" });
                Show(new string[] { "enemyData/text" });
                EnemyController.SetTreasure(stageData.enemyTreasure[clearCount]);
                Sound.TestBGM();
            }
            else
            {
                if (PlayerPrefs.GetString("enemyMaxHp", string.Empty) == string.Empty)
                {
                    //敵最大HPを記録
                    PlayerPrefs.SetString("enemyMaxHp", stageData.enemy[clearCount].hp.ToString());
                }
                EnemyController.IsBoss = true;
                EnemyController.SetNewEnemyWidthAnimatin(stageData.enemy[clearCount]);
                Hide(new string[] { "enemyData/LeftCount" });
                Hide(new string[] { "enemyData/text" });
                // Vertical offsets of the boss portrait in the talk panel, indexed by playing
                // stage id; the 32 entries cover ids 0 to 31.
                float[] bossImagePosY = { 0f, 42f, 170f, 159f, 64f, -14f, -14f, -14f, -14f, 75f, 97f, 80f, 152f, 113f, 102f, 241f, 163f, 185f, 140f, 140f, -189f, -33f, 56f, 95f, -139f, 214f, 91f, -37f, 163f, -88f, -16f, -66f };
                Find("Event/Talk/enemy").GetComponent<UITexture>().mainTexture = Resources.Load("Scenes/Top/Images/Enemy/" + stageData.enemy[clearCount].imageFileName) as Texture2D;
                Find("Event/Talk/enemy").transform.localPosition = new Vector3(345, bossImagePosY[UserData.GetPlayingStageId()], 0f);
                // EventStart may return without opening a talk, depending on the game clear count.
                EventStart();
            }
        }

        /// <summary>
        /// At game clear count 0, stage 30 plays the first ending, whose end handler raises the
        /// count and moves on. Any higher count goes straight to the next stage.
        /// </summary>
        private void ClearStage30()
        {
            int gameClearCount = UserData.GetGameClearCount();
            if (gameClearCount == 0)
            {
                Ending1Event();
            }
            else if(gameClearCount == 1)
            {
                Hide(new string[] { "ClearEffect" });
                StageSetting.RealStageData stageData = StageSetting.GetPlayingStageData();
                Find("BackGround").GetComponent<UITexture>().mainTexture =
                            Resources.Load("Common/Image/Background/" + stageData.background) as Texture2D;
                SetNextEnemy();
            }
            else
            {
                Hide(new string[] { "ClearEffect" });
                StageSetting.RealStageData stageData = StageSetting.GetPlayingStageData();
                Find("BackGround").GetComponent<UITexture>().mainTexture =
                            Resources.Load("Common/Image/Background/" + stageData.background) as Texture2D;
                SetNextEnemy();
            }
        }

        /// <summary>
        /// At game clear count 1 this plays the second ending, whose end handler raises the count.
        /// Any other count raises it here. In both cases the count goes up by one before
        /// SetNextEnemy.
        /// </summary>
        private void ClearStage31()
        {
            int gameClearCount = UserData.GetGameClearCount();
            if(gameClearCount == 1)
            {//終了イベント
                gameClearCount += 1;
                Ending2Event();
            }
            else
            {
                Hide(new string[] { "ClearEffect" });
                UserData.SetGameClearCountUp();
                StageSetting.RealStageData stageData = StageSetting.GetPlayingStageData();
                Find("BackGround").GetComponent<UITexture>().mainTexture =
                            Resources.Load("Common/Image/Background/" + stageData.background) as Texture2D;
                SetNextEnemy();
            }
        }

        /// <summary>
        /// ステージクリア
        /// </summary>
        public void StageClear()
        {
            // Starts the clear overlay with the flashes running. Taps stay blocked until
            // StageClearAnimation turns them on.
            clearLightFlag = true;
            clearEffectClickEnable = false;
            // The bonus list comes from UserData.clearStageData, not from GetPlayingStageData.
            StageSetting.RealStageData stageData = UserData.clearStageData;
            // Sends an analytics event labelled with the cached clear count and the cleared stage
            // number, e.g. "stage0_12".
            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "stageclear", "stage" + UserData.gameClearCount_chache + "_" + UserData.clearStageNumber);
            Sound.StageClear();

            // Reward labels start at zero; StageClearAnimation fills in the real totals when the
            // boxes open.
            Find("ClearEffect/Gold").GetComponent<UILabel>().text = Counter.BigIntNumberFormat("0", 1);
            Find("ClearEffect/GetMaterial1").GetComponent<UILabel>().text = "0";
            Find("ClearEffect/GetMaterial2").GetComponent<UILabel>().text = "0";
            Find("ClearEffect/GetMaterial3").GetComponent<UILabel>().text = "0";
            Find("ClearEffect/GetMaterial4").GetComponent<UILabel>().text = "0";
            Find("ClearEffect/GetMaterial5").GetComponent<UILabel>().text = "0";
            // Ten box slots. The first clearBonus.Length are shown at full scale and the rest
            // hidden, and the flash and drop sprites start hidden in all ten.
            for (int i = 0; i < 10; i++)
            {
                Hide(new string[] { "ClearEffect/flash" + (i + 1) });
                Hide(new string[] { "ClearEffect/Drop" + (i + 1) });
                if (i >= stageData.clearBonus.Length)
                {
                    Hide(new string[] { "ClearEffect/treasureBox" + (i + 1) });
                    Hide(new string[] { "ClearEffect/kirakira" + (i + 1) });
                    Hide(new string[] { "ClearEffect/treasureBoxLight" + (i + 1) });
                    continue;
                }
                Show(new string[] { "ClearEffect/treasureBox" + (i + 1) });
                Show(new string[] { "ClearEffect/kirakira" + (i + 1) });
                Show(new string[] { "ClearEffect/treasureBoxLight" + (i + 1) });
                Find("ClearEffect/treasureBox" + (i + 1)).transform.localScale = new Vector3(1f, 1f, 1f);
                // Picks box and drop sprites by bonus type. Gold and Material3 share the
                // "treasureBox3" sprite, and an unknown type leaves both sprites as they were.
                switch (stageData.clearBonus[i].type)
                {
                    case StageSetting.TreasureType.Gold:
                        Find("ClearEffect/treasureBox" + (i + 1)).GetComponent<UISprite>().spriteName = "treasureBox3";
                        Find("ClearEffect/Drop" + (i + 1)).GetComponent<UISprite>().spriteName = "Drop_Gold";
                        break;
                    case StageSetting.TreasureType.Material1:
                        Find("ClearEffect/treasureBox" + (i + 1)).GetComponent<UISprite>().spriteName = "treasureBox1";
                        Find("ClearEffect/Drop" + (i + 1)).GetComponent<UISprite>().spriteName = "Drop_Material1";
                        break;
                    case StageSetting.TreasureType.Material2:
                        Find("ClearEffect/treasureBox" + (i + 1)).GetComponent<UISprite>().spriteName = "treasureBox2";
                        Find("ClearEffect/Drop" + (i + 1)).GetComponent<UISprite>().spriteName = "Drop_Material2";
                        break;
                    case StageSetting.TreasureType.Material3:
                        Find("ClearEffect/treasureBox" + (i + 1)).GetComponent<UISprite>().spriteName = "treasureBox3";
                        Find("ClearEffect/Drop" + (i + 1)).GetComponent<UISprite>().spriteName = "Drop_Material3";
                        break;
                    case StageSetting.TreasureType.Material4:
                        Find("ClearEffect/treasureBox" + (i + 1)).GetComponent<UISprite>().spriteName = "treasureBox4";
                        Find("ClearEffect/Drop" + (i + 1)).GetComponent<UISprite>().spriteName = "Drop_Material4";
                        break;
                    case StageSetting.TreasureType.Material5:
                        Find("ClearEffect/treasureBox" + (i + 1)).GetComponent<UISprite>().spriteName = "treasureBox5";
                        Find("ClearEffect/Drop" + (i + 1)).GetComponent<UISprite>().spriteName = "Drop_Material5";
                        break;
                    default:
                        break;
                }
            }

            Show(new string[] { "ClearEffect" });
            Sound.Fanfare();
            StageClearAnimation();
        }

        /// <summary>
        /// Shows the away-reward popup. welcomeGot is set first, and welcomeGold is zeroed after
        /// being formatted, so the check in SetStageImage does not open it again.
        /// </summary>
        private void ViewWelcomeWindow()
        {
            UserData.welcomeGot = true;
            Find("Welcome/Gold").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(UserData.welcomeGold, 1);
            // Material counts use slots 1 to 5 of welcomeMaterial.
            Find("Welcome/GetMaterial1").GetComponent<UILabel>().text = string.Empty + UserData.welcomeMaterial[1];
            Find("Welcome/GetMaterial2").GetComponent<UILabel>().text = string.Empty + UserData.welcomeMaterial[2];
            Find("Welcome/GetMaterial3").GetComponent<UILabel>().text = string.Empty + UserData.welcomeMaterial[3];
            Find("Welcome/GetMaterial4").GetComponent<UILabel>().text = string.Empty + UserData.welcomeMaterial[4];
            Find("Welcome/GetMaterial5").GetComponent<UILabel>().text = string.Empty + UserData.welcomeMaterial[5];
            UserData.welcomeGold = 0;
            // Auto-attack time is in seconds and shown in hours, e.g. 28800 / 3600 = 8.
            Find("Welcome/text").GetComponent<UILabel>().text = "ご不在の時も" + UserData.GetAutoAttackTime() / 3600f + "時間戦い続けます";
            Show(new string[] { "Welcome" });
        }

        /// <summary>
        /// Shows the boost popup with the confirm button when the boost is available, or only the
        /// explanation text when it is not.
        /// </summary>
        private void OpenKakusanWindow()
        {
            if (UserData.IsKakusanEnable())
            {
                Show(new string[] { "Kakusan/Kakusan_Button" });
                Hide(new string[] { "Kakusan/Kakusan_text" });
            }
            else
            {
                Show(new string[] { "Kakusan/Kakusan_text" });
                Hide(new string[] { "Kakusan/Kakusan_Button" });
            }
            Show(new string[] { "Kakusan" });
        }

        /// <summary>
        /// Grants the boost, opens the system share with a fixed message, logs an analytics event,
        /// closes the popup and shows the reward box if one is now waiting.
        /// </summary>
        private void Kakusan_Now()
        {
            UserData.SetKakusanBoost();
            string message = "討伐不可能？？ラスボスのHPが無量大数！！「アリスクリッカー」 https://play.google.com/store/apps/details?id=com.MIVATRA.aliceClicker&referrer=utm_source%3DkakusanBoost%26utm_medium%3DkakusanBoost%26utm_content%3DkakusanBoost";
            // Set before the share intent leaves the app; KakusanGet and OnChangeScenery clear it
            // again.
            MainScript.antiOnPauseQuit = true;
            dornetroUnityPlugin2.sendPlaneTextIntent(message);
            dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "boost", string.Empty);
            Hide(new string[] { "Kakusan" });
            SetKakusanTreasure();
        }

        /// <summary>
        /// Does nothing unless a boost reward is waiting. Otherwise it puts the gold icon back at
        /// the origin and the box at full scale so the opening animation can play again.
        /// </summary>
        private void SetKakusanTreasure()
        {
            if (!UserData.IsKakusanBoostTreasure()) return;

            Hide(new string[] { "KakusanTreasure/flash" });
            Hide(new string[] { "KakusanTreasure/Gold" });
            Find("KakusanTreasure/Gold").transform.localPosition = new Vector3(0f, 0f, 0f);
            Find("KakusanTreasure/TreasureBox").transform.localScale = new Vector3(1f, 1f, 1f);
            Show(new string[] { "KakusanTreasure/TreasureBox" });
            Show(new string[] { "KakusanTreasure" });
        }

        /// <summary>
        /// Clears the flag set in Kakusan_Now, collects the reward and plays the opening animation.
        /// </summary>
        private void KakusanGet()
        {
            MainScript.antiOnPauseQuit = false;
            UserData.GetKakusanBoostTreasure();
            KakusanTreasureBoxAnimation();
        }
        /// <summary>
        /// Shows the adventure-end popup once, when an adventure is running and its finish time in
        /// Unix seconds is at or before the current time.
        /// </summary>
        private void AdventureFinishPopUp()
        {
            if (adventurePopUpDisplayed)
            {
                return;
            }
            if (!UserData.IsAdventuring())
            {
                return;
            }
            if (UserData.GetAdventureFinishTime() > Utils.GetUnixTime())
            {
                return;
            }
            adventurePopUpDisplayed = true;
            Show(new string[] { "AdventureEnd" });
            return;
        }

        /// <summary>
        /// Opens the pre-boss talk. It runs before every boss while the game clear count is 0, only
        /// for stage 31 when the count is 1, and not at all after that. It blocks attacks, hides
        /// ads and the tutorial, sets the title texts and starts the title tween chain, whose last
        /// step opens the talk panel.
        /// </summary>
        public void EventStart()
        {
            if (UserData.GetGameClearCount() == 1 && UserData.GetPlayingStageId() != 31) return;
            if (UserData.GetGameClearCount() > 1) return;
            EnemyController.noMoreAttack = true;
            Sound.BossWarning();
            AdManager adManager = AdManager.GetInstance();
            adManager.HideAll();
            Hide(new string[] { "Tutorial" });

            Hide(new string[] { "Event/BattleStart" });
            Hide(new string[] { "Event/Talk" });
            Hide(new string[] { "Event/Title" });
            // Boss talk settings are indexed by playing stage id.
            EventSetting.EventSettingBase data = EventSetting.eventSetting[UserData.GetPlayingStageId()];
            Find("Event/Title/Event_Title/title1").GetComponent<UILabel>().text = data.title1;
            Find("Event/Title/Event_Title/title2").GetComponent<UILabel>().text = data.title2;
            // Title and backdrop both start fully transparent and are faded in by the tasks below.
            Find("Event/Title/Event_Title").GetComponent<UISprite>().alpha = 0f;
            Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha = 0;
            Show(new string[] { "Event" });
            Show(new string[] { "Event/Title" });
            Show(new string[] { "Event/Title/Event_Title" });
            Sound.StoryBGM();
            // The backdrop fades in over 0.3 s.
            AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.3f, 0f, 1f, (r) =>
            {
                Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha = r;
            }, () =>
            {
            });
            // This task has no visible effect; only its 0.5 s duration counts.
            AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.5f, 0f, 1f, (r) =>
            {
            }, () =>
            {
            });
            // The title fades in over 1 s, stays for 2 s and fades out over 1 s.
            AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 1f, 0f, 1f, (r) =>
            {
                Find("Event/Title/Event_Title").GetComponent<UISprite>().alpha = r;
            }, () =>
            {
            });
            AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 2f, 0f, 1f, (r) =>
            {
            }, () =>
            {
            });
            AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 1f, 1f, 0f, (r) =>
            {
                Find("Event/Title/Event_Title").GetComponent<UISprite>().alpha = r;
            }, () =>
            {
            });
            // After a further 0.5 s the finish callback hides every portrait and text box, shows
            // the talk window and shows the first line.
            AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.5f, 0f, 1f, (r) =>
            {
            }, () =>
            {
                Hide(new string[] { "Event/Talk/CharlotteBase" });
                Hide(new string[] { "Event/Talk/enemy" });
                Hide(new string[] { "Event/Talk/textEnemy" });
                Hide(new string[] { "Event/Talk/textGirl" });
                Hide(new string[] { "Event/Talk/Komado" });
                Hide(new string[] { "Event/Talk/Komado/CharlotteBase" });
                Show(new string[] { "Event/Talk/Event_Window" });
                Show(new string[] { "Event/Talk" });
                // talkMode must be true before the first EventNextLine, which returns at once
                // otherwise.
                talkMode = true;
                eventLine = 0;
                EventNextLine();
            });
        }
        /// <summary>
        /// Shows one script line per call. Each line has comma-separated fields: speaker, face,
        /// voice clip, text size, text. Spaces are stripped from the first four fields but not from
        /// the text. A line needs at least five fields, and text with a comma would be cut, since
        /// only field 4 is shown.
        /// </summary>
        public void EventNextLine()
        {
            if (!talkMode) return;
            AdManager adManager = AdManager.GetInstance();
            adManager.HideAll();
            // Script chosen by the event flags, with the current stage's boss talk as the
            // fallback.
            EventSetting.EventSettingBase data = new EventSetting.EventSettingBase();
            if (eventOpening)
            {
                data = EventSetting.opening;
            }
            else if (eventEnding1)
            {
                data = EventSetting.ending1;
            }
            else if (eventEnding2)
            {
                // The second ending sets a fixed boss portrait and position on every line.
                Find("Event/Talk/enemy").GetComponent<UITexture>().mainTexture = Resources.Load("Scenes/Top/Images/Enemy/boss_31") as Texture2D;
                Find("Event/Talk/enemy").transform.localPosition = new Vector3(345, -66f, 0f);
                data = EventSetting.ending2;
            }
            else
            {
                data = EventSetting.eventSetting[UserData.GetPlayingStageId()];
            }
            // Past the last line, sound slot 1 is stopped and the end handler for the active flag
            // runs. eventLine is not raised on this call.
            if (data.talk.Length <= eventLine)
            {
                com.dornetro.unityLibraries.LS.Sound.StopSE(1);
                if (eventOpening)
                {
                    OpeningEnd();
                }
                else if (eventEnding1)
                {
                    Ending1End();
                }
                else if (eventEnding2)
                {
                    Ending2End();
                }
                else
                {
                    TalkEnd();
                }
                return;
            }
            string[] talk = data.talk[eventLine].Split(',');
            // A sakura line lights sakura and dims charlotte to half grey. A charlotte line lights
            // charlotte without changing sakura's sprites. An enemy line hides the girl portraits
            // and inset and shows the enemy with its own text box. Any other speaker changes
            // nothing.
            switch (talk[0].Replace(" ", ""))
            {
                case "sakura":
                    talkingChara = "sakura";
                    Find("Event/Talk/SakuraBase/SakuraFace").GetComponent<UISprite>().spriteName = "Event_Sakura_" + talk[1].Replace(" ", "");
                    Find("Event/Talk/SakuraBase").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    Find("Event/Talk/SakuraBase/SakuraFace").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    Find("Event/Talk/SakuraBase/SakuraLip").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    Find("Event/Talk/CharlotteBase").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                    Find("Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                    Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
                    Show(new string[] { "Event/Talk/SakuraBase" });
                    Show(new string[] { "Event/Talk/CharlotteBase" });
                    Hide(new string[] { "Event/Talk/enemy" });
                    Find("Event/Talk/Komado/SakuraBase/SakuraFace").GetComponent<UISprite>().spriteName = "Event_Sakura_" + talk[1].Replace(" ", "");
                    Hide(new string[] { "Event/Talk/Komado/CharlotteBase" });
                    Show(new string[] { "Event/Talk/Komado/SakuraBase" });
                    Show(new string[] { "Event/Talk/Komado" });
                    Hide(new string[] { "Event/Talk/textEnemy" });
                    Show(new string[] { "Event/Talk/textGirl" });
                    break;
                case "charlotte":
                    talkingChara = "charlotte";
                    leftCharaFace = talk[1].Replace(" ", "");
                    Find("Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + talk[1].Replace(" ", "");
                    Find("Event/Talk/CharlotteBase").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    Find("Event/Talk/CharlotteBase/CharlotteFace").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    Find("Event/Talk/CharlotteBase/CharlotteLip").GetComponent<UISprite>().color = new Color(1, 1, 1);
                    Show(new string[] { "Event/Talk/CharlotteBase" });
                    Hide(new string[] { "Event/Talk/enemy" });
                    Find("Event/Talk/Komado/CharlotteBase/CharlotteFace").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + talk[1].Replace(" ", "");
                    Find("Event/Talk/Komado/CharlotteBase/CharlotteLip").GetComponent<UISprite>().spriteName = "Event_Charlotte_" + talk[1].Replace(" ", "") + "Lip";
                    Show(new string[] { "Event/Talk/Komado/CharlotteBase" });
                    Show(new string[] { "Event/Talk/Komado" });
                    Hide(new string[] { "Event/Talk/textEnemy" });
                    Show(new string[] { "Event/Talk/textGirl" });
                    break;
                case "enemy":
                    Hide(new string[] { "Event/Talk/CharlotteBase" });
                    Show(new string[] { "Event/Talk/enemy" });
                    Hide(new string[] { "Event/Talk/Komado" });
                    Show(new string[] { "Event/Talk/textEnemy" });
                    Hide(new string[] { "Event/Talk/textGirl" });
                    break;
                default:
                    break;
            }
            // Text sizes: big2 gives 90, big 60, normal 50 and small 40; any other value keeps the
            // previous size.
            switch (talk[3].Replace(" ", ""))
            {
                case "big2":
                    Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize = 90;
                    Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize = 90;
                    break;
                case "big":
                    Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize = 60;
                    Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize = 60;
                    break;
                case "normal":
                    Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize = 50;
                    Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize = 50;
                    break;
                case "small":
                    Find("Event/Talk/textEnemy").GetComponent<UILabel>().fontSize = 40;
                    Find("Event/Talk/textGirl").GetComponent<UILabel>().fontSize = 40;
                    break;
                default:
                    break;
            }
            // The voice clip plays on sound slot 1 from the StoryVoice folder; an empty field
            // plays nothing.
            if(talk[2].Replace(" ", "") != String.Empty)
                com.dornetro.unityLibraries.LS.Sound.PlaySE("Common/Sound/StoryVoice/" + talk[2].Replace(" ", ""), 1, 1.0f);
            // Both text boxes get the text; the speaker branch above decides which one is visible.
            Find("Event/Talk/textEnemy").GetComponent<UILabel>().text = talk[4];
            Find("Event/Talk/textGirl").GetComponent<UILabel>().text = talk[4];
            eventLine += 1;
        }

        /// <summary>
        /// Closes the boss talk and plays the battle-start banner. When its last task finishes,
        /// stored damage goes back to 0, attacks resume and the enemy status returns to Normal.
        /// </summary>
        public void TalkEnd()
        {
            talkMode = false;
            Hide(new string[] { "Event/Talk" });
            // The banner starts flat (y scale 0) and fully opaque.
            Find("Event/BattleStart").transform.localScale = new Vector3(1f, 0f, 1f);
            Find("Event/BattleStart").GetComponent<UISprite>().alpha = 1f;
            Show(new string[] { "Event/BattleStart" });
            Sound.BossBGM();
            Sound.BossBattleStart();
            if (!UserData.GetOffAdFlag())
            {
                //IMobileSDKAdsに登録されているアイコンを全て非表示
                AdManager adManager = AdManager.GetInstance();
                adManager.HideAll();
            }

            // Over 0.5 s the backdrop fades out while the banner grows to full height.
            AnimUtils.AddTweenTask("battleStartAnimation", Easing.Linear, Time.time, 0.5f, 0f, 1f, (r) =>
            {
                Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha = 1f - r;
                Find("Event/BattleStart").transform.localScale = new Vector3(1, r, 1);
            }, () =>
            {
            }, "default");
            // A 0.6 s task with no visible effect holds the banner on screen.
            AnimUtils.AddTweenTask("battleStartAnimation", Easing.Linear, Time.time, 0.6f, 0f, 1f, (r) =>
            { }, () =>
            { });
            // The banner fades out while scaling up to 101 times its size over 0.5 s.
            AnimUtils.AddTweenTask("battleStartAnimation", Easing.QuadraticIn, Time.time, 0.5f, 0f, 1f, (r) =>
            {
                Find("Event/BattleStart").GetComponent<UISprite>().alpha = 1f - r;
                Find("Event/BattleStart").transform.localScale = new Vector3(1 + r * 100, 1 + r * 100, 1 + r * 100);
            }, () =>
            {
                UserData.SetDamageFree(0);
                EnemyController.noMoreAttack = false;
                EnemyController.status = EnemyController.EnemyStatus.Normal;
            });
            
        }

        /// <summary>
        /// クリアアニメ
        /// </summary>
        public void StageClearAnimation()
        {
            // Read once so every callback below uses the same clear data.
            StageSetting.RealStageData stageData = UserData.clearStageData;
            // After a 2 s task with no visible effect, each box runs its own "openTreasure" +
            // number chain.
            AnimUtils.AddTweenTask("StageClearAnimation", Easing.Linear, Time.time, 2f, 0f, 1f, (r) =>
            {
            }, () =>
            {
                //宝箱表示開始！the真ん中ループ
                Sound.OpenTreasureBox();
                for (int i = 1; i <= stageData.clearBonus.Length; i++)
                {
                    // The for loop variable is shared by all closures, so without this copy every
                    // callback would see the value after the loop ends.
                    int i_copy = i;
                    // Bottom pivot keeps the box's base in place while it squashes.
                    Find("ClearEffect/treasureBox" + i_copy).GetComponent<UISprite>().pivot = UIWidget.Pivot.Bottom;
                    // The box's y scale goes from 1 to 0.6 over 0.3 s while x and z stay 1.
                    AnimUtils.AddTweenTask("openTreasure" + i_copy, Easing.Linear, Time.time, 0.3f, 1f, 0.6f, (r) =>
                    {
                        Find("ClearEffect/treasureBox" + i_copy).transform.localScale = new Vector3(1 + 0 * Mathf.Sin(15 * r), r, 1 - 0 * Mathf.Sin(15 * r));
                    }, () =>
                    {
                        Find("ClearEffect/flash" + i_copy).GetComponent<UISprite>().alpha = 0f;
                        Find("ClearEffect/flash" + i_copy).SetActive(true);
                        Find("ClearEffect/Drop" + i_copy).GetComponent<UISprite>().alpha = 0f;
                        Find("ClearEffect/Drop" + i_copy).SetActive(true);
                    }, "default");
                    // Over 0.1 s the flash and drop grow and fade in from almost 0 to 1. During
                    // the first fifth the box springs back from 0.6 toward 0.8 height.
                    AnimUtils.AddTweenTask("openTreasure" + i_copy, Easing.Linear, Time.time, 0.1f, 0.00001f, 1f, (r) =>
                    {
                        if (r < 0.2f)
                            Find("ClearEffect/treasureBox" + i_copy).transform.localScale = new Vector3(1, 0.6f + r, 1);
                        Find("ClearEffect/flash" + i_copy).transform.localScale = new Vector3(r, r, r);
                        Find("ClearEffect/flash" + i_copy).GetComponent<UISprite>().alpha = r;
                        Find("ClearEffect/Drop" + i_copy).transform.localScale = new Vector3(r * 1f, r, r * 1f);
                        Find("ClearEffect/Drop" + i_copy).GetComponent<UISprite>().alpha = r;

                    }, () =>
                    {
                        Find("ClearEffect/treasureBox" + i_copy).SetActive(false);
                        Find("ClearEffect/treasureBoxLight" + i_copy).SetActive(false);
                    }, "default");
                    // The flash fades out over 0.1 s. Its finish callback writes the reward totals
                    // and turns clear-overlay taps back on; with several boxes each finish writes
                    // the same totals.
                    AnimUtils.AddTweenTask("openTreasure" + i_copy, Easing.Linear, Time.time, 0.1f, 1f, 0f, (r) =>
                    {
                        Find("ClearEffect/flash" + i_copy).GetComponent<UISprite>().alpha = r;
                    }, () =>
                    {
                        Find("ClearEffect/flash" + i_copy).SetActive(false);
                        Find("ClearEffect/Gold").GetComponent<UILabel>().text = "[333333]獲得ゴールド:" + Counter.BigIntNumberFormat(UserData.clearBonusGold,1);
                        Find("ClearEffect/GetMaterial1").GetComponent<UILabel>().text = string.Empty + UserData.clearBonusmaterial[1];
                        Find("ClearEffect/GetMaterial2").GetComponent<UILabel>().text = string.Empty + UserData.clearBonusmaterial[2];
                        Find("ClearEffect/GetMaterial3").GetComponent<UILabel>().text = string.Empty + UserData.clearBonusmaterial[3];
                        Find("ClearEffect/GetMaterial4").GetComponent<UILabel>().text = string.Empty + UserData.clearBonusmaterial[4];
                        Find("ClearEffect/GetMaterial5").GetComponent<UILabel>().text = string.Empty + UserData.clearBonusmaterial[5];
                        clearEffectClickEnable = true;
                    });
                }
            }, "default");
        }

        /// <summary>
        /// ゴールド獲得
        /// </summary>
        public void DropGoldAnimation()
        {
            // The gold starts 140 above the origin. On the "DropGold" track it bounces down to 0
            // in 1 s, then rises to 420 with a quintic ease over 1 s and is hidden. On "DropGoldX"
            // it slides to -150 in 1 s, waits 0.3 s, then moves from -150 to 150 in 0.7 s. Each
            // callback changes one axis and keeps the other, so both tracks combine.
            Find("Drop/Gold").transform.localPosition = new Vector3(0, 140, 0);
            Show(new string[] { "Drop/Gold" });
            AnimUtils.AddTweenTask("DropGold", Easing.OutBounce, Time.time, 1f, 140f, 0f, (r) =>
            {
                Find("Drop/Gold").transform.localPosition = new Vector3(Find("Drop/Gold").transform.localPosition.x, r, 0f);
            }, () =>
            {
            }, "default");
            AnimUtils.AddTweenTask("DropGoldX", Easing.Linear, Time.time, 1f, 0f, -150, (r) =>
            {
                Find("Drop/Gold").transform.localPosition = new Vector3(r, Find("Drop/Gold").transform.localPosition.y, 0f);
            }, () =>
            {
            }, "default");
            AnimUtils.AddTweenTask("DropGold", Easing.QuinticIn, Time.time, 1f, 0f, 140 + 280, (r) =>
            {
                Find("Drop/Gold").transform.localPosition = new Vector3(Find("Drop/Gold").transform.localPosition.x, r, 0f);
            }, () =>
            {
                Hide(new string[] { "Drop/Gold" });
            }, "default");
            AnimUtils.AddTweenTask("DropGoldX", Easing.ExponentialIn, Time.time, 0.3f, -150, 150, (r) =>
            {
            }, () =>
            {
            }, "default");
            AnimUtils.AddTweenTask("DropGoldX", Easing.ExponentialIn, Time.time, 0.7f, -150, 150, (r) =>
            {
                Find("Drop/Gold").transform.localPosition = new Vector3(r, Find("Drop/Gold").transform.localPosition.y, 0f);
            }, () =>
            {
            }, "default");
        }

        /// <summary>
        /// 素材獲得
        /// </summary>
        public void DropMaterialAnimation(int materialId)
        {
            // The sprite name comes from the material id, e.g. 3 gives "Drop_Material3".
            Find("Drop/Material").GetComponent<UISprite>().spriteName = "Drop_Material" + materialId;
            Find("Drop/Material").transform.localPosition = new Vector3(0, 140, 0);
            Show(new string[] { "Drop/Material" });
            AnimUtils.AddTweenTask("DropMaterial", Easing.OutBounce, Time.time, 1f, 140f, 0f, (r) =>
            {
                Find("Drop/Material").transform.localPosition = new Vector3(Find("Drop/Material").transform.localPosition.x, r, 0f);
            }, () =>
            {
            }, "default");
            AnimUtils.AddTweenTask("DropMaterialX", Easing.Linear, Time.time, 1f, 0f, -150, (r) =>
            {
                Find("Drop/Material").transform.localPosition = new Vector3(r, Find("Drop/Material").transform.localPosition.y, 0f);
            }, () =>
            {
            }, "default");
            // A 0.3 s task with no visible effect, then the material falls from 0 to -215 over 0.7
            // s and is hidden.
            AnimUtils.AddTweenTask("DropMaterial", Easing.QuinticIn, Time.time, 0.3f, 0f, -215, (r) =>
            {
            }, () =>
            {
            }, "default");
            AnimUtils.AddTweenTask("DropMaterial", Easing.QuinticIn, Time.time, 0.7f, 0f, -215, (r) =>
            {
                Find("Drop/Material").transform.localPosition = new Vector3(Find("Drop/Material").transform.localPosition.x, r, 0f);
            }, () =>
            {
                Hide(new string[] { "Drop/Material" });
            }, "default");
            // The end x is -150 - 150 + 24 - 150 = -426, reached from -150 with an exponential
            // ease.
            AnimUtils.AddTweenTask("DropMaterialX", Easing.ExponentialIn, Time.time, 1f, -150, - 150 - 150 + 24 - 150, (r) =>
            {
                Find("Drop/Material").transform.localPosition = new Vector3(r, Find("Drop/Material").transform.localPosition.y, 0f);
            }, () =>
            {
            }, "default");
        }

        /// <summary>
        /// タップアニメーション
        /// </summary>
        public void TotsugekiAnimation(int number)
        {
            // Starts at the pointer position moved by -50 to 49 in x and -20 to 19 in y, since
            // integer Random.Range leaves out its upper bound.
            Vector3 startPosition = new Vector3(com.dornetro.unityLibraries.LS.Input.GetMousePosition().x + UnityEngine.Random.Range(-50, 50), com.dornetro.unityLibraries.LS.Input.GetMousePosition().y + UnityEngine.Random.Range(-20, 20), com.dornetro.unityLibraries.LS.Input.GetMousePosition().z);
            Find("TapEffect/Effect" + number).transform.localPosition = startPosition;
            Find("TapEffect/Effect" + number).transform.localScale = new Vector3(1f, 1f, 1f);
            Find("TapEffect/Effect" + number).GetComponent<UISprite>().alpha = 0f;
            // The sprite follows the tap multiplier, e.g. 2 gives "TapAttack2".
            Find("TapEffect/Effect" + number).GetComponent<UISprite>().spriteName = "TapAttack" + UserData.GetDoubleTapEffect();
            Find("TapEffect/Effect" + number).GetComponent<UISprite>().MakePixelPerfect();
            Show(new string[] { "TapEffect/Effect" + number });
            // Fades in over 0.6 s on its own task name, so several tap effects can run at once.
            AnimUtils.AddTweenTask("TapEffectAlpha" + number, Easing.QuadraticOut, Time.time, 0.6f, 0f, 1f, (r) =>
            {
                Find("TapEffect/Effect" + number).GetComponent<UISprite>().alpha = r;
            }, () =>
            {
            }, "default");
            // Rises 70 units over 0.4 s, waits 0.2 s, then fades out over 0.3 s and is hidden.
            AnimUtils.AddTweenTask("TapEffectPosition" + number, Easing.QuadraticOut, Time.time, 0.4f, 0f, 70f, (r) =>
            {
                Find("TapEffect/Effect" + number).transform.localPosition = new Vector3(startPosition.x, startPosition.y + r, 0f);
            }, () =>
            {
            });
            AnimUtils.AddTweenTask("TapEffectPosition" + number, Easing.QuadraticOut, Time.time, 0.2f, 0f, 70, (r) =>
            {
            }, () =>
            {
            }, "default");
            AnimUtils.AddTweenTask("TapEffectPosition" + number, Easing.QuadraticOut, Time.time, 0.3f, 1f, 0f, (r) =>
            {
                Find("TapEffect/Effect" + number).GetComponent<UISprite>().alpha = r;
            }, () =>
            {
                Hide(new string[] { "TapEffect/Effect" + number });
            }, "default");
        }

        /// <summary>
        /// 角酸クリア報酬
        /// </summary>
        public void KakusanTreasureBoxAnimation()
        {
            // Reset to full scale before the squash; the opening mirrors the stage-clear box.
            Find("KakusanTreasure/TreasureBox").transform.localScale = new Vector3(1f, 1f, 1f);

            Sound.OpenTreasureBox();
            Find("KakusanTreasure/TreasureBox").GetComponent<UISprite>().pivot = UIWidget.Pivot.Bottom;
            // The box's y scale goes from 1 to 0.6 over 0.3 s, then the flash and gold become
            // visible at alpha 0.
            AnimUtils.AddTweenTask("openTreasure", Easing.Linear, Time.time, 0.3f, 1f, 0.6f, (r) =>
            {
                Find("KakusanTreasure/TreasureBox").transform.localScale = new Vector3(1 + 0 * Mathf.Sin(15 * r), r, 1 - 0 * Mathf.Sin(15 * r));
            }, () =>
            {
                Find("KakusanTreasure/flash").GetComponent<UISprite>().alpha = 0f;
                Find("KakusanTreasure/flash").SetActive(true);
                Find("KakusanTreasure/Gold").GetComponent<UISprite>().alpha = 0f;
                Find("KakusanTreasure/Gold").SetActive(true);
            }, "default");
            // The flash and gold grow and fade in over 0.1 s while the box springs back, then the
            // box is hidden.
            AnimUtils.AddTweenTask("openTreasure", Easing.Linear, Time.time, 0.1f, 0.00001f, 1f, (r) =>
            {
                if (r < 0.2f)
                    Find("KakusanTreasure/TreasureBox").transform.localScale = new Vector3(1, 0.6f + r, 1);
                Find("KakusanTreasure/flash").transform.localScale = new Vector3(r, r, r);
                Find("KakusanTreasure/flash").GetComponent<UISprite>().alpha = r;
                Find("KakusanTreasure/Gold").transform.localScale = new Vector3(r, r, r);
                Find("KakusanTreasure/Gold").GetComponent<UISprite>().alpha = r;

            }, () =>
            {
                Find("KakusanTreasure/TreasureBox").SetActive(false);
            });
            AnimUtils.AddTweenTask("openTreasure", Easing.Linear, Time.time, 0.1f, 1f, 0f, (r) =>
            {
                Find("KakusanTreasure/flash").GetComponent<UISprite>().alpha = r;
            }, () =>
            {
                Find("KakusanTreasure/flash").SetActive(false);
            }, "default");
            // After 0.2 s the gold rises from 0 to 760 - 228 = 532 over 0.8 s. In the same time
            // its x goes from 0 to -100 easing out, then from -100 to 220 easing in, 0.4 s each,
            // and the gold is hidden at the end.
            AnimUtils.AddTweenTask("openTreasure", Easing.Linear, Time.time, 0.2f, 1f, 0f, (r) =>
            {
            }, () =>
            {
                AnimUtils.AddTweenTask("openTreasureY", Easing.Linear, Time.time, 0.8f, 0f, 760 - 228, (r) =>
                {
                    Find("KakusanTreasure/Gold").transform.localPosition = new Vector3(Find("KakusanTreasure/Gold").transform.localPosition.x, r, 0f);
                }, () =>
                {
                });
                AnimUtils.AddTweenTask("openTreasureX", Easing.QuadraticOut, Time.time, 0.4f, 0f, -100, (r) =>
                {
                    Find("KakusanTreasure/Gold").transform.localPosition = new Vector3(r, Find("KakusanTreasure/Gold").transform.localPosition.y, 0f);
                }, () =>
                {
                });
                AnimUtils.AddTweenTask("openTreasureX", Easing.QuadraticIn, Time.time, 0.4f, -100, 220, (r) =>
                {
                    Find("KakusanTreasure/Gold").transform.localPosition = new Vector3(r, Find("KakusanTreasure/Gold").transform.localPosition.y, 0f);
                }, () =>
                {
                    Find("KakusanTreasure/Gold").SetActive(false);
                });

            }, "default");
        }

        /// <summary>
        /// Starts the opening talk. It sets eventOpening so EventNextLine reads the opening script,
        /// hides the title and banner, and after a 0.1 s task opens the talk panel with the first
        /// line.
        /// </summary>
        public void OpeningEvent()
        {
            AdManager adManager = AdManager.GetInstance();
            adManager.HideAll();
            eventOpening = true;
            Hide(new string[] { "Event/Title/Event_Title" });
            Show(new string[] { "Event" });
            Show(new string[] { "Event/Title" });
            Hide(new string[] { "Event/BattleStart" });
            Hide(new string[] { "Event/Talk/Komado" });
            AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.1f, 0f, 1f, (r) =>
            {
            }, () =>
            {
                Hide(new string[] { "Event/Talk/CharlotteBase" });
                Hide(new string[] { "Event/Talk/enemy" });
                Hide(new string[] { "Event/Talk/textEnemy" });
                Hide(new string[] { "Event/Talk/textGirl" });
                Hide(new string[] { "Event/Talk/Komado" });
                Hide(new string[] { "Event/Talk/Komado/CharlotteBase" });
                Show(new string[] { "Event/Talk/Event_Window" });
                Show(new string[] { "Event/Talk" });
                talkMode = true;
                eventLine = 0;
                EventNextLine();
            });
        }

        /// <summary>
        /// Ends the opening, restores the music and ads and records the opening as viewed, so Loop
        /// runs the battle work from the next frame.
        /// </summary>
        public void OpeningEnd()
        {
            talkMode = false;
            eventOpening = false;
            Hide(new string[] { "Event" });
            Sound.TestBGM();
            if (!UserData.GetOffAdFlag())
            {
                AdManager adManager = AdManager.GetInstance();
                adManager.ShowSelect(new string[] { "IMobileIconAd_top" });
            }
            UserData.SetOpeningViewed();
        }

        /// <summary>
        /// Starts the first ending like OpeningEvent. It also stops and hides the clear overlay and
        /// sets the backdrop fully opaque at once.
        /// </summary>
        public void Ending1Event()
        {
            AdManager adManager = AdManager.GetInstance();
            adManager.HideAll();
            eventEnding1 = true;
            clearLightFlag = false;
            Hide(new string[] { "ClearEffect" });
            Hide(new string[] { "Event/Title/Event_Title" });
            Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha = 1;
            Show(new string[] { "Event" });
            Show(new string[] { "Event/Title" });
            Hide(new string[] { "Event/BattleStart" });
            Hide(new string[] { "Event/Talk/Komado" });
            AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.1f, 0f, 1f, (r) =>
            {
            }, () =>
            {
                Hide(new string[] { "Event/Talk/CharlotteBase" });
                Hide(new string[] { "Event/Talk/enemy" });
                Hide(new string[] { "Event/Talk/textEnemy" });
                Hide(new string[] { "Event/Talk/textGirl" });
                Hide(new string[] { "Event/Talk/Komado" });
                Hide(new string[] { "Event/Talk/Komado/CharlotteBase" });
                Show(new string[] { "Event/Talk/Event_Window" });
                Show(new string[] { "Event/Talk" });
                talkMode = true;
                eventLine = 0;
                EventNextLine();
            });
        }

        /// <summary>
        /// Ends the first ending, raises the game clear count and moves to the next enemy like a
        /// normal clear.
        /// </summary>
        public void Ending1End()
        {
            talkMode = false;
            eventEnding1 = false;
            Hide(new string[] { "Event" });
            Sound.TestBGM();
            if (!UserData.GetOffAdFlag())
            {
                AdManager adManager = AdManager.GetInstance();
                adManager.ShowSelect(new string[] { "IMobileIconAd_top" });
            }
            UserData.SetGameClearCountUp();
            StageSetting.RealStageData stageData = StageSetting.GetPlayingStageData();
            Find("BackGround").GetComponent<UITexture>().mainTexture =
                        Resources.Load("Common/Image/Background/" + stageData.background) as Texture2D;
            SetNextEnemy();
        }

        /// <summary>
        /// Starts the second ending the same way as Ending1Event, with eventEnding2 choosing the
        /// script and the fixed boss portrait.
        /// </summary>
        public void Ending2Event()
        {
            AdManager adManager = AdManager.GetInstance();
            adManager.HideAll();
            eventEnding2 = true;
            clearLightFlag = false;
            Hide(new string[] { "ClearEffect" });
            Hide(new string[] { "Event/Title/Event_Title" });
            Find("Event/Title/alpha_gray").GetComponent<UISprite>().alpha = 1;
            Show(new string[] { "Event" });
            Show(new string[] { "Event/Title" });
            Hide(new string[] { "Event/BattleStart" });
            Hide(new string[] { "Event/Talk/Komado" });
            AnimUtils.AddTweenTask("TitleAnimation", Easing.Linear, Time.time, 0.1f, 0f, 1f, (r) =>
            {
            }, () =>
            {
                Hide(new string[] { "Event/Talk/CharlotteBase" });
                Hide(new string[] { "Event/Talk/enemy" });
                Hide(new string[] { "Event/Talk/textEnemy" });
                Hide(new string[] { "Event/Talk/textGirl" });
                Hide(new string[] { "Event/Talk/Komado" });
                Hide(new string[] { "Event/Talk/Komado/CharlotteBase" });
                Show(new string[] { "Event/Talk/Event_Window" });
                Show(new string[] { "Event/Talk" });
                talkMode = true;
                eventLine = 0;
                EventNextLine();
            });
        }

        /// <summary>
        /// Ends the second ending, raises the game clear count and moves to the next enemy like a
        /// normal clear.
        /// </summary>
        public void Ending2End()
        {
            talkMode = false;
            eventEnding2 = false;
            Hide(new string[] { "Event" });
            Sound.TestBGM();
            if (!UserData.GetOffAdFlag())
            {
                AdManager adManager = AdManager.GetInstance();
                adManager.ShowSelect(new string[] { "IMobileIconAd_top" });
            }
            UserData.SetGameClearCountUp();
            StageSetting.RealStageData stageData = StageSetting.GetPlayingStageData();
            Find("BackGround").GetComponent<UITexture>().mainTexture =
                        Resources.Load("Common/Image/Background/" + stageData.background) as Texture2D;
            SetNextEnemy();
        }
    }
}
