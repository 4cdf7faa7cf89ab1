/*
 * Plays a timed treasure-box reveal for a list of raid boss prizes, then moves to the results
 * screen on a tap. OnChangeScenery resets per-run state, turns some booster prizes into gold and
 * lays out up to ten treasure slots. Step1 through Step99 then run as a chain: each step queues
 * tweens on the shared Sequencer, and their end callbacks start the next step. effectStep records
 * the current step so OnClick can skip ahead. Loop must keep advancing the Sequencer, or the chain
 * stalls until a tap. Slot i always uses prize i-1 and entry i-1 of each ten-entry position table.
 */
using UnityEngine;
using System.Collections.Generic;
using static com.dornetro.unityLibraries.LS;
using static RaidBoss;
using LS = com.dornetro.unityLibraries.LS;

namespace RaidBossScene
{
	public class RaidBossGachaEffectScript : SceneryBase , ISceneryBase{
		/// <summary>
		/// Prize list for the run, read on every scene change; when it is still null, the built-in
		/// list from GetTestEffectData is used. OnChangeScenery edits its entries in place.
		/// </summary>
		public static EffectSetting effectSetting = null;
		/// <summary>
		/// Current step number, which OnClick switches on. It is 0 before Step1, 8 during the
		/// closing fade, where taps do nothing, and 99 once the effect is done.
		/// </summary>
		static int effectStep = 0;
		/// <summary>
		/// Counts how many boxes Step7 has started opening; it climbs past the prize count to
		/// signal the end.
		/// </summary>
		int openCandyCount = 0;
		/// <summary>
		/// Set by a tap during step 7, so the next Step7 call opens every remaining box at once.
		/// </summary>
		bool openAllTreasure = false;
		/// <summary>
		/// Needed because opening all remaining boxes together makes Step7 overshoot the count
		/// several times, and each overshoot calls Step8.
		/// </summary>
		bool Step8ran = false;

		/// <summary>
		/// Landing spot of each of the ten slots; the crater, box, dirt, smoke and falling sprite
		/// are all placed relative to it.
		/// </summary>
		static Vector3[] fallPoint = new Vector3[]{new Vector3(-145, -243, 0), new Vector3(197, -83, 0), new Vector3(88, -285, 0), new Vector3(429, -215, 0), new Vector3(-47, -41, 0), new Vector3(-445, -272, 0), new Vector3(218, -195, 0), new Vector3(-212, -103, 0), new Vector3(472, -100, 0), new Vector3(-462, -144, 0)};
		/// <summary>
		/// Two rows of five where the boxes line up in Step5 and where the prize icons and flashes
		/// sit.
		/// </summary>
		static Vector3[] sortPoint = new Vector3[]{new Vector3(-360, 135, 0), new Vector3(-180, 135, 0), new Vector3(0, 135, 0), new Vector3(180, 135, 0), new Vector3(360, 135, 0),
			new Vector3(-360, -74, 0), new Vector3(-180, -74, 0), new Vector3(0, -74, 0), new Vector3(180, -74, 0), new Vector3(360, -74, 0)};
		/// <summary>
		/// Random tilt given to each landed box, kept so Step5 can rotate it back to upright.
		/// </summary>
		static float[] fallingTreasureRotate = new float[10];

		public RaidBossGachaEffectScript(string layoutName) : base(layoutName){
		}

		public void Initialize(){
			// A tap anywhere on the field object goes through OnClick, so what a tap does depends
			// on effectStep.
			ClickEvent.SetOnClickEvent(Find("field"), () => OnClick(), UIButtonMessage.Trigger.OnClick);
		}

