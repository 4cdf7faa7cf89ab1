/*
 * Runs the power-up screen: a scrolling list with one row per non-Ex girl id, where the player
 * buys girls, levels them up by tapping or holding a row, and opens a limit-over popup once a girl
 * reaches her max level. Initialize clones the row template and wires the buttons, OnChangeScenery
 * redraws every row from fresh girl data into girlDataCache, and Loop runs each frame to drive the
 * hold timer, the attack-frame timers, the header counter and the affordability overlay. All state
 * is static, so it is shared by every instance of the class. Initialize must run before the other
 * two, because they index rows through girlList.
 */
using UnityEngine;
using System.Collections.Generic;
using static com.dornetro.unityLibraries.LS;
using Input = com.dornetro.unityLibraries.LS.Input;

namespace TopScene
{
	/// <summary>
	/// PowerUpScript.
	/// </summary>
	public class PowerUpScript : com.dornetro.unityLibraries.LS.SceneryBase, com.dornetro.unityLibraries.LS.ISceneryBase
	{
		/// <summary>
		/// The girl data cache.
		/// </summary>
		private static Dictionary<int, GirlSetting.RealGirlData> girlDataCache;
		/// <summary>
		/// The tap position.
		/// </summary>
		private static Vector3 tapPosition;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="TopScene.PowerUpScript"/> class.
		/// </summary>
		/// <param name="layoutName">レイアウト名.</param>
		public PowerUpScript(string layoutName) : base(layoutName)
		{

		}

		#region variable definition
		/// <summary>
		/// The girl list.
		/// </summary>
		private static Dictionary<int, GameObject> girlList = new Dictionary<int, GameObject>();
		/// <summary>
		/// The set list buyable cycle.
		/// </summary>
		private static float setListBuyableCycle = 0.15f;
		/// <summary>
		/// The set list buyable wait.
		/// </summary>
		private static float setListBuyableWait = 0;
		/// <summary>
		/// The buying girl identifier.
		/// </summary>
		private static int buyingGirlId = 0;
		/// <summary>
		/// The limit overing girl identifier.
		/// </summary>
		private static int LimitOveringGirlId = 0;
		/// <summary>
		/// The list tapping flag.
		/// </summary>
		private static bool listTappingFlag = false;
		/// <summary>
		/// The tapping list number.
		/// </summary>
		private static int tappingListNumber = 0;
		/// <summary>
		/// The tapping wait.
		/// </summary>
		private static float tappingWait = 0;
		/// <summary>
		/// The tapping first wait.
		/// </summary>
		private static float tappingFirstWait = 0.2f;
		/// <summary>
		/// The tapping second wait.
		/// </summary>
		private static float tappingSecondWait = 0.8f;
		/// <summary>
		/// The tapping third wait.
		/// </summary>
		private static float tappingThirdWait = 0.1f;
		/// <summary>
		/// The tapping step.
		/// </summary>
		private static int tappingStep = 0;
		/// <summary>
		/// The open buy windowflag.
		/// </summary>
		private static bool openBuyWindowflag = false;
		/// <summary>
		/// The open limit over windowflag.
		/// </summary>
		private static bool openLimitOverWindowflag = false;
		/// <summary>
		/// The tapping cancel flag.
		/// </summary>
		private static bool tappingCancelFlag = false;
		/// <summary>
		/// The animating.
		/// </summary>
		private static bool[] animating = new bool[100];
		/// <summary>
		/// The attack animation left time.
		/// </summary>
		private static float[] attackAnimationLeftTime = new float[20 + 1];
		/// <summary>
		/// The loop limit time cycle.
		/// </summary>
		private static float loopLimitTimeCycle = 0.05f;
		/// <summary>
		/// The loop limit time.
		/// </summary>
		private static float loopLimitTime = 0.05f;
		#endregion

