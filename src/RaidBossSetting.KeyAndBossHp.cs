/// <summary>
/// The API key and the boss HP table. The game server stand-in (stubs/GameServer) compiles this
/// file too, so both sides use the same key and the same boss HP.
/// </summary>
public partial class RaidBossSetting
{
    const string API_KEY = "raidboss-api-key";

    /// <summary>
    /// Levels 0 to 1500: levels 0 and 1 have 100000 HP and each further level 10% more, so level
    /// 50 has about 10 million and level 1500 about 10^67.
    /// </summary>
    static void InitializeBossMaxHpData()
    {
        System.Numerics.BigInteger hp = 100000;
        for (int level = 0; level <= 1500; level++)
        {
            if (level >= 2)
            {
                hp = hp * 11 / 10;
            }
            bossMaxHpData[level] = hp.ToString();
        }
    }
}