		public void OnChangeScenery(){
			if (effectSetting == null) {
				effectSetting = GetTestEffectData ();
			}
			// Per-run fields are cleared so a rerun starts again at box one; the Sequencer reset
			// drops any tweens still queued.
			effectStep = 0;
			openCandyCount = 0;
			openAllTreasure = false;
			Step8ran = false;
			net.talvira.cs.game.IndependentModules.Sequencer.ResetAll ();

			//ロイヤル図鑑ブースターコンプ報酬
			for (int i = 0; i < effectSetting.prizeList.Count; ++i) {
				// A booster prize whose target's effective value has reached 1000000000 is
				// replaced by a gold prize of 1093, which the icon code below shows as Icon_Gold3.
				// The change is written into the shared effectSetting, so it stays there after
				// this run.
				if (effectSetting.prizeList [i].type == RaidBossPrizeType.Booster && UserData.GetBoosterEffective (effectSetting.prizeList [i].boosterTarget) >= 1000000000) {
					effectSetting.prizeList [i].type = RaidBossPrizeType.Gold;
					effectSetting.prizeList [i].goldSecond = 1093;
				}
			}
		
			Sound.GachaBGM();
			SetImageInitialize();
			Step1();
		}
	
		void SetImageInitialize(){
			// Undoes leftover state: fuji returns to normal scale at its rest position (0,70), the
			// launch row and overlay are hidden, and the tap text is shown but transparent until
			// Step1 fades it in.
			Find("fuji").transform.localScale = new Vector3(1,1,1);
			Find("fuji").transform.localPosition = new Vector3(0,70,0);
			Hide(new string[]{"UpTreasure"});
			Hide(new string[]{"alpha_gray"});
			Find("tapText").GetComponent<UISprite>().alpha = 0;
			Show(new string[]{"tapText"});

			// All ten slots are reset even when there are fewer prizes; each slot object stays
			// hidden until a box falls into it.
			for(int i = 1 ; i <= 10 ; i++){
				Hide(new string[]{"Treasure" + i});
				Hide(new string[]{"Treasure" + i + "/flash_mini"});
				Find("UpTreasure/treasure"+ i).transform.localPosition = new Vector3(-3, 250, 0);
				Show(new string[]{"Treasure" + i + "/flying"});
				Find("Treasure" + i + "/Treasure").transform.localScale = new Vector3(1, 1, 1);
				Find("Treasure" + i + "/Treasure").transform.eulerAngles = new Vector3(0,0,0);

				// Unity's int Random.Range excludes the upper bound, so the tilt is a whole number
				// from -40 to 39 degrees.
				fallingTreasureRotate[i - 1] = Random.Range(-40, 40);
				Find("Treasure" + i + "/Treasure").transform.Rotate(0, 0, fallingTreasureRotate[i - 1]);

				Find("Treasure" + i + "/umari").GetComponent<UISprite>().alpha = 1;
				// Offsets from the landing point are: crater and dirt 20 below, box 5 above, smoke
				// 42 below and falling sprite 34 above. For slot 1 at (-145,-243), the box sits at
				// (-145,-238).
				Find("Treasure" + i + "/crater").transform.localPosition=new Vector3(fallPoint[i - 1].x, fallPoint[i - 1].y - 20, 0);
				Find("Treasure" + i + "/Treasure").transform.localPosition=new Vector3(fallPoint[i - 1].x, fallPoint[i - 1].y + 5, 0);
				Find("Treasure" + i + "/umari").transform.localPosition=new Vector3(fallPoint[i - 1].x, fallPoint[i - 1].y - 20, 0);
				Find("Treasure" + i + "/smoke").transform.localPosition=new Vector3(fallPoint[i - 1].x, fallPoint[i - 1].y-42, 0);
				Find("Treasure" + i + "/flying").transform.localPosition=new Vector3(fallPoint[i - 1].x, fallPoint[i - 1].y+34, 0);
				Hide(new string[]{"Treasure" + i + "/prizeIcon"});
				// Icons sit on the lineup grid, which matches where each box ends up after Step5.
				Find("Treasure" + i + "/prizeIcon").transform.localPosition=sortPoint[i - 1];
			}

			// Only slots that have a prize get an icon.
			for (int i = 1; i <= effectSetting.prizeList.Count; ++i) {
				if(effectSetting.prizeList[i - 1].type == RaidBossPrizeType.Booster){
					// Target 0 picks the all-member icon; any other target picks a numbered
					// sprite, so target 2 gives Icon_girl2.
					if (effectSetting.prizeList [i - 1].boosterTarget == 0)
					{
						Find("Treasure" + i + "/prizeIcon").GetComponent<UISprite>().spriteName = "Icon_allMember";
					}
					else
					{
						Find("Treasure" + i + "/prizeIcon").GetComponent<UISprite>().spriteName = "Icon_girl" + effectSetting.prizeList[i - 1].boosterTarget;
					}
				}
				else {
					// A value of 300 or more gives Icon_Gold3, 180 to 299 gives Icon_Gold2, and
					// anything lower gives Icon_Gold1. The built-in list's 120 shows Icon_Gold1.
					if(effectSetting.prizeList[i - 1].goldSecond >= 300){
						Find("Treasure" + i + "/prizeIcon").GetComponent<UISprite>().spriteName = "Icon_Gold3";
					}
					else if(effectSetting.prizeList[i - 1].goldSecond >= 180){
						Find("Treasure" + i + "/prizeIcon").GetComponent<UISprite>().spriteName = "Icon_Gold2";
					}
					else {
						Find("Treasure" + i + "/prizeIcon").GetComponent<UISprite>().spriteName = "Icon_Gold1";
					}
				}
			}
		}

