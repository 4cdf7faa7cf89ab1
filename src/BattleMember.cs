/*
 * Drives one party member's repeating attack in battle: each frame Loop advances a four-stage
 * animation cycle, then either the normal or the tapped attack effect sprite. The static
 * alreadyActioned flag, cleared each frame by the controller, lets only one member change stage
 * per frame. The static attackEffectCount caps how many members' effect sprites are visible at
 * once. Damage from the cycle and from taps goes through DamageEffect, which records it and shows
 * a floating number. The sprite, effect and label references are bound from outside after
 * construction, and several methods return early while they are null.
 */
using ScottGarland;

public class BattleMember{

    /// <summary>
    /// Shared by every member: the number of visible effect slots in use. Each member adds at most
    /// one, tracked by attackEffectEnable_forCount, and gives it back when its effect ends; the
    /// count is clamped at zero on release.
    /// </summary>
    public static int attackEffectCount;
    public static int attackEffectCountLimit = 5;
    private bool attackEffectEnable_forCount;

    /// <summary>
    /// Shared claim on this frame's single stage change. BattleMemberController.Loop clears it each
    /// frame, and the first member whose timer has expired takes it, so others with expired timers
    /// wait for a later frame.
    /// </summary>
    public static bool alreadyActioned;

    /// <summary>
    /// Seconds per hit in the combo stage; with attackCount 3 the combo stage lasts 0.63 s.
    /// </summary>
    private float onceAttackTime = 0.21f;

    public GirlSetting.RealGirlData realGirlData;

    public SsSprite SSObject;
    /// <summary>
    /// Stage 0 wait, 1 attack01, 2 attack02_f6 combo, 3 attack03; SetSpriteStudioImage maps it to
    /// an animation.
    /// </summary>
    private int girlStatus;
    /// <summary>
    /// Counts down every frame in every stage, so the cycle length includes the animation stages.
    /// </summary>
    private float attackWait;
    private float animationWait;

    private bool attackEffectEnable;
    public UISprite AttackEffectObject;
    private float attackEffectFrameCount;
    private float attackEffectWait;
    private float restAttackCount;

    public bool tapAttackEnable;
    /// <summary>
    /// Queued taps; each one is used up by one full effect play and one damage in
    /// TapAttackEffectLooping.
    /// </summary>
    private int tapAttackStock;
    private float tapAttackFirstWait;
    private float tapAttackEffectFrameCount;
    private float tapAttackEffectWait;
    private float tapRestAttackCount;

    public UILabel DamageEffectObject;

    public bool antiOnlyDamageNumber;

    /// <summary>
    /// Starts in the wait stage with a full cycle to run before the first attack.
    /// </summary>
    public BattleMember(int girlId){
        realGirlData = GirlSetting.GetRealGirlData(girlId);
        attackWait = realGirlData.attackCycle;
        girlStatus = 0;
    }


    /// <summary>
    /// Called once per frame per member. The stage machine always runs; tap mode then takes over
    /// the effect sprite, first counting its start delay and then playing frames. The normal effect
    /// advances only when no tap is active.
    /// </summary>
    public void Loop(){
        if(realGirlData == null){
            return;
        }

        SwitchCharacterMode();

        if(tapAttackEnable && tapAttackFirstWait > 0.0f){
            TapAttackFirstWaiting();
        }else if(tapAttackEnable && tapAttackFirstWait <= 0.0f){
            TapAttackEffectLooping();
        }else{
            AttackEffectLooping();
        }
    }

    public bool IsExCharacter(){
        return realGirlData.exCharacter;
    }
    /// <summary>
    /// Ex members take their strength from the others. Per-second power is basePPS times the
    /// magnification, and the per-cycle hit is that power times the cycle in whole tenths of a
    /// second. Example: attackPerSecond 1000 and attackCycle 1.55 give bigAtackCycle 15 and
    /// realAttack 1000 * 10 * 15 / 100 = 1500.
    /// </summary>
    public void SetExCharacterAttack(BigInteger basePPS){
        realGirlData.attackPerSecond = basePPS * realGirlData.exAttackMagnification;

        BigInteger bigAtackCycle = (int)(realGirlData.attackCycle * 10.0f);
        realGirlData.realAttack = realGirlData.attackPerSecond * 10 * bigAtackCycle / 100;
    }

