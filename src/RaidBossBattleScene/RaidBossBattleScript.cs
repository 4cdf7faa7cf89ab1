/*
 * Plays the raid-boss battle scene: it prepares sprites from the static EffectSetting and the
 * battle members, then chains timed animations that take HP off the boss. Initialize wires the
 * buttons once, OnChangeScenery resets state and starts the opening, and Loop must run every frame
 * to advance the sequencer, the aura reveal, the confetti and the countdown. The opening leads to
 * a summon attack when either common flag is set, then to bombs, then to the girls' attacks, with
 * each stage starting the next from its last callback. The girls' stage starts an 8-second
 * countdown in Loop that spreads girlsDamage over that time. Every path that empties HP or ends
 * the countdown goes through BattleEnd, which shows the Win or Lose panel once.
 */
using UnityEngine;
using System;
using net.talvira.cs.game.IndependentModules;
using static com.dornetro.unityLibraries.LS;
using RaidBossScene;

namespace RaidBossBattleScene
{
	// レイドボスバトル画面再生用スクリプト
	public class RaidBossBattleScript : SceneryBase ,ISceneryBase
	{
		// コンストラクタ
		//==================================================================================
		public RaidBossBattleScript (string layoutName) : base(layoutName){}
		//==================================================================================

		// =================================================================================
		public void Initialize() 
		{	
			// もしこのシーンのみ再生する場合にはインスタンス初期化を行う
			BattleMemberController.Initialize();			

			// The aura array is static, so the lookup is skipped while slot 1 still holds an
			// object; slots 1 to 25 match the character slots and slot 0 is never used.
			if(auraGameObject[1] == null)
			{
				for(int i = 1 ; i <= 25 ; i ++ )
				{
					auraGameObject[i] = Find("Aura/Aura" + i) ;
				}
			}	
			
			// 決定ボタン
			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Win/dummy"), delegate(){
				// The flag is static and only cleared in OnChangeScenery, so after one tap every
				// later tap is ignored until the scene is entered again.
				if(antiDoubleTap == true)return ;
				antiDoubleTap = true ;
				
				// A zero prize id means there is no direct prize to collect, so the tap just
				// returns to the raid top screen; any other id hands the stored id, point and
				// level to the prize flow.
				if(RaidBossBattleScript.directPrizeId == 0)
				{
					com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop");
				}
				else
				{
					RaidBoss.PrizeGet(
						RaidBossBattleScript.directPrizeId,
						RaidBossBattleScript.directPrizePoint, 
						RaidBossBattleScript.directPrizeBossLevel,
						RaidBossScene.RaidBossPrizeGetScript.selfBossFlag
					);
				}
			}, UIButtonMessage.Trigger.OnClick);
			
			
			// もどるボタン(はずれ時)
			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Lose/Button_Back"), delegate(){
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop");
			}, UIButtonMessage.Trigger.OnClick);
			
			// レイド広告
			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Lose/banner"), delegate(){	
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossShop") ;
			}, UIButtonMessage.Trigger.OnClick );	
			
			
			com.dornetro.unityLibraries.LS.ClickEvent.SetOnClickEvent(Find("Lose/banner2"), delegate(){	
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("ShopScene", "Shop") ;
			}, UIButtonMessage.Trigger.OnClick );	
		}	
		// =================================================================================

		
		// =================================================================================
		public void OnChangeScenery() 
		{		
			// When nothing has been assigned to the static settings, the built-in sample from
			// GetTestEffectData is used so the scene can still play.
			if (effectSetting == null) 
			{	// テストコード
				effectSetting = GetTestEffectData ();
			}

			// エラー処理を登録する
			RaidBossSetting.ServerErrorAction = delegate() 
			{	
				// The handler is registered before any animation starts, so a server error at any
				// stage sends the player back to the raid top screen.
				UnityEngine.Debug.Log("server error");
				com.dornetro.unityLibraries.LS.SceneControl.ChangeSceneWithBlackOut("RaidBossScene", "RaidBossTop");
			};
			
			
			// アニメーションを消す
			net.talvira.cs.game.IndependentModules.Sequencer.ResetAll();
			
			com.dornetro.unityLibraries.LS.Sound.Initialize();
			// nowHp must be reset before SetImageInitialize, which draws the boss meter from it.
			effectSetting.nowHp = effectSetting.startHp;
			enableTimeCountDown = false;
			enableGirlAttack = true ;
			enableKamiFubuki = false ;
			effectEnd = false ;
			
			// Clears the tap guard so the Win panel's button works again after a previous battle.
			antiDoubleTap = false ;
			
			// progressAnimationTime counts countdown time only and is compared with
			// minAnimationTime before HP may hit zero early.
			progressAnimationTime = 0f;
			SetImageInitialize();		
		
			Hide(new string[]{"Win"});
			Hide(new string[]{"Lose"});
			
			// Random.Range with int bounds excludes the upper bound, so this picks 0 or 1 and
			// shows one of the two banners with even odds.
			if( UnityEngine.Random.Range(0,2 )==0)
			{
				Show(new string[]{"Lose/banner"});
				Hide(new string[]{"Lose/banner2"});
			}else
			{
				Hide(new string[]{"Lose/banner"});
				Show(new string[]{"Lose/banner2"});
			}
			
			
			// The countdown clock is filled here, but it only runs once GirlsAnimation sets
			// enableTimeCountDown.
			animationTime = totalAnimationTime;
			AnimationStart ();

		}		
		// =================================================================================

		
		// =================================================================================
		public void Loop() 
		{		
			// アニメーションをすすめる
			net.talvira.cs.game.IndependentModules.Sequencer.Update( Time.time );
			
			// SetImageInitialize hides each aura and raises its flag; the object is switched on
			// here on the next frame and the flag is cleared so it happens once.
			for(int i = 1 ; i <= 25 ; i ++ )
			{
				if(auraTrueFlag[i])
				{
					auraTrueFlag[i] = false ;
					auraGameObject[i].SetActive(true);
				}
			}		
			
			// 神吹雪アニメーション
			if(enableKamiFubuki)
			{
				// Index 0 is unused so storms 1 to 6 can index directly; odd storms restart on the
				// left and even ones on the right, except storm 1 at -560.
				float[] windX = new float[7]{0,-560f,550f,-550f,550f, -550f,550f} ;
				float windY = 720f ;

				for(int i = 1 ; i <= 6 ; i ++)
				{
					// Each storm drifts left at i*40 units per second and falls at 300 units per
					// second, so higher-numbered storms slant more.
					Find("Win/Storm" + i).transform.localPosition = new Vector3( Find("Win/Storm" + i).transform.localPosition.x - ( i * 40 * Time.deltaTime ),
					                                                             Find("Win/Storm" + i).transform.localPosition.y - (300f * Time.deltaTime),
					                                                             Find("Win/Storm" + i).transform.localPosition.z);

					// Once a storm drops below -720 it is moved back to the top at y = 720 and its
					// own starting x, so the confetti loops forever.
					if(Find("Win/Storm" + i).transform.localPosition.y < (windY * -1))
					{
						Find("Win/Storm" + i).transform.localPosition = new Vector3( windX[i] ,
						                                                             windY,
						                                                             Find("Win/Storm" + i).transform.localPosition.z);
					}

					// Each storm must have at least 70 children, since GetChild throws on a
					// missing index; child ii spins at 5*ii degrees per second.
					for(int ii = 0 ; ii < 70 ; ii ++)
					{
						Find("Win/Storm" + i).transform.GetChild(ii).Rotate (0f,0f, Time.deltaTime * 5 * ii);
					}
				}
			}

			// Runs every frame even before the Win panel shows: every 0.1 s the flash turns 180
			// degrees.
			bigFlashAnimationWait -= Time.deltaTime ;
			if(bigFlashAnimationWait < 0f)
			{
				bigFlashAnimationWait = 0.1f ;
				Find("Win/BigFlash").transform.Rotate (0f,0f,180f);
			}
			
			// 制限時間アニメーション
			if(enableTimeCountDown && !effectEnd)
			{
				animationTime -= Time.deltaTime ;
				progressAnimationTime += Time.deltaTime ;
				
				// Time has run out, so the girls' full damage is applied in one step from the HP
				// snapshot taken when their attack began.
				if(animationTime < 0f)
				{
					Find("Time/Meter").transform.localScale = new Vector3( 0f,1f,1f );
							
					// 終了処理
					enableTimeCountDown = false ;
					enableGirlAttack = false ;				
					// Worked example with the sample data: 770000 at the snapshot minus 100000
					// gives 670000, which is above zero, so BattleEnd shows the Lose panel.
					effectSetting.nowHp = hpBeforGirlsAttack - effectSetting.girlsDamage ;
					
					if(effectSetting.nowHp < 0)
					{
						effectSetting.nowHp = 0;
					}
					
					Find("EnemyData/Meter").transform.localScale = new Vector3( GetPercent(effectSetting.nowHp, effectSetting.maxHp) ,1f,1f );
					Find("EnemyData/RestTime").GetComponent<UILabel>().text = "0" ;				
					
					BattleEnd ();
				}
				else
				{
					// percent is in hundredths of a percent of elapsed time, 0 to 10000; with 8 s
					// total and 6 s left, elapsed is 2 s, 25 %, so percent is 2500.
					int percent = (int)((((totalAnimationTime - animationTime) * 100f / totalAnimationTime) * 100f));
					// Damage is recomputed from the snapshot each frame rather than subtracted, so
					// frame timing never adds up; at percent 2500 and girlsDamage 100000 it takes
					// 25000 off.
					effectSetting.nowHp = hpBeforGirlsAttack - (effectSetting.girlsDamage * percent / 10000);
					
					// HP below zero only ends the battle after at least minAnimationTime of
					// countdown, so the girls' attacks always play for a moment; until then the
					// meter shows the value, which GetPercent clamps to 0.
					if(effectSetting.nowHp < 0 && progressAnimationTime > minAnimationTime)
					{
						effectSetting.nowHp = 0;
						enableGirlAttack = false ;
						BattleEnd ();
					}
					else
					{
						Find("EnemyData/Meter").transform.localScale = new Vector3( GetPercent(effectSetting.nowHp, effectSetting.maxHp) ,1f,1f );
						Find("Time/Meter").transform.localScale = new Vector3( animationTime / totalAnimationTime ,1f,1f );
	
						
						// Shows the whole seconds left plus one, so 7.3 s reads 8 and the last
						// partial second reads 1.
						Find("EnemyData/RestTime").GetComponent<UILabel>().text = "" + ((int)animationTime + 1);
					}
				}
			}
		}
		// =================================================================================

		
		// =================================================================================
		public void SetImageInitialize()
		{			
			// Any boss type other than Dragon gets the slime sprite.
			if(effectSetting.bossType == RaidBossSetting.BossType.Dragon)
			{
				Find("Boss/Boss").GetComponent<UISprite>().spriteName = "RaidBossBattle_BossDragon" ;
			}
			else
			{
				Find("Boss/Boss").GetComponent<UISprite>().spriteName = "RaidBossBattle_BossSlime" ;
			}	
			
			Find("EnemyData/Meter").transform.localScale = new Vector3( GetPercent(effectSetting.nowHp, effectSetting.maxHp) ,1f,1f );
			
			// 召還獣
			Hide (new string[]{"Summon"});
			Hide (new string[]{"SummonEffect"});
			
			// 爆弾セッティング
			for(int i = 1 ; i <= 6 ; i ++ )
			{
				// A bomb slot is shown only when its damage is non-zero; slots 1 to 6 line up with
				// bombPosition and bombEffectPosition, whose slot 0 is unused.
				Find("Bomb/Bomb" + i).SetActive( effectSetting.bombDamage[i] != 0);
				Find("Bomb/Bomb" + i).transform.localPosition = bombPosition[i] ;
				Hide(new string[]{"Bomb/Bomb" + i + "Effect"});
				// Resets the red tint left by an earlier BombAnimation run.
				Find("Bomb/Bomb" + i).GetComponent<UISprite>().color = new Color( 1f,1f,1f );
				
				Find("Bomb/Bomb" + i + "Effect").transform.localPosition = bombEffectPosition[i] ;
				
				if(effectSetting.bombDamage[i] != 0)
				{
					// The opening and the summon's end both read this flag to decide whether
					// BombAnimation runs.
					effectSetting.enableBomb = true ;
				}
			}			
			
			// 女子セッティング
			for(int i = 1 ; i <= 25 ; i ++)
			{
				// Slots past the member count are hidden along with their aura, so only the first
				// Count characters take part.
				if(i > BattleMemberController.Count)
				{
					Hide(new string[]{"SSChara/Chara" + i});
               		auraGameObject[i].SetActive(false);
				}
				else
				{
					// Positions and layers come from tables picked by the member count, then
					// indexed from 0 by slot, so the count must have an entry in both tables.
					Find("SSChara/Chara" + i).transform.localPosition = TopScene.CharacterPosition.positionList[BattleMemberController.Count][i -1] ;
					Find("SSChara/Chara" + i).layer = TopScene.CharacterPosition.layerList[BattleMemberController.Count][i -1] ;
					
					BattleMemberController.SetCharacterObject(i, Find("SSChara/Chara" + i));
					string effectName = BattleMemberController.GetBattleMemberRealGirlData(i).attackEffectName ;
					
					// The effect name from the member's data must be a key in
					// AttackEffectSetting.effectSetting, and its atlas must exist as a scene
					// object found by name.
					AttackEffectSetting.EffectSettingBase effect = AttackEffectSetting.effectSetting[effectName] ;
					Find("attackEffect/Effect_" + i).GetComponent<UISprite>().atlas
						= GameObject.Find (effect.atlasName).GetComponent<UIAtlas>();
					
					Find("attackEffect/Effect_" + i).GetComponent<UISprite>().spriteName = effectName + "_1" ;
					Find("attackEffect/Effect_" + i).GetComponent<UISprite>().MakePixelPerfect();
					Find("attackEffect/Effect_" + i).transform.localScale = new Vector3(1.5f , 1.5f , 1.5f); 
					// These per-slot arrays cache the effect name, frame count, sound and attack
					// count that AttackEffect reads later.
					attackEffectFileName[i] = effectName ;				
					
					attackEffectFrameCount[i] = effect.frameCount ;
					attackEffectSoundFileName[i] = effect.soundFileName ;
					attackEffectCount[i] = BattleMemberController.GetBattleMemberRealGirlData(i).attackCount ;
					
					
					// An aura number of -1 means the member has no aura; otherwise the aura is
					// named from the member's unique name and number.
					if( BattleMemberController.GetBattleMemberRealGirlData(i).auraNumber != -1 )
					{
						
						auraGameObject[i].SetActive(false);
						auraTrueFlag[i] = true ;
						
						auraGameObject[i].GetComponent<UISprite>().spriteName = BattleMemberController.GetBattleMemberRealGirlData(i).uniqueName + "_aura_" +  BattleMemberController.GetBattleMemberRealGirlData(i).auraNumber ;
						// The aura is placed 110 units below the character and one layer lower,
						// under the matching Aura_Layer parent, so it draws behind that character.
						auraGameObject[i].transform.localPosition = new Vector3(TopScene.CharacterPosition.positionList[BattleMemberController.Count][i -1].x ,
						                                      								TopScene.CharacterPosition.positionList[BattleMemberController.Count][i -1].y - 110 ,
						                                      								TopScene.CharacterPosition.positionList[BattleMemberController.Count][i -1].z);
						auraGameObject[i].GetComponent<UISprite>().depth = 1 ;
						auraGameObject[i].layer = TopScene.CharacterPosition.layerList[BattleMemberController.Count][i -1] - 1 ;
						
						auraGameObject[i].transform.parent = 
							Find ("Aura_Layer" + (TopScene.CharacterPosition.layerList[BattleMemberController.Count][i -1] - 1)).transform ;
					}
					else
					{
						auraGameObject[i].SetActive(false);
					}
					
                    // Every member starts in its wait motion, loaded from the SpriteStudioPrefabs
                    // folder by the member's file name with the _wait_ssa suffix.
                    Find ("SSChara/Chara" + i).GetComponent<SsSprite>().Animation = ( Resources.Load("SpriteStudioPrefabs/" + BattleMemberController.GetBattleMemberRealGirlData(i).fileName + "/" + BattleMemberController.GetBattleMemberRealGirlData(i).fileName + "_wait_ssa") as GameObject ).GetComponent<SsSprite>().Animation
                     	;
				}
			}
			
			// Damage and attack effects for all 25 slots start hidden, even for slots no member
			// uses.
			for(int i = 1 ; i <= 25 ; i ++)
			{
				Hide(new string[]{"DamageEffect/Damage_" + i});
				Hide(new string[]{"attackEffect/Effect_" + i});
			}
			
			Hide(new string[]{"CuiIn"});
			
			// 戦闘開始アニメーションセッティング
			Find("BattleStart/alpha_gray").GetComponent<UISprite>().alpha = 1f ;
			// The gray cover starts opaque and the banner invisible; AnimationStart then reveals
			// the banner and fades both out.
			Find("BattleStart/BattleStart").GetComponent<UISprite>().alpha = 0f ;
			Show(new string[]{"BattleStart"});
					
			// Same rule as the countdown label: 8 s shows 9 before the countdown starts.
			Find("EnemyData/RestTime").GetComponent<UILabel>().text = "" + ((int)totalAnimationTime + 1);				
		}
		// =================================================================================

		
		// =================================================================================
		public float GetPercent(ScottGarland.BigInteger now, ScottGarland.BigInteger max)
    	{    
    		// The result is always replaced below; the method returns a 0 to 1 ratio for the
    		// meter's x scale.
    		float result = 1f;
    		
    		// A zero maximum would divide by zero, so the meter is shown empty.
    		if(max == 0) return 0 ;
    		
    		// Integer division keeps two decimal places of percent: 800000 of 1000000 gives 8000,
    		// which becomes 0.8 below.
    		ScottGarland.BigInteger pre = ( now * 10000 )/ max;
    		
        	try
        	{
            	// The BigInteger is converted through its decimal text because float.Parse accepts
            	// it; on a parse failure the meter shows empty.
            	result = float.Parse(pre.ToString());
        	}
        	catch(Exception e)
    	    {
            	UnityEngine.Debug.Log(e);
            	return 0 ;
        	}
        
        	result = result / 10000f;
        
        	// Clamping covers negative HP during the countdown and HP above the maximum.
        	if(result < 0f) result = 0f;
        	if(result > 1f) result = 1f;
            
        	return result;
    	}		
		// =================================================================================
		

		// =================================================================================
		private void AnimationStart()
		{			
			// 戦闘開始のアニメーション
			{
				// タイマー:0.5
				AnimationController.Add("BattleStart", 0.5f, Easing.Linear, 0.5f, 0f, 1f, delegate()
					{
						// The banner's vertical scale is 0 at first and grows to 1 in the update
						// callback, so it opens like a shutter after 0.5 s.
						Find("BattleStart/BattleStart").transform.localScale = new Vector3(1f,0f,1f);
						Find("BattleStart/BattleStart").GetComponent<UISprite>().alpha = 1f;
						Show(new string[]{"BattleStart"});
					}, 
				delegate(float i)
					{
						Find ("BattleStart/BattleStart").transform.localScale = new Vector3(1f,i,1f);
					}, 
				delegate()
					{
						// With the same key as the other stage entries, this stop of the
						// background music is queued when the banner has fully opened.
						AnimationController.Add("BGMStop", 0.2f, Easing.QuadraticIn, 0f, 0f, 1f, delegate()
							{
							com.dornetro.unityLibraries.LS.Sound.StopBGM();
						}, 
						delegate(float i)
							{
							// 何もなし
						}, 
						delegate()
							{
							// 何もなし	
						});;	
				}		
				);						
					
				// タイマー:0.5
				AnimationController.Add("BattleStart", 0.6f, Easing.QuadraticIn, 0.5f, 0f, 1f, delegate()
					{
						// The battle music starts as the second stage begins; that stage fades the
						// banner and gray cover and scales the banner up to 101 times.
						Sound.RaidBossBattle();		
					}, 
				delegate(float i)
					{
						// The fifth and sixth arguments are the range handed to the per-frame
						// callback, here 0 to 1, so the alpha goes from 1 to 0.
						Find("BattleStart/alpha_gray").GetComponent<UISprite>().alpha = 1f - i;
						Find("BattleStart/BattleStart").GetComponent<UISprite>().alpha = 1f - i;
						Find("BattleStart/BattleStart").transform.localScale = new Vector3(1f + (i * 100),
																						   1f + (i * 100),
																						   1f + (i * 100));						
					}, 
				delegate()
					{
					// 召還者のセッティング
					if(effectSetting.enableCommonDragon || effectSetting.enableCommonSlime)
					{
						// Summons come first when either common flag is set; the summon's end then
						// calls BombAnimation, which falls through to the girls when no bomb is
						// set.
						SummonAnimation ();
					}
					else if(effectSetting.enableBomb)
					{
						BombAnimation();
					}
					else
					{
						GirlsAnimation ();
					}						
					}
				);						
			}
		}		
		// =================================================================================
		
 
		// =================================================================================
		private void SummonAnimation()
		{	
			// 召還獣の名前を算出
			if(effectSetting.enableCommonDragon && effectSetting.enableCommonSlime)
			{
				// Both flags give the joint summon; otherwise this method is only reached with one
				// flag set, so Dragon or Slime follows from which one.
				targetSummon = "Union";
			}
			else if(effectSetting.enableCommonDragon || !effectSetting.enableCommonSlime)
			{
				targetSummon = "Dragon" ;
			}
			else
			{
				targetSummon = "Slime" ;
			}
			
			// The sprite name is "summon" plus the chosen target; it starts black and invisible
			// and is lightened by the next entries.
			Find("Summon/Summon").GetComponent<UISprite>().spriteName = "summon" + targetSummon ;	
			Find("Summon/Summon").GetComponent<UISprite>().color = new Color(0f,0f,0f) ;	
			Find("Summon/Summon").GetComponent<UISprite>().alpha = 0f ;	
			Find("Summon/alpha_gray").GetComponent<UISprite>().alpha = 0f ;
			Show(new string[]{"Summon"});
			
			// 背景
			AnimationController.Add("SummonBackAlpha", 0.5f, Easing.Linear, 1f, 0f, 1f, delegate(){			
			},				
			delegate(float i){
				
				// The gray background fades in over 0.5 s after a 1 s delay.
				Find("Summon/alpha_gray").GetComponent<UISprite>().alpha = i;
				
			},
			delegate(){
				
			} 		
			);	
		
			// 召還獣 : イン
			AnimationController.Add("SummonIn", 1f, Easing.Linear, 0.5f, 0f, 1f, delegate(){			
			},				
			delegate(float i){
				
				// The summon fades in over 0.5 s, then the next entry on the same key brightens
				// its color from black to white.
				Find("Summon/Summon").GetComponent<UISprite>().alpha = i;
				
			},
			delegate(){
				
			} 		
			);				
			
			// 召還獣 : 光が入る
			AnimationController.Add("SummonIn", 0f, Easing.Linear, 0.5f, 0f, 1f, delegate(){				
			},				
			delegate(float i){
				
				// Color goes from black to full color as i runs from 0 to 1.
				Find("Summon/Summon").GetComponent<UISprite>().color = new Color(i,i,i);
				
			},
			delegate(){
				
			} 		
			);	
			
			
			// 召還獣 : 攻撃エフェクトを出す
      		AnimationController.Add("SummonIn", 0.3f, Easing.Linear, 0f, 0f, 1f, delegate(){

			},
				delegate(float i){
					
				},	
 
				delegate(){
					// A zero-length entry after a 0.3 s delay, used only to start the cut-in once
					// the summon is fully lit.
					SummonCuiIn();
				} 		
                );		
		}
		// =================================================================================		

		// =================================================================================		
		public void SummonCuiIn()
		{
			// All three cut-in groups are hidden so only the one for the current target shows.
			Hide(new string[]{"CuiIn/Slime"});
			Hide(new string[]{"CuiIn/Union"});
			Hide(new string[]{"CuiIn/Dragon"});
			
			if(targetSummon != "Union")
			{
				// The background starts 2240 units to the right and the character 1400 to the
				// left; each slides in to 0 and then on out the other side.
				Find ("CuiIn/" + targetSummon + "/Back").transform.localPosition = new Vector3(2240f,0f,0f);
				Find ("CuiIn/" + targetSummon + "/Chara").transform.localPosition = new Vector3(-1400f,0f,0f);
				
				Show(new string[]{"CuiIn/" + targetSummon});
				Show(new string[]{"CuiIn"});

				// Two entries on the same key play in turn: ease out to the center, then ease in
				// off screen, 0.5 s each.
				AnimationController.Add("SummonBack", 0, Easing.Exponential2Out, 0.5f, 2240f, 0f, delegate(){			
				},				
				delegate(float i){
					
					Find ("CuiIn/" + targetSummon + "/Back").transform.localPosition = new Vector3(i,0f,0f);
				},
				delegate(){

				} 		
				);
				
				// 背景バック
				AnimationController.Add("SummonBack", 0, Easing.Exponential2In, 0.5f, 0f, -2240f, delegate(){			
				},				
				delegate(float i){
					Find ("CuiIn/" + targetSummon + "/Back").transform.localPosition = new Vector3(i,0f,0f);
				},
				delegate(){

				} 		
				);
				
				// キャラクターフォワード
				AnimationController.Add("SummonChara", 0, Easing.Exponential2Out, 0.5f, -1400f, 0f, delegate(){			
				},				
				delegate(float i){
					
					Find ("CuiIn/" + targetSummon + "/Chara").transform.localPosition = new Vector3(i,0f,0f);
				},
				delegate(){

				} 		
				);	
				
				// キャラクターバック
				AnimationController.Add("SummonChara", 0, Easing.Exponential2In, 0.5f, 0f, 1400f, delegate(){			
				},				
				delegate(float i){
					
					Find ("CuiIn/" + targetSummon + "/Chara").transform.localPosition = new Vector3(i,0f,0f);
				},
				delegate(){
					// The summon's attack begins only when the character has left the screen.
					SummonAttack ();
				} 		
				);					
			}
			else
			{
				// 共通の場合
				
				Find ("CuiIn/Union/DragonBack").transform.localPosition = new Vector3(-2240f ,0f,0f);
				// In the joint cut-in the two halves mirror each other: the dragon side uses
				// negated values, so dragon and slime cross from opposite sides.
				Find ("CuiIn/Union/SlimeBack").transform.localPosition = new Vector3(2240f ,0f,0f);
				Find ("CuiIn/Union/Dragon").transform.localPosition = new Vector3(1400f ,0f,0f);
				Find ("CuiIn/Union/Slime").transform.localPosition = new Vector3(-1400f ,0f,0f);
				Show(new string[]{"CuiIn/Union"});
				Show(new string[]{"CuiIn"});
				
				AnimationController.Add("SummonBack", 0, Easing.Exponential2Out, 0.5f, 2240f, 0f, delegate(){			
				},				
				delegate(float i){
					
					Find ("CuiIn/Union/DragonBack").transform.localPosition = new Vector3(i * -1f,0f,0f);
					Find ("CuiIn/Union/SlimeBack").transform.localPosition = new Vector3(i,0f,0f);
					
				},
				delegate(){

				} 		
				);		
				
				// 背景バック
				AnimationController.Add("SummonBack", 0, Easing.Exponential2In, 0.5f, 0f, -2240f, delegate(){			
				},				
				delegate(float i){
					Find ("CuiIn/Union/DragonBack").transform.localPosition = new Vector3(i * -1f,0f,0f);
					Find ("CuiIn/Union/SlimeBack").transform.localPosition = new Vector3(i,0f,0f);
				},
				delegate(){

				} 		
				);
				
				// キャラクターフォワード
				AnimationController.Add("SummonChara", 0, Easing.Exponential2Out, 0.5f, -1400f, 0f, delegate(){			
				},				
				delegate(float i){
					
					Find ("CuiIn/Union/Dragon").transform.localPosition = new Vector3(i * -1f,0f,0f);
					Find ("CuiIn/Union/Slime").transform.localPosition = new Vector3(i ,0f,0f);
				},
				delegate(){

				} 		
				);	
				
				// キャラクターバック
				AnimationController.Add("SummonChara", 0, Easing.Exponential2In, 0.5f, 0f, 1400f, delegate(){			
				},				
				delegate(float i){
					
					Find ("CuiIn/Union/Dragon").transform.localPosition = new Vector3(i * -1f,0f,0f);
					Find ("CuiIn/Union/Slime").transform.localPosition = new Vector3(i,0f,0f);
				},
				delegate(){
					// As in the single cut-in, the attack starts when the characters have left.
					SummonAttack ();
				} 		
				);	
			}				
		}
		// =================================================================================	
		
		// =================================================================================		
		public void SummonAttack()
		{
			// Starts as a do-nothing action, so the joint summon plays no sound on the dash
			// itself.
			System.Action SEFunction = delegate(){} ;
			
			if(targetSummon == "Slime")
			{
				SEFunction = delegate{Sound.SummonSlimeAttackSE();};
			}
			else if(targetSummon == "Dragon")
			{
				SEFunction = delegate{Sound.SummonDragonAttackSE();};
			}
			
			// The summon dashes 420 units right in 0.15 s; the hit effect and damage are applied
			// when the dash ends.
			AnimationController.Add("SummonAttack", 0f, Easing.Linear, 0.15f, 0f, 420f, delegate(){
					SEFunction();
				},
				delegate(float i){
					Find("Summon/Summon").transform.localPosition = new Vector3(i,0,0);
					
				},
				delegate(){
					SummonAttackEffect();
					
					// ダメージを算出
					effectSetting.nowHp -= effectSetting.SommonDamage ;
					
					// Below zero the HP is set to 0 and the battle ends at once; BombAnimation is
					// still called later, but the girls' stage returns early because effectEnd is
					// set.
					if(effectSetting.nowHp < 0)
					{
						effectSetting.nowHp = 0;
						BattleEnd();
					}
					else
					{
						// When HP stays at or above zero the meter is redrawn and the boss shakes.
						Find("EnemyData/Meter").transform.localScale = new Vector3( GetPercent(effectSetting.nowHp, effectSetting.maxHp) ,1f,1f );
						EnemyVibration();
					}
				}		
			);	
			
			// The summon returns to x = 0 in 0.2 s, then bombs start while the summon fades out.
			AnimationController.Add("SummonAttack", 0f, Easing.Linear, 0.2f, 420f, 0f, delegate(){

				},
				delegate(float i){
					Find("Summon/Summon").transform.localPosition = new Vector3(i,0,0);
					
				},
				delegate(){
					BombAnimation();
					SummonOut();
				}		
			);			
		}
		// =================================================================================	
		
		// =================================================================================	
		public void SummonOut()
		{
			// Fades the summon and its gray background from 1 to 0 over 0.5 s, then hides the
			// whole group.
			AnimationController.Add("SummonOut", 0f, Easing.Linear, 0.5f, 1, 0, delegate(){

				},
				delegate(float i){
					Find("Summon/Summon").GetComponent<UISprite>().alpha = i;
					Find("Summon/alpha_gray").GetComponent<UISprite>().alpha = i;
				},
				delegate(){
					Hide(new string[]{"Summon"});
				}		
			);				
		}
		// =================================================================================			
		
		// =================================================================================	
		public void SummonAttackEffect()
		{
            string effectName = string.Empty ;
            int maxFrameCount = 0 ;
            System.Action SEFunction = delegate(){} ;

            if(effectSetting.enableCommonDragon && effectSetting.enableCommonSlime)
            {
                 // Frame counts are 9 for the joint summon, 13 for Dragon and 14 for Slime; only
                 // the joint effect is raised to y = 200.
                 effectName = "Union_" ;
                maxFrameCount = 9;
		     	SEFunction = delegate{Sound.SummonUnionAttackEffectSE();};
				Find ("SummonEffect/Effect").transform.localPosition = new Vector3(Find ("SummonEffect/Effect").transform.localPosition.x,
				                                                                   200,
				                                                                   0);
			
            }
            else if(effectSetting.enableCommonDragon && !effectSetting.enableCommonSlime)
            {
                 effectName = "Dragon_" ;
                maxFrameCount = 13 ;
		     	SEFunction = delegate{Sound.SummonDragonAttackEffectSE();};
				Find ("SummonEffect/Effect").transform.localPosition = new Vector3(Find ("SummonEffect/Effect").transform.localPosition.x,
				                                                                   0,
				                                                                   0);
			
            }
            else
            {
                effectName = "Slime_" ;
                maxFrameCount = 14;
		     	SEFunction = delegate{Sound.SummonSlimeAttackEffectSE();};
				Find ("SummonEffect/Effect").transform.localPosition = new Vector3(Find ("SummonEffect/Effect").transform.localPosition.x,
				                                                                   0,
				                                                                   0);			
            }
			
			// Runs the value from 1 to frameCount+0.99 over 0.07 s per frame, so the int cast
			// shows frames 1 to frameCount: Dragon shows Dragon_1 to Dragon_13 over 0.91 s.
			AnimationController.Add("SummonAttackEffect", 0f, Easing.Linear, 0.07f * maxFrameCount, 1, 0.99f + maxFrameCount, delegate(){
				Find ("SummonEffect/Effect").GetComponent<UISprite>().spriteName = effectName + "1" ;
                Show (new string[]{"SummonEffect"});
		     	SEFunction();
				},
				delegate(float i){
                    Find ("SummonEffect/Effect").GetComponent<UISprite>().spriteName = effectName + (int)i;
				},
				delegate(){
                    Hide (new string[]{"SummonEffect"});
				}		
			);				
		}
		// =================================================================================			
		
		// =================================================================================	
		private void BombAnimation()
		{
			// With no bombs set the girls start straight away, so every path through the stages
			// reaches GirlsAnimation.
			if(!effectSetting.enableBomb)
			{
				GirlsAnimation();
				return ;
			}
			// The local is captured by every bomb's closure, so only the first bomb to finish
			// starts the girls' attack.
			bool girlAnimationStartFlag = false ;

			for(int i = 1 ; i <= 6 ; i ++)
			{
				if(effectSetting.bombDamage[i] == 0)
				{
					continue ;
				}
				
				// A copy per pass gives each closure its own slot number instead of the shared
				// loop variable.
				int i_copy = i ;
				// Each bomb waits a random 0 to 0.3 s, then over 0.6 s turns from white to red as
				// r runs from 1 to 0 and jitters -5 to 4 units sideways.
				AnimationController.Add("bomb" + i_copy, UnityEngine.Random.Range(0f,0.3f), Easing.Linear, 0.6f, 1f, 0f, delegate(){
						Show(new string[]{"Bomb/Bomb" + i_copy});
						Hide(new string[]{"Bomb/Bomb" + i_copy + "Effect"});
					},
					delegate(float r){
						Find("Bomb/Bomb" + i_copy).GetComponent<UISprite>().color= new Color(1,r,r);
						Find("Bomb/Bomb" + i_copy).transform.localPosition= new Vector3(bombPosition[i_copy].x + UnityEngine.Random.Range(-5 , 5),
						                                                				bombPosition[i_copy].y);
					},
					delegate(){				
					}		
				);			
				
				// The explosion runs a value from 1 to 9.9, so frames 1 to 9 of that bomb's effect
				// are shown over 0.6 s.
				AnimationController.Add("bomb" + i_copy, 0f, Easing.Linear, 0.6f, 1f, 9.9f, delegate(){
						
						// Every bomb takes HP off except the girls' bomb of this boss (1 for the Dragon,
						// 4 for the Slime), which holds the item level and still plays its explosion
						// and sound.
						if(i_copy != (effectSetting.bossType == RaidBossSetting.BossType.Dragon ? 1 : 4))
						{
							// 爆弾ダメージを算出
							effectSetting.nowHp -= effectSetting.bombDamage[i_copy] ;
						}
							
						// Once HP drops below zero the battle ends here and this bomb's explosion
						// sprite and sound are skipped.
						if(effectSetting.nowHp < 0)
						{
							effectSetting.nowHp = 0;
							BattleEnd();
							return ;
						}
						else
						{
							Find("EnemyData/Meter").transform.localScale = new Vector3( GetPercent(effectSetting.nowHp, effectSetting.maxHp) ,1f,1f );
							EnemyVibration();
						}
						
						Hide(new string[]{"Bomb/Bomb" + i_copy});
						Show(new string[]{"Bomb/Bomb" + i_copy + "Effect"});
						
						// Sound variants cycle by slot as i%3+1: slots 1 and 4 use 2, slots 2 and
						// 5 use 3, slots 3 and 6 use 1.
						com.dornetro.unityLibraries.LS.Sound.PlaySE("Common/Sound/RaidBoss/bomb" + ((i_copy %3 ) + 1) + "_" , 1, 0.7f);
					},
					delegate(float r){
						Find("Bomb/Bomb" + i_copy + "Effect").GetComponent<UISprite>().spriteName = 
							"RaidBossBattle_Bomb" + i_copy + "Effect" + ((int)r)  ;
					},
					delegate(){			
						// Every bomb hides its effect when done, but the flag above lets only the
						// first one start the girls' attack.
						Hide(new string[]{"Bomb/Bomb" + i_copy + "Effect"});
						
						if(!girlAnimationStartFlag)
						{
							GirlsAnimation();
							girlAnimationStartFlag = true;
						}
					}		
				);						
			}			
		}
		// =================================================================================	

		// =================================================================================	
		private void GirlsAnimation()
		{
			// A summon or bomb may already have ended the battle; then the countdown and attacks
			// are not started.
			if(effectEnd == true)return  ;
			
			// Arrays of 26 hold slots 1 to 25 by member number; slot 0 is not used.
			float[] startTimer = new float[26];
			float[] endTimer = new float[26];

			
			for(int i = 1 ; i <= BattleMemberController.Count ; i ++ )
			{
				// Each member gets a random first delay of 0.2 to 3 s and a random pause of 1 to 5
				// s, reused for all five rounds.
				startTimer[i] = UnityEngine.Random.Range(0.2f,3.0f);
				endTimer[i] = UnityEngine.Random.Range(1.0f,5.0f);
			}
			
			// Member 1 always attacks first, after 0.2 s.
			startTimer[1] = 0.2f ;
			
			
			// The HP snapshot is what Loop spreads girlsDamage over, and the countdown begins at
			// the same moment.
			hpBeforGirlsAttack = effectSetting.nowHp ;
			enableTimeCountDown = true ;
			
			// ダミーのアニメーションを用意する
			for(int i = 1 ; i <= BattleMemberController.Count ; i ++ )
			{
				int i_copy = i ;
				// These empty entries last startTimer seconds under each member's key, so that
				// member's later entries start after that delay.
				AnimationController.Add("girl" + i_copy, 0f, Easing.Linear, startTimer[i_copy], 1f, 0f, delegate(){				
				},
					delegate(float r){						
					},
					delegate(){				
					}		
				);				
			}
			
			// 女の子のアニメーション
			for(int i = 1 ; i <= 5 ; i ++)
			{
				// Five rounds are queued per member: a 0.2 s windup, the attack lasting
				// attackCount*0.2 s, a 0.2 s recovery, then the random pause.
				for(int ii = 1 ; ii <= BattleMemberController.Count ; ii ++)
				{
					
					int i_copy = ii ;
					
					// 攻撃前モーション
					AnimationController.Add("girl" + i_copy, 0f, Easing.Linear, 0.2f, 1f, 0f, delegate(){				
							// Once the countdown or HP has stopped the attack, motions that are
							// still queued leave the character as it is.
							if(enableGirlAttack==false)return ;
							Find("SSChara/Chara" + i_copy).GetComponent<SsSprite>().Animation = 
                    			( Resources.Load("SpriteStudioPrefabs/" + BattleMemberController.GetBattleMemberRealGirlData(i_copy).fileName + "/" + BattleMemberController.GetBattleMemberRealGirlData(i_copy).fileName + "_attack01_ssa") as GameObject ).GetComponent<SsSprite>().Animation;				
						},
						delegate(float r){						
						},
						delegate(){		
							if(enableGirlAttack==false)return ;
							Find("SSChara/Chara" + i_copy).GetComponent<SsSprite>().Animation = 
                    			( Resources.Load("SpriteStudioPrefabs/" + BattleMemberController.GetBattleMemberRealGirlData(i_copy).fileName + "/" + BattleMemberController.GetBattleMemberRealGirlData(i_copy).fileName + "_attack02_f6_ssa") as GameObject ).GetComponent<SsSprite>().Animation;				
							// The attack effect plays right as the strike motion starts, once for
							// each of the member's attack count.
							AttackEffect (i_copy);
						}		
					);
					
					// 攻撃中モーション
					AnimationController.Add("girl" + i_copy, BattleMemberController.GetBattleMemberRealGirlData(i_copy).attackCount * 0.2f, Easing.Linear, 0.2f, 1f, 0f, delegate(){				
					},
						delegate(float r){						
						},
						delegate(){		
							if(enableGirlAttack==false)return ;
							Find("SSChara/Chara" + i_copy).GetComponent<SsSprite>().Animation = 
		                    	( Resources.Load("SpriteStudioPrefabs/" + BattleMemberController.GetBattleMemberRealGirlData(i_copy).fileName + "/" + BattleMemberController.GetBattleMemberRealGirlData(i_copy).fileName + "_attack03_ssa") as GameObject ).GetComponent<SsSprite>().Animation;				
						}		
					);	
						
					// 攻撃後モーション + 待機モーション
					AnimationController.Add("girl" + i_copy, 0.2f, Easing.Linear, 0f, 1f, 0f, delegate(){				
					},
						delegate(float r){						
						},
						delegate(){		
							// This step has no enableGirlAttack check, so members still return to
							// their wait motion after the battle ends.
							Find("SSChara/Chara" + i_copy).GetComponent<SsSprite>().Animation = 
		                    	( Resources.Load("SpriteStudioPrefabs/" + BattleMemberController.GetBattleMemberRealGirlData(i_copy).fileName + "/" + BattleMemberController.GetBattleMemberRealGirlData(i_copy).fileName + "_wait_ssa") as GameObject ).GetComponent<SsSprite>().Animation;				

						}		
					);
					
					// 待機モーション
					AnimationController.Add("girl" + i_copy, endTimer[ii], Easing.Linear, 0f, 1f, 0f, delegate(){				
					},
						delegate(float r){						
						},
						delegate(){	
						}		
					);					
				}
			}
		}
		// =================================================================================	

		// =================================================================================
		public void AttackEffect(int number)
		{
			// attackEffectCount and the other per-slot arrays must have been filled by
			// SetImageInitialize for this member number.
			for(int i = 1 ; i <= attackEffectCount[number] ; i ++)
			{

				// Each hit plays frames 1 to frameCount over frameCount*frameTime seconds, like
				// the summon effect, and hits queue in turn on the member's key.
				AnimationController.Add("attackEffect" + number, 0f, Easing.Linear, attackEffectFrameCount[number] * AttackEffectSetting.frameTime,
					1f, attackEffectFrameCount[number]+0.9f, delegate()
					{
						// Every hit starts at a new random position, shakes the boss and plays the
						// member's effect sound.
						Find ("attackEffect/Effect_" + number).transform.localPosition = AttackEffectSetting.GetRandomPosition() ;
						Show(new string[]{"attackEffect/Effect_" + number});
						EnemyVibration();
						Sound.AttackEffectSE(attackEffectSoundFileName[number]);
					},
					delegate(float r)
					{
						Find("attackEffect/Effect_" + number).GetComponent<UISprite>().spriteName = attackEffectFileName[number] + "_" + (int)r ;
					},
					delegate()
					{
						Hide(new string[]{"attackEffect/Effect_" + number});
					}
				);				
			}
		}
		// =================================================================================
		
		// =================================================================================
		private void EnemyVibration()
		{
			// Each shake lasts 0.1 s, moving the boss -10 to 9 units around x = 610, and puts it
			// back at 610 when it ends.
			AnimationController.Add("EnemyVibration", 0, Easing.Linear, 0.1f, 1f, 0f, delegate(){				
				},
				delegate(float r){						
					Find ("Boss/Boss").transform.localPosition = new Vector3(610 + UnityEngine.Random.Range(-10 , 10) ,
						                                                     0);
				},
				delegate(){				
					Find ("Boss/Boss").transform.localPosition = new Vector3(610 ,
						                                                     0);
				}		
			);			
		}
		// =================================================================================
		
		// =================================================================================
		private void BattleEnd()
		{
			// Several paths can reach this in the same battle (summon, bombs, countdown), so only
			// the first call counts.
			if(effectEnd)return ;			
			effectEnd = true;
			
			// Pending shakes are cleared so they stop once the result shows.
			net.talvira.cs.game.IndependentModules.Sequencer.Reset("EnemyVibration");
			
			// Only exactly 0 HP wins; every path that goes below zero sets HP to 0 before calling
			// here.
			if(effectSetting.nowHp == 0)
			{
				WinAnimation ();
			}
			else
			{
				LoseAnimation ();
			}
		}
		// =================================================================================
		
		// =================================================================================
		private void WinAnimation()
		{
			// The meter is emptied so the win shows an empty bar even if the last value drawn was
			// above zero.
			Find("EnemyData/Meter").transform.localScale = new Vector3( 0f ,1f,1f );
			
			// The effects are hidden first and shown together by the zero-length entry at the end.
			Hide(new string[]{"Win/BigKirakira"});
			Hide(new string[]{"Win/BigFlash"});			
			Hide(new string[]{"Win/Storm1"});
			Hide(new string[]{"Win/Storm2"});
			Hide(new string[]{"Win/Storm3"});
			Hide(new string[]{"Win/Storm4"});
			Hide(new string[]{"Win/Storm5"});
			Hide(new string[]{"Win/Storm6"});
			
			Find ("Win/alpha_gray").GetComponent<UISprite>().alpha = 0;
			Find ("Win/Text_Win1").GetComponent<UISprite>().alpha = 0;
			Find ("Win/Text_Win2").GetComponent<UISprite>().alpha = 0;
			Find ("Win/Text_Win3").GetComponent<UISprite>().alpha = 0;
			Find ("Win/Text_Win4").GetComponent<UISprite>().alpha = 0;
			
			Find ("Win/Text_Win1").transform.localScale = new Vector3(5 , 5 , 5);
			Find ("Win/Text_Win2").transform.localScale = new Vector3(5 , 5 , 5);
			Find ("Win/Text_Win3").transform.localScale = new Vector3(5 , 5 , 5);
			Find ("Win/Text_Win4").transform.localScale = new Vector3(5 , 5, 5);
				
			Show (new string[]{"Win"});
			
			// ボスの消去
			AnimationController.Add("BossDead", 0.1f, Easing.Linear, 0.5f, 1f, 0f, delegate(){	
					// The boss turns red and fades out over 0.5 s after 0.1 s.
					Find("Boss/Boss").GetComponent<UISprite>().color = Color.red;
				},
				delegate(float r){						
					Find("Boss/Boss").GetComponent<UISprite>().alpha = r;
				},
				delegate(){		
				}		
			);	
			
			// 暗転
			AnimationController.Add("winAlphaGlay", 0.6f, Easing.Linear, 0.5f, 0f, 1f, delegate(){
				},
				delegate(float r){						
					// The win background darkens over 0.5 s after 0.6 s.
					Find("Win/alpha_gray").GetComponent<UISprite>().alpha = r;
				},
				delegate(){		
				}		
			);	

			// The texts end at scale 1 and alpha 1 before the frame is drawn, so they appear at
			// once.
			Find ("Win/Text_Win1").transform.localScale = new Vector3(1 , 1 , 1);
			Find ("Win/Text_Win2").transform.localScale = new Vector3(1 , 1 , 1);
			Find ("Win/Text_Win3").transform.localScale = new Vector3(1 , 1 , 1);
			Find ("Win/Text_Win4").transform.localScale = new Vector3(1 , 1, 1);
				
			Find ("Win/Text_Win1").GetComponent<UISprite>().alpha = 1 ;
			Find ("Win/Text_Win2").GetComponent<UISprite>().alpha = 1 ;
			Find ("Win/Text_Win3").GetComponent<UISprite>().alpha = 1 ;
			Find ("Win/Text_Win4").GetComponent<UISprite>().alpha = 1 ;
			
			// A zero-length entry whose end shows the confetti, flash, sparkle and the Win/dummy
			// tap area that Initialize set up as the confirm button.
			AnimationController.Add("kamihubuki", 0, Easing.Linear, 0f, 0f, 1f, delegate(){
					
				},
				delegate(float r){
					
					
				},
				delegate(){		
					
					// 神吹雪画面
					Show (new string[]{"Win/Storm1"});
					Show (new string[]{"Win/Storm2"});
					Show (new string[]{"Win/Storm3"});
					Show (new string[]{"Win/Storm4"});
					Show (new string[]{"Win/Storm5"});
					Show (new string[]{"Win/Storm6"});
					
					Show(new string[]{"Win/BigKirakira"});
					Show(new string[]{"Win/BigFlash"});

					Show(new string[]{"Win/dummy"});
					
					Sound.Fanfare();
					Sound.RaidBoss_WinSE();
					// Lets Loop start moving the storms.
					enableKamiFubuki = true ;
				}		
			);			
			

		}
		// =================================================================================
		
		// =================================================================================
		private void LoseAnimation()
		{
			// As in WinAnimation, the values are set and then overwritten in the same call, so the
			// text ends at y = 130, fully opaque, with the button shown.
			Find ("Lose/alpha_gray").GetComponent<UISprite>().alpha = 0;
			Find ("Lose/Text_TimeUp").GetComponent<UISprite>().alpha = 0;
			Find ("Lose/Text_TimeUp").transform.localPosition = new Vector3(0,	140,0);
			Hide(new string[]{"Lose/Button_Back"});
			
			Show(new string[]{"Lose"});
			
			Find ("Lose/Text_TimeUp").transform.localPosition = new Vector3(0,	130,0);
			Find ("Lose/alpha_gray").GetComponent<UISprite>().alpha = 1f;
			Find ("Lose/Text_TimeUp").GetComponent<UISprite>().alpha = 1;
			
			Show(new string[]{"Lose/Button_Back"});
		}

		// =================================================================================
		
		// =================================================================================
		private EffectSetting GetTestEffectData()
		{
			// Sample values traced through the stages: 800000 minus 10000 from the summon, minus
			// 20000 from bombs 2 to 6 (bomb 1 is skipped for the Dragon), minus 100000 from the
			// girls leaves 670000, which shows the Lose panel.
			EffectSetting ret = new EffectSetting();
			
			ret.maxHp = new ScottGarland.BigInteger("1000000") ;
			ret.startHp = new ScottGarland.BigInteger("800000") ;
			ret.SommonDamage = new ScottGarland.BigInteger("10000") ;
			ret.bombDamage[1] = new ScottGarland.BigInteger("1000") ;
			ret.bombDamage[2] = new ScottGarland.BigInteger("2000") ;
			ret.bombDamage[3] = new ScottGarland.BigInteger("3000") ;
			ret.bombDamage[4] = new ScottGarland.BigInteger("4000") ;
			ret.bombDamage[5] = new ScottGarland.BigInteger("5000") ;
			ret.bombDamage[6] = new ScottGarland.BigInteger("6000") ;
			ret.girlsDamage = new ScottGarland.BigInteger("100000") ;
			ret.enableCommonDragon = true;
			ret.enableCommonSlime = true ;
			ret.bossType = RaidBossSetting.BossType.Dragon ;
			
			return ret;
		}
		// =================================================================================
		

		// =================================================================================
		public static EffectSetting effectSetting ;
		/// <summary>
		/// Static values set from outside before the scene runs; a zero id makes the confirm button
		/// go back to the raid top screen instead of collecting a prize.
		/// </summary>
		public static int directPrizeId = 0 ;
		public static int directPrizePoint = 0 ;
		public static int directPrizeBossLevel = 0 ;
		// =================================================================================
		

		// =================================================================================
		public class EffectSetting
		{
			/// <summary>
			/// Big integers hold HP and damage so the values do not overflow; GetPercent turns them
			/// into a meter ratio.
			/// </summary>
			public ScottGarland.BigInteger maxHp;
			public ScottGarland.BigInteger startHp;
			/// <summary>
			/// Damage of the summon attack, taken off once when the dash ends.
			/// </summary>
			public ScottGarland.BigInteger SommonDamage = new ScottGarland.BigInteger("0") ;
			/// <summary>
			/// Seven entries so bombs 1 to 6 can be indexed directly; entry 0 is unused and a zero
			/// entry means that bomb is absent.
			/// </summary>
			public ScottGarland.BigInteger[] bombDamage = new ScottGarland.BigInteger[7] {
				new ScottGarland.BigInteger("0"),
				new ScottGarland.BigInteger("0"),
				new ScottGarland.BigInteger("0"),
				new ScottGarland.BigInteger("0"),
				new ScottGarland.BigInteger("0"),
				new ScottGarland.BigInteger("0"),
				new ScottGarland.BigInteger("0")
			};
			/// <summary>
			/// Total damage of the girls' stage, spread over the countdown from the HP snapshot.
			/// </summary>
			public ScottGarland.BigInteger girlsDamage;
			public bool enableCommonDragon;
			public bool enableCommonSlime;
			public RaidBossSetting.BossType bossType;
			/// <summary>
			/// Live HP, reset to startHp on each entry and set to 0 whenever it goes below zero.
			/// </summary>
			public ScottGarland.BigInteger nowHp;
			/// <summary>
			/// Set by SetImageInitialize when any bomb has damage, and read to decide whether
			/// BombAnimation runs.
			/// </summary>
			public bool enableBomb;
		}
		// =================================================================================
		

		// =================================================================================
		float totalAnimationTime = 8f;
		/// <summary>
		/// Seconds left in the countdown, filled from totalAnimationTime on entry and lowered only
		/// while the countdown runs.
		/// </summary>
		private float animationTime;	
		/// <summary>
		/// Minimum countdown time before HP reaching zero may end the battle early.
		/// </summary>
		private float minAnimationTime = 1f ;
		
		/// <summary>
		/// Countdown time passed, compared with minAnimationTime.
		/// </summary>
		private float progressAnimationTime ;
		
		/// <summary>
		/// Cleared when the countdown or HP ends the fight, which stops queued attack motions.
		/// </summary>
		private bool enableGirlAttack = true ;
		/// <summary>
		/// Counts down to the next half turn of the big flash in Loop.
		/// </summary>
		private float bigFlashAnimationWait = 0.2f ;
		/// <summary>
		/// Chosen in SummonAnimation as Union, Dragon or Slime and reused by the cut-in and attack
		/// sounds.
		/// </summary>
		private string targetSummon = string.Empty ;
		
		/// <summary>
		/// Turned on by GirlsAnimation and off when time runs out, so Loop only counts during the
		/// girls' stage.
		/// </summary>
		private bool enableTimeCountDown;
		/// <summary>
		/// Set by BattleEnd; it guards against a second result and stops the girls' stage from
		/// starting late.
		/// </summary>
		private bool effectEnd ;
		/// <summary>
		/// Turned on by the last win step so Loop moves the storms.
		/// </summary>
		private bool enableKamiFubuki ;
		// =================================================================================
		

		
		// =================================================================================
		// 爆弾の位置
		public Vector3[] bombPosition = new Vector3[]
		{
			new Vector3(0f,0f,0f),
			new Vector3(133f,53f,0f),
			new Vector3(58f,11f,0f),
			new Vector3(-62f,31f,0f),
			new Vector3(-27f,-4f,0f),
			new Vector3(78f,-33f,0f),
			new Vector3(169f,-4f,0f)
		};
		
		/// <summary>
		/// Explosion positions per bomb slot, with the same x values as bombPosition but different
		/// heights.
		/// </summary>
		public Vector3[] bombEffectPosition = new Vector3[]
		{
			new Vector3(0f,0f,0f),
			new Vector3(133f,-4f,0f),
			new Vector3(58f,67f,0f),
			new Vector3(-62f,67f,0f),
			new Vector3(-27f,-70f,0f),
			new Vector3(78f,22f,0f),
			new Vector3(169f,32f,0f)
		};
		
		// 女の子のアタックエフェクト
		string[] attackEffectFileName = new string[26];
		/// <summary>
		/// Frame count of each member's attack effect, used for both the duration and the last
		/// frame shown.
		/// </summary>
		int[] attackEffectFrameCount = new int[26];
		/// <summary>
		/// Number of hits each member plays per attack.
		/// </summary>
		int[] attackEffectCount = new int[26];
		/// <summary>
		/// Sound file name per member passed to the effect sound call.
		/// </summary>
		string[] attackEffectSoundFileName = new string[26];
		
		/// <summary>
		/// Static, so the objects found in Initialize stay for later entries to the scene.
		/// </summary>
		public static GameObject[] auraGameObject = new GameObject[26];
		/// <summary>
		/// Set while setting up, cleared by Loop when it switches that aura on.
		/// </summary>
		public static bool[] auraTrueFlag = new bool[26];
		
		/// <summary>
		/// Static, shared by every instance of this script.
		/// </summary>
		static bool antiDoubleTap = false ;
		/// <summary>
		/// HP when the girls' stage started, the base for every countdown damage calculation.
		/// </summary>
		ScottGarland.BigInteger hpBeforGirlsAttack ;
		// =================================================================================
		

	}
}