		public void Loop(){
			// Advances every queued tween to the current time; step changes that hang on tween
			// ends happen inside this call.
			net.talvira.cs.game.IndependentModules.Sequencer.Update(Time.time);
		}
		
		/// <summary>
		/// A tap skips the running step by jumping straight to the next one. The steps that skip
		/// ahead reset the sequencer or overwrite positions so a half-finished animation leaves no
		/// stray state; at steps 2, 4 and 6 the tap first stops the tween whose end would start the
		/// next step again. At step 7 a tap only sets a flag, read at the next Step7 call. At 99 it
		/// leaves for the results screen.
		/// </summary>
		void OnClick(){
			switch(effectStep){
			case 1:
				Step2();
				break;
			case 2:
				net.talvira.cs.game.IndependentModules.Sequencer.Reset("fujiVibe");
				Find("fuji").transform.localPosition = new Vector3(0,70,0);
				LS.Sound.StopSE(1);
				Step3();
				break;
			case 3:
				Step4();
				break;
			case 4:
				net.talvira.cs.game.IndependentModules.Sequencer.Reset("TreasureSort");
				Step5();
				break;
			case 5:
				Step6();
				break;
			case 6:
				net.talvira.cs.game.IndependentModules.Sequencer.Reset("stepWait");
				Step7();
				break;
			case 7:
				openAllTreasure = true;
				break;
			case 99:
				SceneControl.ChangeSceneWithBlackOut("RaidBossScene" ,"RaidBossGachaResult");
				break;
			}

		}
	
		void Step1(){
			effectStep = 1;
		
			// effectSpeed scales both delay and duration: with 0.5, each fade-in waits 0.05 s and
			// lasts 1 s, and each fade-out waits 0.4 s and lasts 1 s.
			float effectSpeed = 0.5f;
		
			// tapアニメーション
			for(int order = 1 ; order <= 100; order++){
				// Adds 100 fade-in/fade-out pairs under the key tapText so the hint keeps
				// blinking; Step2 clears them by that key.
				AnimationController.Add("tapText", 0.1f * effectSpeed    ,net.talvira.cs.game.IndependentModules.Easing.Linear , 2 * effectSpeed , 0f,1f ,() =>  {} ,(r) => {Find("tapText").GetComponent<UISprite>().alpha = r;}   ,() =>  {}     );
				AnimationController.Add("tapText", 0.8f * effectSpeed    ,net.talvira.cs.game.IndependentModules.Easing.Linear , 2 * effectSpeed, 1f,0f ,() =>  {} ,(r) => {Find("tapText").GetComponent<UISprite>().alpha = r;}   ,() =>  {}     );
			}
		}
	