    /// <summary>
    /// Copies the animation from the prefab at
    /// SpriteStudioPrefabs/&lt;fileName&gt;/&lt;fileName&gt;_&lt;name&gt;_ssa. Once the enemy takes
    /// no more attacks, the wait animation always wins. In tap mode only a forced call changes
    /// anything, and it picks the tap animation.
    /// </summary>
    public void SetSpriteStudioImage(bool force = false){
        if(SSObject == null){
            return;
        }

        if(EnemyController.noMoreAttack){
            SSObject.Animation = (UnityEngine.Resources.Load("SpriteStudioPrefabs/" + realGirlData.fileName + "/" + realGirlData.fileName + "_wait_ssa") as UnityEngine.GameObject).GetComponent<SsSprite>().Animation;
            return;
        }


        if(tapAttackEnable && force == false){
            //狙撃中
            return;
        }
        if(tapAttackEnable){
            SSObject.Animation = (UnityEngine.Resources.Load("SpriteStudioPrefabs/" + realGirlData.fileName + "/" + realGirlData.fileName + "_attack02_f6_ssa") as UnityEngine.GameObject).GetComponent<SsSprite>().Animation;
            return;
        }
        string animationName = "wait";
        switch(girlStatus){
            case 0: animationName = "wait"; break;
            case 1: animationName = "attack01"; break;
            case 2: animationName = "attack02_f6"; break;
            case 3: animationName = "attack03"; break;
            default: break;
        }
        SSObject.Animation = (UnityEngine.Resources.Load("SpriteStudioPrefabs/" + realGirlData.fileName + "/" + realGirlData.fileName + "_" + animationName + "_ssa") as UnityEngine.GameObject).GetComponent<SsSprite>().Animation;
    }

    public BigInteger GetPPS(){
        return realGirlData.attackPerSecond;
    }

    public void ReloadGirlData(){
        realGirlData = GirlSetting.GetRealGirlData(realGirlData.id);
    }
    