		#region SceneryBase Methods
		/// <summary>
		/// Initialize this instance.
		/// </summary>
		public void Initialize()
		{
			// Runs once per instance, and every row object the other methods look up in girlList
			// is created here.
			BattleMemberController.Initialize();//戦闘開始
			BottomButtons.Initialize(Control.subLayouts["BottomButtons"].transform.Find("BottomButton").gameObject);

			// viewingPage is set before the scene change so that the library scene opens on that
			// page.
			ClickEvent.SetOnClickEvent(Find("Scroll/PowerUp_Kakunin"), () =>
			 {
				LibraryScene.LibraryScript.viewingPage = "ranking";
				SceneControl.ChangeSceneWithBlackOut("LibraryScene", "Library");
			}, UIButtonMessage.Trigger.OnClick);

			var objPosY = 0f;

			// Rows are keyed by girl id, and Ex ids are skipped, so girlList has gaps wherever an
			// Ex character sits.
			for (int i = 1; i <= GirlSetting.GirlId.maxId; i++)
			{
				//ExCharacter判定
				if (GirlSetting.IsExCharacter(i)) continue;
				girlList[i] = UnityEngine.Object.Instantiate(Find("Scroll/CharaBase")) as GameObject;
				girlList[i].transform.parent = Find("Scroll").transform;
				girlList[i].name = "girl_" + i;
				girlList[i].transform.localScale = new Vector3(1, 1, 1);

				// Rows are spaced 203 units apart going down: id 1 sits at y 70, id 2 at -133, id
				// 3 at -336.
				var posY = 70 - ((i - 1) * 203);
				objPosY = posY;
				girlList[i].transform.localPosition = new Vector3(0, posY, 0);

				//Listのdepth変更
				girlList[i].transform.Find("Attack").GetComponent<UILabel>().color = Color.white;
				girlList[i].transform.Find("Cost").GetComponent<UILabel>().color = Color.white;
				girlList[i].transform.Find("NowPPS").GetComponent<UILabel>().color = Color.white;
				// The sprite depth grows with the id, so each character image is drawn above the
				// images of rows with lower ids.
				girlList[i].transform.Find("CharacterImage").GetComponent<UISprite>().depth = 5 + i;

				// A C# for-loop variable is shared by every iteration, so the lambda would see the
				// final value of i; the copy pins this row's id.
				int i_copy = i;
				// Pressing a row clears the cancel flag and starts the tap logic. Releasing sets
				// the flag, and ListTapping reads it only after its next timed step.
				ClickEvent.SetOnPressEvent(girlList[i].transform.Find("PowerUp_ListBase"), () => 
		        {
					tappingCancelFlag = false;
		        	OnClickGirlList(i_copy);
				});
				ClickEvent.SetOnReleaseEvent(girlList[i].transform.Find("PowerUp_ListBase"), () => 
		        {
					tappingCancelFlag = true;
		        });
			}

			// The banner is placed 170 units below the last row that was built.
			Find("Scroll/Banner").transform.localPosition = new Vector3(0, objPosY - 170, 0);

			// Tapping the banner texture opens an external page in the system browser.
			ClickEvent.SetOnClickEvent(Find("Scroll/Banner/Texture"), () => 
			{
				Application.OpenURL("http://moe.dornetro.com/");
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("PopUp_Buy/PopUp_Peke"), () => 
			{
				Hide("PopUp_Buy");
			}, UIButtonMessage.Trigger.OnClick);
			// Confirms the purchase shown in the buy popup. Affordability is checked in
			// OnClickListBuyButton before the popup opens, not again here.
			ClickEvent.SetOnClickEvent(Find("PopUp_Buy/PopUp_Buy"), () => 
			{
				var data = GirlSetting.GetRealGirlData(buyingGirlId);
				Counter.UseTotalPoint(data.firstCost);
				UserData.BuyNewGirl(data.id);
				// All battle data is reloaded, not one girl's, because a new girl joins the team.
				BattleMemberController.ReloadAllGirlData();
				Counter.SetPPSImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);
				Hide("PopUp_Buy");
				// Maps each purchasable girl id to an analytics label. The indexer below throws if
				// buyingGirlId has no entry, so every id that can be bought needs one.
				var googleAnalyticsLabel = new Dictionary<int, string>();
				googleAnalyticsLabel[GirlSetting.GirlId.Hat01] = "boushi";
				googleAnalyticsLabel[GirlSetting.GirlId.Grape] = "gurepu";
				googleAnalyticsLabel[GirlSetting.GirlId.KnightHeart01] = "heart";
				googleAnalyticsLabel[GirlSetting.GirlId.Hammer01] = "hinano";
				googleAnalyticsLabel[GirlSetting.GirlId.Gunner01] = "ayaka";
				googleAnalyticsLabel[GirlSetting.GirlId.Shizuku01] = "shizuku";
				googleAnalyticsLabel[GirlSetting.GirlId.Magician01] = "cocoa";
				googleAnalyticsLabel[GirlSetting.GirlId.Rabbit] = "usagi";
				googleAnalyticsLabel[GirlSetting.GirlId.Cat01] = "cheshaneko";
				googleAnalyticsLabel[GirlSetting.GirlId.Melon] = "meron";
				googleAnalyticsLabel[GirlSetting.GirlId.KnightDia01] = "daiya";
				googleAnalyticsLabel[GirlSetting.GirlId.KnightSpade01] = "clover";
				googleAnalyticsLabel[GirlSetting.GirlId.Fork01] = "eris";
				googleAnalyticsLabel[GirlSetting.GirlId.Lightsaber01] = "kaori";
				googleAnalyticsLabel[GirlSetting.GirlId.Manami01] = "manami";
				googleAnalyticsLabel[GirlSetting.GirlId.Egg01] = "humptydumpty";
				googleAnalyticsLabel[GirlSetting.GirlId.KnightWhite01] = "shirokishi";
				googleAnalyticsLabel[GirlSetting.GirlId.Yuzuki01] = "yuzuki";
				googleAnalyticsLabel[GirlSetting.GirlId.QueenRed01] = "akajoou";
				googleAnalyticsLabel[GirlSetting.GirlId.QueenWhite01] = "shirojoou";
				dornetroUnityPlugin2.sendGoogleAnalyticsEvent("director", "girl", googleAnalyticsLabel[buyingGirlId]);
				Sound.BuyCharacter();
				// A full redraw is needed, because the bought girl's level changes from 0 and that
				// changes her name, sprite, cost layout and buttons.
				SetListImage();
			}, UIButtonMessage.Trigger.OnClick);

			ClickEvent.SetOnClickEvent(Find("PopUp_LimitOver/PopUp_Peke"), () => 
			{
				Hide("PopUp_LimitOver");
			}, UIButtonMessage.Trigger.OnClick);
			// Limit-over is checked again here, together with affordability, so an enabled button
			// cannot spend points the player no longer has.
			ClickEvent.SetOnClickEvent(Find("PopUp_LimitOver/PopUp_LimitOver"), () => 
			{
				var data = GirlSetting.GetRealGirlData(LimitOveringGirlId);
				if (!data.enableLimitOver) return;
				if (!Counter.IsBuyable(data.limitOverCost)) return;
				Counter.UseTotalPoint(data.limitOverCost);
				UserData.SetGirlLimitOver(data.id);
				BattleMemberController.ReloadGirlData(data.id);
				Counter.SetPPSImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);
				Hide("PopUp_LimitOver");
				Sound.LimitOver();
				SetListImage();
			}, UIButtonMessage.Trigger.OnClick);