		void Step2(){
			effectStep = 2;
			net.talvira.cs.game.IndependentModules.Sequencer.Reset(  "tapText");
			Hide(new string[]{"tapText"});
			// Shakes fuji for 0.4 s after a 0.6 s wait, moving it each update to a random whole
			// offset from -10 to 9 on each axis around (0,70). The end restores the rest position,
			// stops the sound (StopSE(1) matches the 1 passed to PlaySE) and starts Step3. OnClick
			// does the same work when a tap cuts the shake short.
			float effectSpeed = 0.4f;
			//コロコロジュワー
			AnimationController.Add("fujiVibe", 0.6f ,net.talvira.cs.game.IndependentModules.Easing.Linear , effectSpeed , 1,0 
			                        ,() =>  {LS.Sound.PlaySE("Common/Sound/SE/Gacha/goro03" , 1 , 0.7f);} 
			                        ,(r) =>  { int p = Random.Range(-10 , 10);int q = Random.Range(-10 , 10);Find("fuji").transform.localPosition = new Vector3(p,70 + q,0);}
			                        ,() =>  {Find("fuji").transform.localPosition = new Vector3(0,70,0);LS.Sound.StopSE(1);Step3();}
			                        );
		
		}
	
		void Step3(){
			effectStep = 3;
			Show(new string[]{"UpTreasure"});
			float effectSpeed = 0.8f;
		

			// Each prize gets two tweens under fuji_supon: a squash to 0.2 over 0.08 s, whose end
			// launches that prize's box, and a relax back to 0 over 0.24 s.
			for (int order = 1; order <= effectSetting.prizeList.Count; ++order) {

				// A for-loop variable is shared by all iterations, so the closures capture this
				// copy; with order they would all see its final value.
				int i_copy = order;

				//富士山スポンとする
				AnimationController.Add("fuji_supon"
			                            ,0
			                            ,net.talvira.cs.game.IndependentModules.Easing.QuadraticInOut
			                            ,0.1f * effectSpeed
			                            ,0
			                            ,0.2f
			                            ,()  => {}
			                            ,(v) => {
					// At v 0.2 the scale is (0.8, 1.2, 0.2), narrower and taller.
					Find("fuji").transform.localScale = new Vector3(1-v,1+v,v);
				},() => {
					// Each box rises from y 250 to 550 in 0.4 s, then FallingTreasure drops the
					// matching slot's box into place.
					AnimationController.Add("upCandy" + i_copy
					                   , 0
					                   , net.talvira.cs.game.IndependentModules.Easing.QuadraticInOut
					                   , 0.5f * effectSpeed
					                   , 0
					                   , 300
					                   , () => { LS.Sound.PlaySEAutoChannel("Common/Sound/SE/Gacha/fall04" , 0.3f);}
					                   , (v) => { Find("UpTreasure/treasure"+ i_copy).transform.localPosition = new Vector3(0,250+v,0);}
					                   , () => { FallingTreasure(i_copy); });
				});
				//富士山スポンから戻す
				AnimationController.Add("fuji_supon"
				                        ,0
				                        ,net.talvira.cs.game.IndependentModules.Easing.QuadraticInOut
				                        ,0.3f * effectSpeed
				                        ,0.2f
				                        ,0f
				                        ,()  => {}
				                        ,(v) => {
					Find("fuji").transform.localScale = new Vector3(1-v,1+v,v);
				},() => {});
			}

		}
	
