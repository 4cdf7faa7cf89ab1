using ScottGarland;
using UnityEngine;

/// <summary>
/// The enemy of the Top screen. Its HP is its max HP less the damage kept in UserData; a kill
/// pays out, then raises the flags TopScript.Loop acts on.
/// </summary>
public static class EnemyController
{
    public enum EnemyStatus
    {
        Normal,
        Appear,
        Dead,
    }

    private const float appearTime = 0.5f;
    private const float deathTime = 0.5f;
    private const float damageActionTime = 0.2f;

    public static EnemyStatus status = EnemyStatus.Normal;
    public static bool noMoreAttack = false;
    public static bool enemyDeathEnable = false;
    public static bool IsBoss = false;

    public static bool hpMeterRefrashFlag = false;
    public static bool dropGoldFlag = false;
    public static bool[] dropMaterialFlag = new bool[6];
    public static bool waitingNextEnemy = false;
    public static bool waitingStageClear = false;

    private static UITexture enemyTexture;
    private static Vector3 basePosition;
    private static StageSetting.EnemySettingBase enemy;
    private static StageSetting.treasureSetting treasure;
    private static float statusTime = 0;
    private static float damageActionLeftTime = 0;

    public static void SetEnemyObject(GameObject enemyObject)
    {
        enemyTexture = enemyObject.GetComponent<UITexture>();
        basePosition = enemyObject.transform.localPosition;
    }

    /// <summary>
    /// On entering Top: no attack block, animation or pending next enemy is kept from before.
    /// </summary>
    public static void ResetAll()
    {
        noMoreAttack = false;
        status = EnemyStatus.Normal;
        statusTime = 0;
        waitingNextEnemy = false;
        StopDamageAction();
        enemyTexture.alpha = 1f;
        enemyTexture.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    public static void StopDamageAction()
    {
        damageActionLeftTime = 0;
        enemyTexture.transform.localPosition = basePosition;
        enemyTexture.color = new Color(1f, 1f, 1f);
    }

    /// <summary>
    /// Hit reaction only: a short shake and red flash. The damage comes with AddDamage.
    /// </summary>
    public static void SetDamageAction()
    {
        if (status == EnemyStatus.Dead) return;
        damageActionLeftTime = damageActionTime;
    }

    public static void AddDamage(BigInteger damage)
    {
        // The damage itself is already in UserData; while the enemy dies or talks it is ignored.
        if (noMoreAttack || status == EnemyStatus.Dead) return;
        hpMeterRefrashFlag = true;
        if (!enemyDeathEnable || GetLeftHp() > 0) return;

        noMoreAttack = true;
        status = EnemyStatus.Dead;
        statusTime = deathTime;
        StopDamageAction();
        if (IsBoss)
        {
            // Nothing may read the playing stage between these two calls and StageClear.
            UserData.GetStageClearBonus();
            UserData.SetStageClear();
            PlayerPrefs.SetString("enemyMaxHp", string.Empty);
            waitingStageClear = true;
            return;
        }
        UserData.UpClearEnemyCount();
        UserData.GetEnemyTreasure(treasure);
        if (treasure != null && treasure.type == StageSetting.TreasureType.Gold)
        {
            dropGoldFlag = true;
        }
        else if (treasure != null && treasure.type != StageSetting.TreasureType.Empty)
        {
            // Material1..Material5 follow Gold in the enum, so Material n maps to slot n.
            dropMaterialFlag[(int)treasure.type - (int)StageSetting.TreasureType.Gold] = true;
        }
        PlayerPrefs.SetString("enemyMaxHp", string.Empty);
    }

    public static void SetNewEnemy(StageSetting.EnemySettingBase newEnemy)
    {
        SetEnemy(newEnemy);
        status = EnemyStatus.Normal;
        enemyTexture.alpha = 1f;
    }

    /// <summary>
    /// Fades the enemy in. Attacks are open again from the start; a boss intro started right after
    /// (TopScript.EventStart) blocks them until TalkEnd.
    /// </summary>
    public static void SetNewEnemyWidthAnimatin(StageSetting.EnemySettingBase newEnemy)
    {
        SetEnemy(newEnemy);
        noMoreAttack = false;
        status = EnemyStatus.Appear;
        statusTime = appearTime;
        enemyTexture.alpha = 0f;
    }

    private static void SetEnemy(StageSetting.EnemySettingBase newEnemy)
    {
        enemy = newEnemy;
        enemyTexture.mainTexture = Resources.Load("Scenes/Top/Images/Enemy/" + enemy.imageFileName) as Texture2D;
        enemyTexture.transform.localScale = new Vector3(1f, 1f, 1f);
        StopDamageAction();
        hpMeterRefrashFlag = true;
    }

    public static void SetTreasure(StageSetting.treasureSetting treasureSetting)
    {
        treasure = treasureSetting;
    }

    /// <summary>
    /// PlayerPrefs "enemyMaxHp" when recorded, else the enemy's own HP. Read on each call, because
    /// TopScript records it after SetNewEnemy.
    /// </summary>
    public static BigInteger GetMaxHp()
    {
        string maxHp = PlayerPrefs.GetString("enemyMaxHp", string.Empty);
        return maxHp == string.Empty ? enemy.hp : new BigInteger(maxHp);
    }

    public static BigInteger GetLeftHp()
    {
        return GetMaxHp() - UserData.GetDamage();
    }

    /// <summary>
    /// Left HP over max HP, 0 to 1, to four decimals.
    /// </summary>
    public static float GetHpPercent()
    {
        BigInteger maxHp = GetMaxHp();
        BigInteger leftHp = GetLeftHp();
        if (leftHp <= 0) return 0f;
        if (leftHp >= maxHp) return 1f;
        return float.Parse((leftHp * 10000 / maxHp).ToString()) / 10000f;
    }

    /// <summary>
    /// Per frame: the hit shake, the appear fade-in and the death fade-out, which ends in
    /// waitingNextEnemy for a normal enemy.
    /// </summary>
    public static void Loop()
    {
        if (damageActionLeftTime > 0)
        {
            damageActionLeftTime -= Time.deltaTime;
            if (damageActionLeftTime > 0)
            {
                enemyTexture.transform.localPosition = new Vector3(basePosition.x + Random.Range(-8f, 8f), basePosition.y + Random.Range(-4f, 4f), basePosition.z);
                enemyTexture.color = new Color(1f, 0.6f, 0.6f);
            }
            else
            {
                StopDamageAction();
            }
        }

        if (status == EnemyStatus.Normal) return;
        statusTime -= Time.deltaTime;
        float r = (statusTime > 0 ? statusTime : 0f) / (status == EnemyStatus.Dead ? deathTime : appearTime);
        if (status == EnemyStatus.Appear)
        {
            enemyTexture.alpha = 1f - r;
            if (statusTime <= 0) status = EnemyStatus.Normal;
            return;
        }
        enemyTexture.alpha = r;
        enemyTexture.transform.localScale = new Vector3(1f + (1f - r) * 0.2f, 1f + (1f - r) * 0.2f, 1f);
        if (statusTime > 0) return;
        // The boss already raised waitingStageClear on the kill; it stays faded out.
        status = EnemyStatus.Normal;
        if (!IsBoss) waitingNextEnemy = true;
    }
}
