using SolvoTix;

namespace ZombieKiller
{
    /// <summary>
    /// The player's data; a new player starts with the configured start coins.
    /// </summary>
    public class CPlayerData
    {
        public int coins = CScriptableSingleton<CConfigGame>.Instance.GetStartCoins();
    }
}