		void FallingTreasure(int treasureNumber){
			// Hides the landed parts and shows the slot, so at first only the falling sprite is
			// visible.
			Hide(new string[]{"Treasure" + treasureNumber + "/crater"});
			Hide(new string[]{"Treasure" + treasureNumber + "/Treasure"});
			Hide(new string[]{"Treasure" + treasureNumber + "/umari"});
			Hide(new string[]{"Treasure" + treasureNumber + "/smoke"});
		
			Find("Treasure" + treasureNumber + "/smoke").GetComponent<UISprite>().alpha = 0;
			Find("Treasure" + treasureNumber + "/flying").transform.localPosition=new Vector3(0, 650, 0);
			Show(new string[]{"Treasure" + treasureNumber});
			// The box falls from 650 above its landing point down to it over 0.15 s.
			AnimationController.Add("FallingTreasure" + treasureNumber
			                        , 0
			                        , net.talvira.cs.game.IndependentModules.Easing.Linear
			                        , 0.15f
			                        , 650
			                        , 0
			                        , () => {}
			                        , (v) => { Find("Treasure" + treasureNumber + "/flying").transform.localPosition=new Vector3(fallPoint[treasureNumber - 1].x, fallPoint[treasureNumber - 1].y + v, 0); }
			                        , () => {}
			                        );
		
			// A second tween under the same key swaps the falling sprite for the landed box,
			// crater and dirt, with a sound. Over 0.5 s it then grows the smoke from scale 1 to 2
			// while it drifts 30 down and fades. Only the last slot's end starts Step4.
			AnimationController.Add("FallingTreasure" + treasureNumber
		                        , 0
		                        , net.talvira.cs.game.IndependentModules.Easing.Linear
		                        , 0.5f
		                        , 0
		                        , 1
		                        , () => {Hide(new string[]{"Treasure" + treasureNumber + "/flying"});Show(new string[]{"Treasure" + treasureNumber + "/crater"});Show(new string[]{"Treasure" + treasureNumber + "/Treasure"});Show(new string[]{"Treasure" + treasureNumber + "/umari"});Show(new string[]{"Treasure" + treasureNumber + "/smoke"});LS.Sound.PlaySEAutoChannel("Common/Sound/SE/Gacha/bosu12" , 0.8f);}
		                        , (v) => { Find("Treasure" + treasureNumber + "/smoke").transform.localScale = new Vector3(1 + v, 1 + v, 1 + v);
				Find("Treasure" + treasureNumber + "/smoke").transform.localPosition=new Vector3(fallPoint[treasureNumber - 1].x, fallPoint[treasureNumber - 1].y -42 - v * 30 , 0);
				Find("Treasure" + treasureNumber + "/smoke").GetComponent<UISprite>().alpha = 1 - v;
				}
		                        , () => { if(treasureNumber == effectSetting.prizeList.Count) {Step4();}}
		                        );
		}
	
		void Step4(){
			// Reached from the last landing or from a tap at step 3.
			effectStep = 4;	
			// ResetAll drops the tweens of boxes still in flight, and the loop below forces the
			// state they would have reached, so every prize ends up landed.
			net.talvira.cs.game.IndependentModules.Sequencer.ResetAll();
		
			Find("fuji").transform.localScale = new Vector3(1,1,1);
			Find("fuji").transform.localPosition = new Vector3(0,70,0);
			Hide(new string[]{"UpTreasure"});
		
			for(int i = 1 ; i <= effectSetting.prizeList.Count ; i++){
				Hide(new string[]{"Treasure" + i + "/flying"});
				Show(new string[]{"Treasure" + i + "/crater"});
				Show(new string[]{"Treasure" + i + "/Treasure"});
				Show(new string[]{"Treasure" + i + "/umari"});
				Hide(new string[]{"Treasure" + i + "/smoke"});
				Show(new string[]{"Treasure" + i});
			}
		
			// After a 0.4 s wait, every landed box jitters for 0.8 s by a whole offset from -5 to
			// 4 on each axis. The end puts the boxes back on their spots and starts Step5.
			AnimationController.Add("TreasureSort", 0.4f, net.talvira.cs.game.IndependentModules.Easing.Linear , 0.8f , 0,0 
			                        ,() => {}
			                        ,(r) => {int xVibe = 0; int yVibe = 0;for(int order = 1 ; order <= effectSetting.prizeList.Count ; order++){xVibe = Random.Range(-5 , 5); yVibe = Random.Range(-5 , 5); Find("Treasure" + order + "/Treasure").transform.localPosition = new Vector3(fallPoint[order - 1].x + xVibe,fallPoint[order - 1].y + 5 + yVibe,0);}}
			                        ,() => {for(int order = 1 ; order <= effectSetting.prizeList.Count ; order++)Find("Treasure" + order + "/Treasure").transform.localPosition = new Vector3(fallPoint[order - 1].x,fallPoint[order - 1].y + 5,0);Step5();}
			                        );
		
		}
	
