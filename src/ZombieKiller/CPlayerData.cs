using System.Collections.Generic;
using SolvoTix;

namespace ZombieKiller
{
    /// <summary>
    /// The player's data; a new player starts with the configured start coins.
    /// </summary>
    public class CPlayerData
    {
        public int coins = CScriptableSingleton<CConfigGame>.Instance.GetStartCoins();
        public int day = 1;
        public Dictionary<EShopItemID, int> shopItems = new Dictionary<EShopItemID, int>();

        public int GetDay()
        {
            return day;
        }
    }
}
