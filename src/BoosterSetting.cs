using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 魔法少女達のブースター設定
/// 
/// ブースター画像やブースター説明文など
/// </summary>
public class BoosterSetting {

	///<summary> 効果の種類 </summary>
	public enum BoosterEffectiveType {
		///<summary> 全体攻撃力アップ </summary>
		AllAttack,
		///<summary> 個別の少女の攻撃力アップ </summary>
		GirlAttack,
		///<summary> 進化時の値を変える </summary>
		GirlEvolution
	};

    /// <summary>
    /// ブースター情報単体のクラス
    /// </summary>
	public class BoosterSettingBase {
		///<summary> ブースターのID </summary>
        public int id;

        ///<summary> ブースターの名前 </summary>
        public string name;

        ///<summary> ブースターの説明文 </summary>
        public string body;

        ///<summary> ブースターのアイコン </summary>
        public string iconFile;

        ///<summary> 進化第一必要素材のID </summary>
        public int needMaterial1Number;

        ///<summary> 進化第一素材の必要個数 </summary>
        public int needMaterial1Count;

        ///<summary> 進化第二必要素材のID </summary>
        public int needMaterial2Number;

        ///<summary> 進化第二素材の必要個数 </summary>
        public int needMaterial2Count;

        ///<summary> ブースターの効果の種類 </summary>
        public BoosterEffectiveType effectiveType;

        ///<summary> ブースターの効果値 </summary>
        public int effective;

        ///<summary> この効果を適応させる対象の少女ID </summary>
        public int targetGirlId;

        ///<summary> ブースターを使用可能になるステージを通過しているか </summary>
        public int conditionStage;

        ///<summary> ゲーム終了数条件 </summary>
        public int conditionGameClearCount;

        ///<summary> ブースター画面上でのソート </summary>
        public int sort;
    }

    /// <summary>
    /// Each key must equal the entry's id field. Fields left unset default to 0, so entry 1 has no
    /// second material, no stage or clear-count condition, and an empty body.
    /// </summary>
    private static Dictionary<int, BoosterSettingBase> boosterSetting = new Dictionary<int, BoosterSettingBase>{
        { 1, new BoosterSettingBase{
            id = 1,
            name = "魔法少女サクラ10%UP",
            body = string.Empty,
            iconFile = "Icon_girl1",
            needMaterial1Number = 1,
            needMaterial1Count = 1,
            effectiveType = BoosterEffectiveType.GirlAttack,
            effective = 10,
            targetGirlId = GirlSetting.GirlId.Hat01,
            sort = 1000010
        } }
    };

    /// <summary>
    /// ブースターの全情報を取得する
    /// </summary>
    /// <returns>key:boosterId value:BoosterSettingBase</returns>
    public static Dictionary<int, BoosterSettingBase> GetBoosterList(){
        // This returns the live table itself, not a copy, so any change a caller makes to it
        // alters the booster data for every other caller.
        return boosterSetting;
    }

    /// <summary>
    /// ブースターの情報を取得する
    /// </summary>
    /// <returns>ブースター情報</returns>
    public static BoosterSettingBase GetBoosterSetting( int boosterId ){
        // The indexer throws KeyNotFoundException for an unregistered boosterId rather than
        // returning null. Callers need an ID taken from GetBoosterList or must check the ID first.
        return boosterSetting[ boosterId ];
    }
}