		void Step5(){
			effectStep = 5;
		
			//黒い幕を表示
			Find("alpha_gray").GetComponent<UISprite>().alpha = 0;
			// The overlay starts transparent and fades to full over 0.5 s below, while the dirt
			// fades out over 0.3 s; both start after 0.2 s.
			Show(new string[]{"alpha_gray"});

			//ガチャに入り込む
			for(int order = 1 ; order <= effectSetting.prizeList.Count ; order++){
				int i_copy = order;
				// Each box moves to its lineup spot starting 0.2 + 0.05·i s in, so box 1 begins at
				// 0.25 s and box 10 at 0.7 s; each move lasts 0.2 s.
				float fixX = sortPoint[i_copy - 1].x;
				float fixY = sortPoint[i_copy - 1].y;
				// X and Y are separate tweens that each keep the other coordinate from the
				// transform, so both can run at the same time.
				AnimationController.Add("TreasureSortX" + i_copy
				                        , 0.2f + i_copy * 0.05f
				                        , net.talvira.cs.game.IndependentModules.Easing.QuadraticInOut
				                        , 0.2f
				                        , fallPoint[i_copy - 1].x ,fixX
				                        , () => { LS.Sound.PlaySE("Common/Sound/SE/Gacha/close07" , 1 , 0.7f);}
	                        		, (r) => { Find("Treasure" + i_copy + "/Treasure").transform.localPosition = new Vector3(r,Find("Treasure" + i_copy + "/Treasure").transform.localPosition.y,0);}
	                        		, () => {}
				                        );
			
				// Both ends carry the +5 box offset, so y starts at the landing height and ends
				// where Step6 places the box.
				AnimationController.Add("TreasureSortY" + i_copy
				                        , 0.2f + i_copy * 0.05f
				                        , net.talvira.cs.game.IndependentModules.Easing.QuadraticInOut
				                        , 0.2f
				                        , fallPoint[i_copy - 1].y + 5 ,fixY + 5
				                        , () => {}
				                        , (r) => { Find("Treasure" + i_copy + "/Treasure").transform.localPosition = new Vector3(Find("Treasure" + i_copy + "/Treasure").transform.localPosition.x,r,0);}
				                        , () => {}
				                        );
				
				// Rotates from the stored tilt back to 0. With equal durations and rising delays,
				// the last prize's rotation ends last, and its end starts Step6.
				AnimationController.Add("TreasureSortRotate" + i_copy
				                        , 0.2f + i_copy * 0.05f
				                        , net.talvira.cs.game.IndependentModules.Easing.QuadraticInOut
				                        , 0.2f
				                        , fallingTreasureRotate[i_copy - 1] ,0f
				                        , () => {}
				                        , (r) => { Find("Treasure" + i_copy + "/Treasure").transform.eulerAngles = new Vector3(0 , 0 , r);}
				                        , () => { if(i_copy  == effectSetting.prizeList.Count){Step6 ();}}
				                        );
			}
		
			//黒い幕をフェードイン
			AnimationController.Add("alphaGray", 0.2f ,net.talvira.cs.game.IndependentModules.Easing.QuadraticInOut , 0.5f , 0,1 
			                        , () =>  {}
			                        , (r) =>  {Find("alpha_gray").GetComponent<UISprite>().alpha = r;}
	                        		, () =>  {}
			                        );
		
			//煙を消す
			AnimationController.Add("umariAlpha", 0.2f ,net.talvira.cs.game.IndependentModules.Easing.QuadraticInOut , 0.3f , 0,1 
			                        , () =>  {}
			                        , (r) =>  {for(int i = 1 ;i <= effectSetting.prizeList.Count ;i++)Find("Treasure" + i + "/umari").GetComponent<UISprite>().alpha = 1 - r;}
                        			, () =>  {}
			                        );
		
		}
		void Step6(){
			effectStep = 6;
			// Reached from the last rotation or from a tap at step 5. After ResetAll it forces
			// Step5's end state: overlay opaque, dirt gone, boxes upright on the grid.
			net.talvira.cs.game.IndependentModules.Sequencer.ResetAll();
		
			Show(new string[]{"alpha_gray"});
			Find("alpha_gray").GetComponent<UISprite>().alpha = 1;
		
			for(int i = 1 ;i <= effectSetting.prizeList.Count ;i++){
				Find("Treasure" + i + "/umari").GetComponent<UISprite>().alpha = 0;
				Find("Treasure" + i + "/Treasure").transform.localPosition = new Vector3(sortPoint[i - 1].x,sortPoint[i - 1].y + 5,0);
				// Flashes sit on the grid so each one opens over its box.
				Find("Treasure" + i + "/flash_mini").transform.localPosition = sortPoint[i - 1];
				Find("Treasure" + i + "/Treasure").transform.eulerAngles = new Vector3(0 , 0 , 0);
			}
		
			// A zero-length tween used as a 0.8 s pause before the boxes open.
			AnimationController.Add("stepWait" , 0.8f ,net.talvira.cs.game.IndependentModules.Easing.QuadraticInOut , 0f , 0,1
			                        , () => {}
			                        , (r) => {}
			                        , () => {Step7();});
		}
	