    /// <summary>
    /// Each stage ends when its timer drops below zero, and moving on needs the shared
    /// alreadyActioned claim. A member that loses the claim keeps its expired timer and tries again
    /// next frame. Example with attackCycle 2.0 and attackCount 3: attack01 takes 0.25 s, the combo
    /// 0.63 s and attack03 0.2 s. The wait stage then holds for what remains of the 2.0 s already
    /// running in attackWait, about 0.92 s.
    /// </summary>
    private void SwitchCharacterMode(){
        attackWait -= UnityEngine.Time.deltaTime;
        //update
        switch(girlStatus){
            case 0:
                if(attackWait < 0.0f){
                    //モーション
                    if(alreadyActioned){ return; }
                    alreadyActioned = true;
                    // Restarted here, at the start of the attack, so one attackCycle spans all the
                    // stages.
                    attackWait = realGirlData.attackCycle;
                    girlStatus = 1;
                    animationWait = 0.25f;
                    SetSpriteStudioImage();
                }
                break;
            case 1:
                animationWait -= UnityEngine.Time.deltaTime;
                if(animationWait < 0.0f){
                    if(alreadyActioned){ return; }
                    alreadyActioned = true;
                    //コンボフェーズ
                    girlStatus = 2;
                    animationWait = onceAttackTime * realGirlData.attackCount;
                    SetSpriteStudioImage();

                    // The visual hits start with the combo; the damage for the whole cycle comes
                    // only once, when the combo ends.
                    SetAttackEffect();
                }
                break;
            case 2:
                animationWait -= UnityEngine.Time.deltaTime;
                if(animationWait < 0.0f){
                    if(alreadyActioned){ return; }
                    alreadyActioned = true;
                    //ダメージ演出
                    DamageEffect(realGirlData.realAttack);
                    girlStatus = 3;
                    animationWait = 0.2f;
                    SetSpriteStudioImage();
                }
                break;
            case 3:
                animationWait -= UnityEngine.Time.deltaTime;
                if(animationWait < 0.0f){
                    if(alreadyActioned){ return; }
                    alreadyActioned = true;
                    girlStatus = 0;
                    SetSpriteStudioImage();
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Starts the effect on frame 1 with one play per hit. restAttackCount holds the plays after
    /// this one, so attackCount 3 gives three plays, each with a sound and a SetDamageAction call,
    /// and attackCount 1 gives a single play.
    /// </summary>
    private void SetAttackEffect(){
        if(AttackEffectObject == null){
            return;
        }
        if(UserData.IsTopEffectEnable() == false){
            return;
        }

        if(EnemyController.noMoreAttack){
            return;
        }


        // A new effect means this member's next damage number is shown again.
        antiOnlyDamageNumber = false;
        attackEffectEnable = true;
        attackEffectFrameCount = 1;
        attackEffectWait = AttackEffectSetting.frameTime;
        restAttackCount = realGirlData.attackCount - 1;
        AttackEffectObject.atlas = UnityEngine.GameObject.Find(AttackEffectSetting.effectSetting[realGirlData.attackEffectName].atlasName).GetComponent<UIAtlas>();
        AttackEffectObject.spriteName = realGirlData.attackEffectName + "_1";
        AttackEffectObject.MakePixelPerfect();
        AttackEffectObject.gameObject.transform.localScale = new UnityEngine.Vector3(1.5f,1.5f,1.5f);
        if(AttackEffectSetting.effectSetting[realGirlData.attackEffectName].soundFileName != string.Empty){
            Sound.AttackEffectSE(AttackEffectSetting.effectSetting[realGirlData.attackEffectName].soundFileName);
        }

        AttackEffectObject.gameObject.transform.localPosition = AttackEffectSetting.GetRandomPosition();
        // The effect is set up and sounds even past the cap. It is only shown, and a slot counted,
        // while under the limit. A slot this member already holds is reused, not counted again.
        if(attackEffectCount < attackEffectCountLimit){
            AttackEffectObject.gameObject.SetActive(true);  
            if(attackEffectEnable_forCount == false){
                attackEffectCount++;
                attackEffectEnable_forCount = true;
            }
        }
        EnemyController.SetDamageAction();
    }

    /// <summary>
    /// Advances at most one sprite frame per call: when attackEffectWait runs out it is reset to a
    /// full frameTime, and any overshoot is dropped. Past the last frame the effect either restarts
    /// for the next hit or ends and gives back this member's slot. Example with frameCount 4:
    /// frames 1 to 4 are shown, and the step that reaches 5 decides.
    /// </summary>
    private void AttackEffectLooping(){
        if(attackEffectEnable == false){
            return;
        }
        if(AttackEffectObject == null){
            return;
        }
        if(UserData.IsTopEffectEnable() == false){
            return;
        }

        attackEffectWait -= UnityEngine.Time.deltaTime;
        if(attackEffectWait > 0){
            return;
        }
        attackEffectWait = AttackEffectSetting.frameTime;

        attackEffectFrameCount++;
        if(attackEffectFrameCount > AttackEffectSetting.effectSetting[realGirlData.attackEffectName].frameCount){
            if(restAttackCount > 0.0f){
                attackEffectEnable = true;
                AttackEffectObject.atlas = UnityEngine.GameObject.Find(AttackEffectSetting.effectSetting[realGirlData.attackEffectName].atlasName).GetComponent<UIAtlas>();
                AttackEffectObject.spriteName = realGirlData.attackEffectName + "_1";
                AttackEffectObject.MakePixelPerfect();
                AttackEffectObject.gameObject.transform.localScale = new UnityEngine.Vector3(1.5f,1.5f,1.5f);
                restAttackCount--;
                attackEffectFrameCount = 1;
                AttackEffectObject.gameObject.transform.localPosition = AttackEffectSetting.GetRandomPosition();
                if(attackEffectCount < attackEffectCountLimit){
                    AttackEffectObject.gameObject.SetActive(true);
                    if(attackEffectEnable_forCount == false){
                        attackEffectCount++;
                        attackEffectEnable_forCount = true;
                    }
                }
                Sound.AttackEffectSE(AttackEffectSetting.effectSetting[realGirlData.attackEffectName].soundFileName);
                EnemyController.SetDamageAction();
                antiOnlyDamageNumber = false;
            }else{
                attackEffectEnable = false;
                AttackEffectObject.gameObject.SetActive(false);
                if(attackEffectEnable_forCount){
                    attackEffectCount--;
                }
                attackEffectEnable_forCount = false;
                if(attackEffectCount < 0){
                    attackEffectCount = 0;
                }
                return;
            }
        }
        // The counter holds whole numbers, so frame 2 selects the sprite <effectName>_2; after a
        // restart this sets _1 again.
        AttackEffectObject.spriteName = realGirlData.attackEffectName + "_" + attackEffectFrameCount;
    }


    /// <summary>
    /// Only the first call enters tap mode and arms the start delay. Every call adds one stock, so
    /// taps made during one tap run are played one after another. Without an effect sprite, or once
    /// attacks have stopped, nothing happens and no stock is added.
    /// </summary>
    public void SetTapAttack(float wait){
        if(AttackEffectObject == null){
            return;
        }

        if(EnemyController.noMoreAttack){
            return;
        }

        if(tapAttackEnable == false){
            //画像を切り替える
            tapAttackEnable = true;
            tapAttackFirstWait = wait;
            tapAttackEffectFrameCount = 1;
            tapAttackEffectWait = AttackEffectSetting.frameTime;
            tapRestAttackCount = 0;
            AttackEffectObject.spriteName = realGirlData.attackEffectName + "_1";
            EnemyController.SetDamageAction();
        }
        tapAttackStock++;
    }

    /// <summary>
    /// Loop calls this while the start delay is positive. On the call where the delay reaches zero,
    /// it places and shows the effect, switches to the tap animation and plays the sound; from then
    /// on Loop routes to TapAttackEffectLooping.
    /// </summary>
    public void TapAttackFirstWaiting(){
        if(tapAttackEnable == false){
            return;
        }

        tapAttackFirstWait -= UnityEngine.Time.deltaTime;
        if(tapAttackFirstWait > 0.0f){
            return;
        }

        AttackEffectObject.gameObject.transform.localPosition = AttackEffectSetting.GetRandomPosition();
        if(attackEffectCount < attackEffectCountLimit){
            AttackEffectObject.gameObject.SetActive(true);
            if(attackEffectEnable_forCount == false){
                attackEffectCount++;
                attackEffectEnable_forCount = true;
            }
        }
        if(SSObject != null){
            SSObject.Animation = (UnityEngine.Resources.Load("SpriteStudioPrefabs/" + realGirlData.fileName + "/" + realGirlData.fileName + "_attack02_f6_ssa") as UnityEngine.GameObject).GetComponent<SsSprite>().Animation;
        }
        Sound.AttackEffectSE(AttackEffectSetting.effectSetting[realGirlData.attackEffectName].soundFileName);
    }

    /// <summary>
    /// Plays the tap effect frame by frame, like AttackEffectLooping. At the end of each play one
    /// stock becomes damage worth attackPerSecond times the double-tap factor, and the play
    /// restarts while stock remains. Example: three taps before the first play ends give three
    /// plays and three damages. Once attacks stop, the effect stays on its current frame and is
    /// kept active if the slot limit allows.
    /// </summary>
    private void TapAttackEffectLooping(){
        if(EnemyController.noMoreAttack){
            if(AttackEffectObject != null){
                if(attackEffectCount < attackEffectCountLimit){
                    AttackEffectObject.gameObject.SetActive(true);
                }
            }
            return;
        }

        if(tapAttackEnable == false){
            return;
        }
        tapAttackEffectWait -= UnityEngine.Time.deltaTime;
        if(tapAttackEffectWait > 0.0f){
            return;
        }
        tapAttackEffectWait = AttackEffectSetting.frameTime;

        tapAttackEffectFrameCount++;
        if(tapAttackEffectFrameCount > AttackEffectSetting.effectSetting[realGirlData.attackEffectName].frameCount){
            if(tapRestAttackCount > 0.0f){
                if(EnemyController.noMoreAttack){
                    return;
                }


                tapRestAttackCount--;
                tapAttackEffectFrameCount = 1;
                if(AttackEffectObject != null){
                    AttackEffectObject.gameObject.transform.localPosition = AttackEffectSetting.GetRandomPosition();
                    Sound.AttackEffectSE(AttackEffectSetting.effectSetting[realGirlData.attackEffectName].soundFileName);
                }
                EnemyController.SetDamageAction();
            }else{
                DamageEffect(realGirlData.attackPerSecond * UserData.GetDoubleTapEffect());
                tapAttackStock--;
                // When the last stock is used, leave tap mode, go back to the wait animation and
                // give back the slot, unless the normal effect still runs and gives it back at its end.
                if(tapAttackStock <= 0){
                    tapAttackEnable = false;
                    if(AttackEffectObject != null){
                        AttackEffectObject.gameObject.SetActive(false);
                    }
                    if(SSObject != null){
                        SSObject.Animation = (UnityEngine.Resources.Load("SpriteStudioPrefabs/" + realGirlData.fileName + "/" + realGirlData.fileName + "_wait_ssa") as UnityEngine.GameObject).GetComponent<SsSprite>().Animation;
                    }
                    if(attackEffectEnable_forCount && attackEffectEnable == false){
                        attackEffectCount--;
                        attackEffectEnable_forCount = false;
                    }
                    if(attackEffectCount < 0){
                        attackEffectCount = 0;
                    }
                    return;
                }
                tapRestAttackCount = 0;
                tapAttackEffectFrameCount = 1;

                if(EnemyController.noMoreAttack){
                    return;
                }



                if(AttackEffectObject != null){
                    AttackEffectObject.gameObject.transform.localPosition = AttackEffectSetting.GetRandomPosition();
                    Sound.AttackEffectSE(AttackEffectSetting.effectSetting[realGirlData.attackEffectName].soundFileName);
                }

                EnemyController.SetDamageAction();
            }
        }
        // Runs on every frame step, restarts included, so an effect that started over the limit
        // takes a slot once one frees up.
        if(AttackEffectObject != null){
            if(attackEffectCount < attackEffectCountLimit){
                AttackEffectObject.gameObject.SetActive(true);
                if(attackEffectEnable_forCount == false){
                    attackEffectCount++;
                    attackEffectEnable_forCount = true;
                }
            }
            AttackEffectObject.spriteName = realGirlData.attackEffectName + "_" + tapAttackEffectFrameCount;
        }
    }

    




    /// <summary>
    /// All damage is credited to the totals, the girl's record, the daily log and UserData first,
    /// whether or not anything is shown. Only with a label bound does it go on to the damage log
    /// and EnemyController. The number is then shown unless attacks have stopped or top effects are
    /// off. A set antiOnlyDamageNumber also skips it once and is cleared.
    /// </summary>
    public void DamageEffect(BigInteger addDamage){
        Counter.AddTotalPoint(addDamage);

        UserData.SaveGirlTotalDamage(realGirlData.id,addDamage);
        UserData.SaveDailyLog(addDamage);
        UserData.SetDamage(addDamage);
        if(DamageEffectObject == null){
            return;
        }

        Counter.SetDamageLog(addDamage);

        //ダメージを蓄積
        EnemyController.AddDamage(addDamage);
        if(EnemyController.noMoreAttack){
            return;
        }

        if(UserData.IsTopEffectEnable() == false){
            return;
        }
        if(antiOnlyDamageNumber){
            antiOnlyDamageNumber = false;
            return;
        }

        DamageEffectObject.text = Counter.BigIntNumberFormat(addDamage, 99);
        // The number starts fully transparent. It is placed at the effect's current position, or
        // stays where it is when no effect sprite is bound.
        DamageEffectObject.alpha = 0;

        if(AttackEffectObject != null){
            DamageEffectObject.gameObject.transform.localPosition = 
                new UnityEngine.Vector3(AttackEffectObject.gameObject.transform.localPosition.x
                ,AttackEffectObject.gameObject.transform.localPosition.y,0.0f);
            DamageEffectObject.gameObject.GetComponent<DamageNumberAnimation>().basePosition = AttackEffectObject.gameObject.transform.localPosition;
        }
        DamageEffectObject.gameObject.SetActive(true);
    }
}