			// Instantiate copies the active state of the template, so the template is hidden only
			// after all clones exist, which keeps the clones visible.
			Hide("Scroll/CharaBase");

			// These two buttons swap with each other, and each stores the effect setting in
			// UserData, which Loop and the level-up animation read.
			ClickEvent.SetOnClickEvent(Find("Scroll/PowerUp_Effect"), () => 
			{
				UserData.SetPowerUpEffectEnable(false);
				Hide("Scroll/PowerUp_Effect");
				Show("Scroll/PowerUp_Effect_off");
			}, UIButtonMessage.Trigger.OnClick);
			ClickEvent.SetOnClickEvent(Find("Scroll/PowerUp_Effect_off"), () => 
			{
				UserData.SetPowerUpEffectEnable(true);
				Show("Scroll/PowerUp_Effect");
				Hide("Scroll/PowerUp_Effect_off");
			}, UIButtonMessage.Trigger.OnClick);
		}
		
		/// <summary>
		/// Raises the change scenery event.
		/// </summary>
		public void OnChangeScenery()
		{
			// The icon ad is shown unless the user data says ads are turned off.
			if (!UserData.GetOffAdFlag())
			{
				AdManager ad = AdManager.GetInstance();
				ad.ShowSelect(new string[] {"IMobileIconAd_top"});
			}
			UserData.SetLookedTutorial(0);
			Sound.attackSeEnable = false;

			// Stops any hold or tap left running from an earlier visit to this scene.
			listTappingFlag = false;

			// Clears every attack-frame timer. SetListImage below puts every row back on its "_a"
			// sprite, so no row stays on the "_b" frame.
			attackAnimationLeftTime = new float[20 + 1];

			Control.subLayouts["BottomButtons"].SetActive(true);
			Control.subLayouts["HeaderCounter"].SetActive(true);

			Hide("PopUp_Buy");
			Hide("PopUp_LimitOver");
			Control.subLayouts["HeaderCounter"].transform.Find("kakusan_boost").gameObject.SetActive(false);

			EnemyController.enemyDeathEnable = false;

			// SetListImage must come first, because it rebuilds girlDataCache, which
			// SetListBuyable reads.
			SetListImage();
			SetListBuyable();

			if (EnemyController.IsBoss)
			{
				Sound.BossBGM();
			}
			else
			{
				Sound.TestBGM();
			}

			if (UserData.IsPowerUpEffectEnable())
			{
				Show("Scroll/PowerUp_Effect");
				Hide("Scroll/PowerUp_Effect_off");
			}
			else
			{
				Hide("Scroll/PowerUp_Effect");
				Show("Scroll/PowerUp_Effect_off");
			}

			//BackGround
			var stageData = StageSetting.GetPlayingStageData();
			// The background texture is loaded by path from the playing stage's background name.
			Find("BackGround").GetComponent<UITexture>().mainTexture = Resources.Load("Common/Image/Background/" + stageData.background) as Texture2D;

			// The auto-attack time is divided by 3600 to give hours, so 10800 shows as 3 and 5400
			// shows as 1.5.
			Find("Scroll/AutoText").GetComponent<UILabel>().text = "私たち、アプリ終了後も" + (UserData.GetAutoAttackTime() / 3600f) + "時間戦い続けます！";

			Counter.SetTotalPointImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject, true);
			Counter.SetPPSImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);

			// A raid-boss server error is only logged on this screen.
			RaidBossSetting.ServerErrorAction = () => 
			{
				Debug.Log("server error");
			};

			// Logs in first, then checks the boss data, and only then shows or hides the two
			// bottom notice badges from the flags that check sets.
			RaidBoss.ServerLogin(() => 
	 		{
				RaidBoss.CheckBossData(() =>
		        {
					Control.subLayouts["BottomButtons"].transform.Find("BottomButton/Bottom_RaidBossIs").gameObject.SetActive(RaidBossSetting.noCheckNoticeSelfBoss);
					Control.subLayouts["BottomButtons"].transform.Find("BottomButton/Bottom_RaidBossRequest").gameObject.SetActive(RaidBossSetting.noCheckNoticeRequest);
				});
			}, false);
		}

		/// <summary>
		/// Loop this instance.
		/// </summary>
		public void Loop()
		{
			// Cleared at the start of every frame. A level-up during ListTapping this frame sets
			// it again through SetSingleListImage.
			BattleMemberController.antiGirlActionFlagByPowerUp = false;

			// Tap handling runs before the timers, so a level-up this frame is seen by the header
			// refresh and by BattleMemberController.Loop below.
			if (listTappingFlag) ListTapping();

			// Covers rows 1 to 20, which matches the 21-slot array where index 0 is unused.
			for (int i = 1; i <= 20; i++)
			{
				if (attackAnimationLeftTime[i] > 0)
				{
					attackAnimationLeftTime[i] -= Time.deltaTime;
					// Once a timer drops below zero, the row goes back to its normal "_a" frame,
					// using the girl shown in that row's cache entry.
					if (attackAnimationLeftTime[i] < 0)
					{
						girlList[i].transform.Find("CharacterImage").GetComponent<UISprite>().spriteName = girlDataCache[i].fileName + "_a";
					}
				}
			}
				
			// With the effect off, the total points are redrawn at most every 0.05 s, and not on a
			// frame where a level-up just happened. With the effect on, they are redrawn every
			// frame.
			if (!UserData.IsPowerUpEffectEnable())
			{
				loopLimitTime -= Time.deltaTime;
				if (loopLimitTime < 0 && !BattleMemberController.antiGirlActionFlagByPowerUp)
				{
					Counter.SetTotalPointImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject, true);
					loopLimitTime = loopLimitTimeCycle;
				}
			}
			else
			{
				Counter.SetTotalPointImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject, false);
			}

			BattleMemberController.Loop();

			// Rechecks which rows the player can afford. The method limits itself to one pass
			// every 0.15 s.
			SetListBuyable();
		}
		#endregion

		#region other methods
		/// <summary>
		/// Lists the tapping.
		/// </summary>
		private void ListTapping()
		{
			// Only before the first timed step, a vertical drag of more than 10 units from the
			// press point is treated as a scroll and cancels the tap. A press at y 300 survives
			// anywhere from 290 to 310.
			if (tappingStep == 0)
			{
				var mousePosition = Input.GetMousePosition();
				if (mousePosition.y + 10 < tapPosition.y || mousePosition.y - 10 > tapPosition.y)
				{
					listTappingFlag = false;
					openBuyWindowflag = false;
					openLimitOverWindowflag = false;
					return;
				}
			}

			// The first step fires tappingFirstWait (0.2 s) after the press.
			tappingWait -= Time.deltaTime;
			if (tappingWait < 0)
			{
				// For an unowned girl, the step opens the buy popup instead of levelling up.
				if (openBuyWindowflag)
				{
					OnClickListBuyButton(tappingListNumber);
					listTappingFlag = false;
					return;
				}
				// For a max-level girl with limit-over, the step opens the popup that
				// OnClickGirlList already filled in.
				if (openLimitOverWindowflag)
				{
					Show("PopUp_LimitOver");
					listTappingFlag = false;
					openLimitOverWindowflag = false;
					return;
				}
				// Level-up timing while held: the first one comes at 0.2 s, the second 0.8 s later
				// at 1.0 s, and then one every 0.1 s (1.1, 1.2 and so on).
				tappingStep++;
				if (tappingStep == 1)
				{
					tappingWait = tappingSecondWait;
				}
				else
				{
					tappingWait = tappingThirdWait;
				}
				// listTappingFlag is still true here, so OnClickGirlList takes its purchase branch
				// and levels the girl up.
				OnClickGirlList(tappingListNumber);
				// Cancel is checked only after the action, so a quick tap released before 0.2 s
				// still gives exactly one level-up.
				if (tappingCancelFlag)
				{
					listTappingFlag = false;
					return;
				}
			}
		}

		/// <summary>
		/// Sets the list image.
		/// </summary>
		private void SetListImage()
		{
			// Rebuilds the cache from fresh girl data, keyed by display position from 1 up to the
			// number of non-Ex girls.
			girlDataCache = new Dictionary<int, GirlSetting.RealGirlData>();
			List<GirlSetting.RealGirlData> beforeListOrderData = new List<GirlSetting.RealGirlData>();
			for (int i = 1; i <= GirlSetting.GirlId.maxId; i++)
			{
				if (GirlSetting.IsExCharacter(i)) continue;
				beforeListOrderData.Add(GirlSetting.GetRealGirlData(i));
			}
			Dictionary<int, GirlSetting.RealGirlData> afterListOrderData = new Dictionary<int, GirlSetting.RealGirlData>();
			int maxCount = beforeListOrderData.Count;

			// Selection sort: each pass takes the entry with the smallest sort value that is left
			// and puts it in the next position.
			for (int i = 1; i <= maxCount; i++)
			{
				//リストの推奨順ソート
				//sort値の小さい方を優先表示
				GirlSetting.RealGirlData minData = new GirlSetting.RealGirlData();
				// Starts above any real value, so any sort below 100000000 replaces it on the
				// first comparison.
				minData.sort = 100000000;
				foreach (var beforeData in beforeListOrderData)
				{
					// The comparison is strict, so when sort values tie, the entry added earlier,
					// with the lower id, wins.
					if (minData.sort > beforeData.sort) minData = beforeData;
				}
				beforeListOrderData.Remove(minData);
				afterListOrderData[i] = minData;
			}

			girlDataCache = afterListOrderData;
			
			// The row object for id i is filled with the entry at sorted position i, so row order
			// on screen follows sort order, not id order.
			for (int i = 1; i <= GirlSetting.GirlId.maxId; i++)
			{
				//ExCharacter判定
				if (GirlSetting.IsExCharacter(i)) continue;
				var data = girlDataCache[i];
				if (data.level != 0)
				{
					if (data.enableLimitOver)
					{
						// Owned girls with limit-over enabled show their name, followed by
						// limitOverLevel + 1 once that level is at least 1: level 2 shows 3, level
						// 0 shows nothing. Girls without it show MAX.
						girlList[i].transform.Find("Name").GetComponent<UILabel>().text = "[000000]" + data.name + " [f33c81]" + (data.limitOverLevel >= 1 ? "" + (data.limitOverLevel + 1): "");
					}
					else
					{
						girlList[i].transform.Find("Name").GetComponent<UILabel>().text = "[000000]" + data.name + " [f33c81]MAX";
					}
				}
				else
				{
					girlList[i].transform.Find("Name").GetComponent<UILabel>().text = "[000000]" + "？？？？";
				}

				if (data.level != 0)
				{
					girlList[i].transform.Find("CharacterImage").GetComponent<UISprite>().spriteName = data.fileName + "_a";
				}
				else
				{
					girlList[i].transform.Find("CharacterImage").GetComponent<UISprite>().spriteName = data.fileName + "_silhouette";
				}
				girlList[i].transform.Find("CharacterImage").transform.localPosition = new Vector3(-445, 0, 0);

				if (data.level == 0)
				{
					girlList[i].transform.Find("MaxLevel").GetComponent<UILabel>().text = string.Empty;
					girlList[i].transform.Find("NowLevel").GetComponent<UILabel>().text = string.Empty;
				}
				else if (data.level < data.maxLevel)
				{
					girlList[i].transform.Find("MaxLevel").GetComponent<UILabel>().text = "/" + data.maxLevel;
					girlList[i].transform.Find("NowLevel").GetComponent<UILabel>().text = "" + data.level;
					// The current level is placed just left of the "/max" text. A printed width of
					// 60 puts it at x 430.
					float MaxLevelPosX = 490 - girlList[i].transform.Find("MaxLevel").GetComponent<UILabel>().printedSize.x;
					girlList[i].transform.Find("NowLevel").localPosition = new Vector3(MaxLevelPosX, 22, 0);
				}
				else
				{
					girlList[i].transform.Find("MaxLevel").GetComponent<UILabel>().text = string.Empty;
					girlList[i].transform.Find("NowLevel").GetComponent<UILabel>().text = "MAX";
					girlList[i].transform.Find("NowLevel").localPosition = new Vector3(490, 22, 0);
				}

				if (data.level != 0)
				{
					girlList[i].transform.Find("NowPPS").GetComponent<UILabel>().text = "[000000]" + Counter.BigIntNumberFormat(data.attackPerSecond) + "[000000]/秒";
				}
				else
				{
					girlList[i].transform.Find("NowPPS").GetComponent<UILabel>().text = string.Empty;
				}
				if (data.level != 0)
				{
					// Shows the next level's gain scaled by the item effect percentage: upAttack
					// 200 with itemAttackEffective 50 gives 200 + 200*100*50/10000 = 300.
					girlList[i].transform.Find("Attack").GetComponent<UILabel>().text = "[000000]+" + Counter.BigIntNumberFormat((data.upAttack + (data.upAttack * 100 * data.itemAttackEffective) / 10000)) + "[000000]/秒";
				}
				else
				{
					girlList[i].transform.Find("Attack").GetComponent<UILabel>().text = string.Empty;
				}

				// Three cost layouts: a dash at max level, the next level's cost for owned girls,
				// and the first cost, in a narrower label placed elsewhere, for unowned girls.
				if (data.level >= data.maxLevel)
				{
					girlList[i].transform.Find("Cost").GetComponent<UILabel>().text = "[000000]-";
					girlList[i].transform.Find("Cost").localPosition = new Vector3(449, -58, 0);
					girlList[i].transform.Find("Cost").GetComponent<UILabel>().width = 810;
				}
				else if (data.level != 0)
				{
					girlList[i].transform.Find("Cost").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(data.nextLevelCost);
					girlList[i].transform.Find("Cost").localPosition = new Vector3(449, -58, 0);
					girlList[i].transform.Find("Cost").GetComponent<UILabel>().width = 810;
				}
				else
				{
					girlList[i].transform.Find("Cost").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(data.firstCost);
					girlList[i].transform.Find("Cost").localPosition = new Vector3(262, -42, 0);
					girlList[i].transform.Find("Cost").GetComponent<UILabel>().width = 635;
				}

				// The limit-over button shows only at max level when limit-over is enabled.
				if (data.level >= data.maxLevel && data.enableLimitOver)
				{
					girlList[i].transform.Find("PowerUp_LimitOver").gameObject.SetActive(true);
				}
				else
				{
					girlList[i].transform.Find("PowerUp_LimitOver").gameObject.SetActive(false);
				}
				
				// Unowned rows show the buy marker and a base sprite that depends on whether the
				// first cost is affordable. Owned rows always use base sprite 1.
				if (data.level == 0)
				{
					girlList[i].transform.Find("PowerUp_Buy").gameObject.SetActive(true);
					if (Counter.IsBuyable(data.firstCost))
					{
						girlList[i].transform.Find("PowerUp_ListBase").GetComponent<UISprite>().spriteName = "PowerUp_ListBase3";
					}
					else
					{
						girlList[i].transform.Find("PowerUp_ListBase").GetComponent<UISprite>().spriteName = "PowerUp_ListBase2";
					}
				}
				else
				{
					girlList[i].transform.Find("PowerUp_Buy").gameObject.SetActive(false);
					girlList[i].transform.Find("PowerUp_ListBase").GetComponent<UISprite>().spriteName = "PowerUp_ListBase1";
				}
			}
		}

		/// <summary>
		/// Sets the single image of the list.
		/// </summary>
		/// <param name="listNumber">List number.</param>
		private void SetSingleListImage(int listNumber)
		{
			// Refreshes one row after a level-up without re-sorting. The cache entry is replaced
			// with fresh data for the girl this row shows.
			var i = listNumber;
			var data = GirlSetting.GetRealGirlData(girlDataCache[i].id);
			girlDataCache[i] = data;

			// Setting this flag makes Loop skip this frame's throttled total-point redraw, because
			// a level-up has just happened.
			BattleMemberController.antiGirlActionFlagByPowerUp = true;

			// The name, sprite and attack labels are left as they are. Only the level, PPS, cost
			// and limit-over parts change when a girl levels up.
			if (data.level == 0)
			{
				girlList[i].transform.Find("MaxLevel").GetComponent<UILabel>().text = string.Empty;
				girlList[i].transform.Find("NowLevel").GetComponent<UILabel>().text = string.Empty;
			}
			else if (data.level < data.maxLevel)
			{
				girlList[i].transform.Find("MaxLevel").GetComponent<UILabel>().text = "/" + data.maxLevel;
				girlList[i].transform.Find("NowLevel").GetComponent<UILabel>().text = "" + data.level;
				float MaxLevelPosX = 490 - girlList[i].transform.Find("MaxLevel").GetComponent<UILabel>().printedSize.x;
				girlList[i].transform.Find("NowLevel").localPosition = new Vector3(MaxLevelPosX, 22, 0);
			}
			else
			{
				girlList[i].transform.Find("MaxLevel").GetComponent<UILabel>().text = string.Empty;
				girlList[i].transform.Find("NowLevel").GetComponent<UILabel>().text = "MAX";
				girlList[i].transform.Find("NowLevel").localPosition = new Vector3(490, 22, 0);
			}

			if (data.level != 0)
			{
				girlList[i].transform.Find("NowPPS").GetComponent<UILabel>().text = "[000000]" + Counter.BigIntNumberFormat(data.attackPerSecond) + "[000000]/秒";
			}
			else
			{
				girlList[i].transform.Find("NowPPS").GetComponent<UILabel>().text = string.Empty;
			}

			if (data.level >= data.maxLevel)
			{
				girlList[i].transform.Find("Cost").GetComponent<UILabel>().text = "[000000]-";
				girlList[i].transform.Find("Cost").localPosition = new Vector3(449, -58, 0);
				girlList[i].transform.Find("Cost").GetComponent<UILabel>().width = 810;
			}
			else if (data.level != 0)
			{
				girlList[i].transform.Find("Cost").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(data.nextLevelCost);
				girlList[i].transform.Find("Cost").localPosition = new Vector3(449, -58, 0);
				girlList[i].transform.Find("Cost").GetComponent<UILabel>().width = 810;
			}
			else
			{
				girlList[i].transform.Find("Cost").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(data.firstCost);
				girlList[i].transform.Find("Cost").localPosition = new Vector3(262, -42, 0);
				girlList[i].transform.Find("Cost").GetComponent<UILabel>().width = 635;
			}
			
			if (data.level >= data.maxLevel && data.enableLimitOver)
			{
				girlList[i].transform.Find("PowerUp_LimitOver").gameObject.SetActive(true);
			}
			else
			{
				girlList[i].transform.Find("PowerUp_LimitOver").gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Sets the list buyable.
		/// </summary>
		private void SetListBuyable()
		{
			// Counts down the frame time and runs the pass once the wait reaches zero. At 60 fps
			// it runs about every ninth frame.
			setListBuyableWait -= Time.deltaTime;
			if (setListBuyableWait > 0)
			{
				return;
			}
			setListBuyableWait = setListBuyableCycle;
			for (int i = 1; i <= GirlSetting.GirlId.maxId; i++)
			{
				//ExCharacter判定
				if (GirlSetting.IsExCharacter(i)) continue;
				var data = girlDataCache[i];
				// The dark overlay shows when the next purchase cannot be afforded: the next
				// level's cost for owned girls, the first cost for unowned ones.
				if (data.level != 0)
				{
					if (Counter.IsBuyable(data.nextLevelCost))
					{
						girlList[i].transform.Find("PowerUp_AlphaBlack").gameObject.SetActive(false);
					}
					else
					{
						girlList[i].transform.Find("PowerUp_AlphaBlack").gameObject.SetActive(true);
					}
				}
				else
				{
					if (Counter.IsBuyable(data.firstCost))
					{
						girlList[i].transform.Find("PowerUp_AlphaBlack").gameObject.SetActive(false);
						girlList[i].transform.Find("PowerUp_ListBase").GetComponent<UISprite>().spriteName = "PowerUp_ListBase3";
					}
					else
					{
						girlList[i].transform.Find("PowerUp_AlphaBlack").gameObject.SetActive(true);
						girlList[i].transform.Find("PowerUp_ListBase").GetComponent<UISprite>().spriteName = "PowerUp_ListBase2";
					}
				}
			}
		}

		/// <summary>
		/// Raises the girl list event.
		/// </summary>
		/// <param name="listNumber">List number.</param>
		private void OnClickGirlList(int listNumber)
		{
			// Called both on press and by ListTapping's timed steps. Which branch runs depends on
			// the girl's level and on whether a hold is already active.
			var data = girlDataCache[listNumber];
			// Unowned girl: arm the tap timer, and the buy popup opens after the first wait.
			if (data.level == 0)
			{
				openBuyWindowflag = true;
				openLimitOverWindowflag = false;
				listTappingFlag = true;
				tappingListNumber = listNumber;
				tappingWait = tappingFirstWait;
				tappingStep = 0;
				tapPosition = Input.GetMousePosition();
				return;
			}

			// At max level nothing is bought here. With limit-over, the popup is filled in now and
			// shown by ListTapping after the first wait.
			if (data.level >= data.maxLevel)
			{
				if (data.enableLimitOver)
				{
					LimitOveringGirlId = data.id;
					Find("PopUp_LimitOver/CharacterImage").GetComponent<UISprite>().spriteName = data.fileName + "_a";
					Find("PopUp_LimitOver/Cost").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(data.limitOverCost);

					// Shows either the active limit-over button or its greyed version, depending
					// on affordability.
					if (Counter.IsBuyable(data.limitOverCost))
					{
						Show("PopUp_LimitOver/PopUp_LimitOver");
						Hide("PopUp_LimitOver/PopUp_LimitOver_g");
					}
					else
					{
						Hide("PopUp_LimitOver/PopUp_LimitOver");
						Show("PopUp_LimitOver/PopUp_LimitOver_g");
					}
					listTappingFlag = true;
					tappingWait = tappingFirstWait;
					openLimitOverWindowflag = true;
					openBuyWindowflag = false;
					tappingStep = 0;
					tapPosition = Input.GetMousePosition();
				}
				return;
			}
			else
			{
				// An unaffordable level-up ends any running hold.
				if (!Counter.IsBuyable(data.nextLevelCost))
				{
					listTappingFlag = false;
					return;
				}
			}

			// The first press only arms the timer. The purchase happens when ListTapping calls
			// back in with the flag already set.
			if (!listTappingFlag)
			{
				openBuyWindowflag = false;
				listTappingFlag = true;
				tappingListNumber = listNumber;
				tappingWait = tappingFirstWait;
				tappingStep = 0;
				tapPosition = Input.GetMousePosition();
			}
			else
			{
				// Spends the points, raises the level, reloads that girl's battle data, and then
				// redraws the PPS header and this single row.
				Counter.UseTotalPoint(data.nextLevelCost);
				UserData.SetGirlLevelUp(data.id);
				BattleMemberController.ReloadGirlData(data.id);
				Counter.SetPPSImage(Control.subLayouts["HeaderCounter"].transform.Find("HeaderCounter").gameObject);
				SetSingleListImage(listNumber);
				// Shows the "_b" frame for 0.5 s, and Loop's timer puts "_a" back afterwards.
				if (!animating[listNumber] && UserData.IsPowerUpEffectEnable())
				{
					attackAnimationLeftTime[listNumber] = 0.5f;
					girlList[listNumber].transform.Find("CharacterImage").GetComponent<UISprite>().spriteName = data.fileName + "_b";
				}
				Sound.LevelUp(listNumber);

				// data holds the level from before this level-up. At level 9 of 10, 9 + 1 >= 10,
				// so the hold stops on reaching the max.
				if (data.level + 1 >= data.maxLevel)
				{
					listTappingFlag = false;
				}
			}
		}

		/// <summary>
		/// Raises the list buy button event.
		/// </summary>
		/// <param name="listNumber">List number.</param>
		void OnClickListBuyButton(int listNumber) 
		{
			var data = girlDataCache[listNumber];
			// Returns without a popup if the first cost cannot be afforded. buyingGirlId is set
			// only after that check passes.
			if (!Counter.IsBuyable(data.firstCost)) return;
			buyingGirlId = data.id;
			Find("PopUp_Buy/CharacterImage").GetComponent<UISprite>().spriteName = data.fileName + "_silhouette";
			Find("PopUp_Buy/Cost").GetComponent<UILabel>().text = Counter.BigIntNumberFormat(data.firstCost);
			Find("PopUp_Buy/Attack").GetComponent<UILabel>().text = "[000000]+" + Counter.BigIntNumberFormat(data.firstAttack) + "[000000]/秒";
			Show("PopUp_Buy");
		}
		#endregion
	}
}
