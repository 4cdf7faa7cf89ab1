/*
 * Holds a static table of attack effects, keyed by effect id, where each entry names a sprite
 * atlas, a frame count and a sound file name. It also holds one frame time shared by all effects
 * and a helper that picks a random on-screen offset. The table and the frame time are built when
 * the type is first used. Nothing here loads or plays anything: callers look up an entry by key,
 * read its fields and may ask for an offset. The key does not always match the sound name, so the
 * two must be read separately.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 攻撃時のエフェクト設定クラス
/// 
/// エフェクト画像とSEの設定
/// </summary>
public class AttackEffectSetting {

    /// <summary>
    /// Is the only timing value for effects, since EffectSettingBase has no timing field of its
    /// own, so all entries share it. It is a public mutable static, so assigning it anywhere
    /// changes it for every reader of this class from then on.
    /// </summary>
    public static float frameTime = 0.04f;

    /// <summary>
    /// Maps an effect id to its atlas, frame count and sound. Entries use one of two atlases,
    /// AttackEffect1Texture or AttackEffect2Texture, and frame counts range from 5 to 13. The sound
    /// name is not always derived from the key. For example, beamSaber02 plays beamSaber01, and
    /// pikoHammer01 plays picohammer01, which differs from its key in letter case. Keys use the
    /// default comparer, so lookups are case-sensitive. A lookup by indexer with a key that is not
    /// present throws KeyNotFoundException. The initializer calls Add for each entry, so a repeated
    /// key would throw while the type initializes. The field is public and mutable, and its values
    /// are shared class instances, so editing an entry changes it for every caller.
    /// </summary>
    public static Dictionary<string, EffectSettingBase> effectSetting = new Dictionary<string, EffectSettingBase>{
        {
            "sword01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "sword01"
            }
        },{
            "fire01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "fire01"
            }
        },{
            "pikoHammer01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "picohammer01"
            }
        },{
            "fork01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "fork01"
            }
        },{
            "twinGun01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "twinGun01"
            }
        },{
            "explosion01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "explosion01"
            }
        },{
            "hammer01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "hammer01"
            }
        },{
            "thunder01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "thunder01"
            }
        },{
            "bombard01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "bombard01"
            }
        },{
            "kama01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "kama01"
            }
        },{
            "souken01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "souken01"
            }
        },{
            "sword02", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "sword02"
            }
        },{
            "spear01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "spear01"
            }
        },{
            "cage01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "cage01"
            }
        },{
            "egg01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 6,
                soundFileName = "egg01"
            }
        },{
            "nail01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "nail01"
            }
        },{
            "carrot01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 7,
                soundFileName = "carrot01"
            }
        },{
            "spear02", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "spear02"
            }
        },{
            "bazooka01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 8,
                soundFileName = "bazooka01"
            }
        },{
            "fire02", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 6,
                soundFileName = "fire02"
            }
        },{
            "magical01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 13,
                soundFileName = "magical01"
            }
        },{
            "beamSaber01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 6,
                soundFileName = "beamSaber01"
            }
        },{
            "beamSaber02", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 6,
                soundFileName = "beamSaber01"
            }
        },{
            "sword03", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 6,
                soundFileName = "sword03"
            }
        },{
            "houcho01", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "houcho01"
            }
        },{
            "sword04", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 10,
                soundFileName = "sword04"
            }
        },{
            "orange", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 9,
                soundFileName = "orange"
            }
        },{
            "suica", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 9,
                soundFileName = "suica"
            }
        },{
            "enomoto_su", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 6,
                soundFileName = "enomoto_su"
            }
        },{
            "melon", new EffectSettingBase{
                atlasName = "AttackEffect2Texture",
                frameCount = 13,
                soundFileName = "melon"
            }
        },{
            "kyouka_su", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 7,
                soundFileName = "hammer01"
            }
        },{
            "darkalice", new EffectSettingBase{
                atlasName = "AttackEffect2Texture",
                frameCount = 8,
                soundFileName = "darkalice"
            }
        },{
            "flyingCard", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 11,
                soundFileName = "flyingCard"
            }
        },{
            "hasami", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 5,
                soundFileName = "hasami"
            }
        },{
            "sword5", new EffectSettingBase{
                atlasName = "AttackEffect1Texture",
                frameCount = 6,
                soundFileName = "sword5"
            }
        },{
            "beron", new EffectSettingBase{
                atlasName = "AttackEffect2Texture",
                frameCount = 8,
                soundFileName = "beron"
            }
        },{
            "fire3", new EffectSettingBase{
                atlasName = "AttackEffect2Texture",
                frameCount = 8,
                soundFileName = "fire3"
            }
        },{
            "fire4", new EffectSettingBase{
                atlasName = "AttackEffect2Texture",
                frameCount = 8,
                soundFileName = "fire4"
            }
        },{
            "sword6", new EffectSettingBase{
                atlasName = "AttackEffect2Texture",
                frameCount = 6,
                soundFileName = "sword6"
            }
        }
    };

    /// <summary>
    /// エフェクト設定クラス
    /// </summary>
    public class EffectSettingBase {
        ///<summary>エフェクト画像のアトラス名</summary>
        public string atlasName;
        ///<summary>エフェクト画像のフレーム数</summary>
        public int frameCount;
        ///<summary>エフェクトを出す時に鳴らすSEのファイル名</summary>
        public string soundFileName;
    }

    /// <summary>
    /// 画面上でのエフェクト発生時のオフセットを決める
    /// 
    /// 上下左右±100Pixelまでの間でランダムで決める
    /// </summary>
    /// <returns>オフセット値</returns>
    public static Vector3 GetRandomPosition() {
        // Both arguments are int literals, so this calls the int overload of
        // UnityEngine.Random.Range, whose upper bound is exclusive. The result is a whole number
        // from -100 to 99, which is then widened to float. For example, x can be -100.0 or 99.0
        // but never 100.0, and never a fraction such as 42.5.
        float x = Random.Range( -100, 100 );
        // Drawn independently of x with the same int overload and the same -100 to 99 whole-number
        // range, so any of the 200 × 200 integer offsets can occur.
        float y = Random.Range( -100, 100 );
        // z is fixed at 0, so the offset only moves the effect in the screen plane. A draw of x =
        // 37 and y = -100, for instance, returns (37, -100, 0).
        return new Vector3( x, y, 0 );
    }
}