		void Step7(){
			effectStep = 7;
			// Called once to start and again from each opened box's last tween, so the boxes open
			// one after another. With 3 prizes, calls 1 to 3 open boxes 1 to 3, and call 4 starts
			// Step8.
			openCandyCount++;
			if(openCandyCount > effectSetting.prizeList.Count){
				Step8 ();
			}else if(!openAllTreasure){
				OpenTreasure(openCandyCount);
			}else{
				// After a tap, every remaining box opens together and the counter jumps to the
				// prize count. With 10 prizes and a tap while box 3 opens: when box 3 ends, this
				// call opens boxes 4 to 10. Each of their seven ends calls Step7 again, which
				// overshoots into Step8, whose flag lets only the first call through.
				for(int i = openCandyCount ; i <= effectSetting.prizeList.Count ; i++){
					OpenTreasure(i);
				}
				openCandyCount = effectSetting.prizeList.Count ;
			}

			
		}
	
		void OpenTreasure(int treasureNumber){
			// The box squashes from height 1 to 0.6 over 0.3 s.
			AnimationController.Add("OpenTreasure" + treasureNumber , 0 ,net.talvira.cs.game.IndependentModules.Easing.QuadraticInOut , 0.3f , 1,0.6f
			                        , () =>  {}
			                        , (r) =>  {Find("Treasure" + treasureNumber + "/Treasure").transform.localScale = new Vector3(1,r,1);}
			                        , () =>  {}
			                        );
		
			// Next, over 0.1 s, the flash grows to 1.5 scale and fades in while the prize icon is
			// shown. At the end the box is hidden, leaving the icon.
			AnimationController.Add("OpenTreasure" + treasureNumber , 0 ,net.talvira.cs.game.IndependentModules.Easing.Linear , 0.1f , 0.00001f,1
			                        , () =>  {Find("Treasure" + treasureNumber + "/flash_mini").GetComponent<UISprite>().alpha = 0;Find("Treasure" + treasureNumber + "/flash_mini").SetActive(true);LS.Sound.PlaySEAutoChannel("Common/Sound/SE/treasureBoxOpen" , 0.6f);}
			                        , (r) =>  {
					// Box height follows r only while r < 0.2, so it springs back no higher than
					// about 0.8.
					if(r < 0.2f){
						Find("Treasure" + treasureNumber + "/Treasure").transform.localScale = new Vector3(1,0.6f + r,1);
					}
					Find("Treasure" + treasureNumber + "/flash_mini").transform.localScale = new Vector3(r * 1.5f,r * 1.5f,r * 1.5f);
					Find("Treasure" + treasureNumber + "/flash_mini").GetComponent<UISprite>().alpha = r;
					Show(new string[]{"Treasure" + treasureNumber + "/prizeIcon"});
				}
			                        , () =>  {Hide(new string[]{"Treasure" + treasureNumber + "/Treasure"});}
			                        );
		
			// The flash fades out over 0.1 s, and its end calls Step7 for the next box.
			AnimationController.Add("OpenTreasure" + treasureNumber , 0  ,net.talvira.cs.game.IndependentModules.Easing.Linear , 0.1f , 1,0f
			                        , () =>  {}
			                        , (r) =>  {Find("Treasure" + treasureNumber + "/flash_mini").GetComponent<UISprite>().alpha = r;}
			                        , () =>  {Step7();}
			                        );
		}
	
