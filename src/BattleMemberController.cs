/*
 * Keeps the static roster of battle members, one for each girl whose level is above zero, and runs
 * them every frame. Members are stored under dense keys 1, 2, 3 in girl-id order, and
 * BattleMemberIds maps a girl id to its key. Methods that take i or key expect the dense key;
 * those that take girlId expect the id. It also sums per-second power and sets each ex member's
 * strength from the cached sum over the others.
 */
using System.Collections.Generic;
using ScottGarland;

public class BattleMemberController{
    private static bool globalInitialized;

    //仲間のリストを持つ
    private static Dictionary<int,BattleMember> battleMember = new Dictionary<int, BattleMember>();

    //見ての通り、convert
    private static Dictionary<int,int> BattleMemberIds = new Dictionary<int, int>();

    /// <summary>
    /// Zero means not computed, so a true total of zero is recalculated on every request. Both
    /// reload paths reset it before ex strengths are recomputed.
    /// </summary>
    public static BigInteger totalPPSWithoutExCharacterCache = new BigInteger("0");

    public static bool antiGirlActionFlagByPowerUp = false;

    public static void Initialize(){
        if(globalInitialized == false){
            ReloadAllGirlData();
            globalInitialized = true;
        }
    }

    public static void Loop(){        
        // One-shot: a set flag makes alreadyActioned true before any member runs, so no member
        // changes stage this frame.
        if(antiGirlActionFlagByPowerUp){
            BattleMember.alreadyActioned = true;
            antiGirlActionFlagByPowerUp = false;
        }else{
            BattleMember.alreadyActioned = false;
        }

        foreach(KeyValuePair<int,BattleMember> val in battleMember){
            val.Value.Loop();
        }
    }

    /// <summary>
    /// Includes ex members, and stops adding once the total passes the ceiling literal, returning
    /// the ceiling itself.
    /// </summary>
    public static BigInteger GetTotalPPS(){
        BigInteger bigTotalPPS = new BigInteger("0");

        foreach(KeyValuePair<int,BattleMember> val in battleMember){
            bigTotalPPS += val.Value.GetPPS();
            if(bigTotalPPS > new BigInteger("999999999999999999999999999999999999999999999999999999999999999999999999")){
                bigTotalPPS = new BigInteger("999999999999999999999999999999999999999999999999999999999999999999999999");
                break;
            }
        }

        return bigTotalPPS;
    }
    
    /// <summary>
    /// Ex members are left out, so their derived power never feeds back into the base it is
    /// computed from.
    /// </summary>
    private static BigInteger GetTotalPPSWithoutExCharacter(){
        //ちょっとでも無駄にインクリメントを避ける
        if(totalPPSWithoutExCharacterCache != 0){
            return totalPPSWithoutExCharacterCache;
        }

        BigInteger bigTotalPPS = new BigInteger("0");

        foreach(KeyValuePair<int,BattleMember> val in battleMember){
            if(val.Value.IsExCharacter()){
                continue;
            }
            bigTotalPPS += val.Value.GetPPS();
            if(bigTotalPPS > new BigInteger("999999999999999999999999999999999999999999999999999999999999999999999999")){
                bigTotalPPS = new BigInteger("999999999999999999999999999999999999999999999999999999999999999999999999");
                break;
            }
        }
        totalPPSWithoutExCharacterCache = bigTotalPPS;
        return bigTotalPPS;
    }


    /// <summary>
    /// The dictionary indexers throw KeyNotFoundException for a girl id that is not in the roster.
    /// </summary>
    public static BigInteger GetGirlPPS(int girlId){
        return battleMember[BattleMemberIds[girlId]].GetPPS();
    }

    
    /// <summary>
    /// The animation is applied at once with force, even in tap mode.
    /// </summary>
    public static void SetCharacterObject(int i, UnityEngine.GameObject GO){
        battleMember[i].SSObject = GO.GetComponent<SsSprite>();
        battleMember[i].SetSpriteStudioImage(true);
    }
    public static void SetAttackEffectObject(int i, UnityEngine.GameObject GO){
        battleMember[i].AttackEffectObject = GO.GetComponent<UISprite>();
        battleMember[i].AttackEffectObject.gameObject.SetActive(false);
    }
    public static void SetDamageEffectObject(int i, UnityEngine.GameObject GO){
        battleMember[i].DamageEffectObject = GO.GetComponent<UILabel>();
        battleMember[i].DamageEffectObject.gameObject.SetActive(false);
    }

    public static void ReloadGirlData(int girlId){
        battleMember[BattleMemberIds[girlId]].ReloadGirlData();
        totalPPSWithoutExCharacterCache = new BigInteger("0");
        SetExCharacterAttack();
    }
    
    /// <summary>
    /// Builds new members that have no sprite, effect or label bound. Example: if only girls 2 and
    /// 5 have a level, they become keys 1 and 2, and BattleMemberIds is {2:1, 5:2}.
    /// </summary>
    public static void ReloadAllGirlData(){
        battleMember = new Dictionary<int, BattleMember>();
        BattleMemberIds = new Dictionary<int, int>();

        int memberKey = 0;
        for(int i=1; i<=GirlSetting.GirlId.maxId; i++){
            if(UserData.GetGirlLevel(i) == 0){
                continue;
            }
            memberKey++;
            battleMember[memberKey] = new BattleMember(i);

            BattleMemberIds[i] = memberKey;
        }
        totalPPSWithoutExCharacterCache = new BigInteger("0");
        SetExCharacterAttack();
    }

    private static void SetExCharacterAttack(){
        foreach(KeyValuePair<int,BattleMember> val in battleMember){
            if(val.Value.IsExCharacter() == false){
                continue;
            }
            val.Value.SetExCharacterAttack(GetTotalPPSWithoutExCharacter());
        }
    }


    /// <summary>
    /// Each member gets a tap with a 0.01 s start delay; a member without an effect sprite ignores
    /// it.
    /// </summary>
    public static void SetTapAttack(){
        int tapAttackCount = 0;
        foreach(KeyValuePair<int,BattleMember> val in battleMember){
            val.Value.SetTapAttack(0.01f);
            tapAttackCount++;
        }
    }

    /// <summary>
    /// Each member then skips showing its next damage number, unless it starts a new attack effect
    /// first.
    /// </summary>
    public static void SetAntiOnlyDamageNumber(){
        foreach(KeyValuePair<int,BattleMember> val in battleMember){
            val.Value.antiOnlyDamageNumber = true;
        }
    }

    /// <summary>
    /// Only the flag is cleared. Queued stock, effect visibility and any held slot stay as they
    /// are, and a later SetTapAttack adds to the leftover stock.
    /// </summary>
    public static void CancelTapEffect(){
        foreach(KeyValuePair<int,BattleMember> val in battleMember){
            val.Value.tapAttackEnable = false;
        }
    }

    public static int Count{
             get{ return battleMember.Count; }
    }

    public static GirlSetting.RealGirlData GetBattleMemberRealGirlData(int key){
        return battleMember[key].realGirlData;
    }
}