		void Step8(){
			if(Step8ran)
			{
				return;
			}
			Step8ran = true;
							
			effectStep = 8;
			// After 0.3 s the overlay fades from 1 to 0 over 0.4 s, uncovering the icons, and then
			// Step99 runs.
			AnimationController.Add("step8", 0.3f ,net.talvira.cs.game.IndependentModules.Easing.Linear , 0.4f , 1,0
			                        , () =>  {}
			                        , (r) =>  {Find("alpha_gray").GetComponent<UISprite>().alpha = r;}
			                        , () =>  {Step99 ();}
			                        );
		}
	
		void Step99(){
			effectStep = 99;
			// Clears all tweens; from here a tap moves to the results screen.
			net.talvira.cs.game.IndependentModules.Sequencer.ResetAll();
		}
	
		EffectSetting GetTestEffectData(){
			EffectSetting setting = new EffectSetting();
			// Ten entries: the first two set only boosterTarget 1 and 2 and leave type at its
			// default, and the other eight are gold prizes of 120.
			setting.prizeList.Add (new RaidBossPrizeSettingBase () { boosterTarget = 1});
			setting.prizeList.Add (new RaidBossPrizeSettingBase () { boosterTarget = 2});
			setting.prizeList.Add (new RaidBossPrizeSettingBase () { type = RaidBossPrizeType.Gold , goldSecond = 120});
			setting.prizeList.Add (new RaidBossPrizeSettingBase () { type = RaidBossPrizeType.Gold , goldSecond = 120});
			setting.prizeList.Add (new RaidBossPrizeSettingBase () { type = RaidBossPrizeType.Gold , goldSecond = 120});
			setting.prizeList.Add (new RaidBossPrizeSettingBase () { type = RaidBossPrizeType.Gold , goldSecond = 120});
			setting.prizeList.Add (new RaidBossPrizeSettingBase () { type = RaidBossPrizeType.Gold , goldSecond = 120});
			setting.prizeList.Add (new RaidBossPrizeSettingBase () { type = RaidBossPrizeType.Gold , goldSecond = 120});
			setting.prizeList.Add (new RaidBossPrizeSettingBase () { type = RaidBossPrizeType.Gold , goldSecond = 120});
			setting.prizeList.Add (new RaidBossPrizeSettingBase () { type = RaidBossPrizeType.Gold , goldSecond = 120});
			return setting;
		}
	
		public class EffectSetting{
			/// <summary>
			/// Order fixes the slots: entry n goes to slot n+1, and Step7 opens the boxes in this
			/// order.
			/// </summary>
			public List<RaidBossPrizeSettingBase> prizeList = new List<RaidBossPrizeSettingBase>();
		}
		
	}
}
