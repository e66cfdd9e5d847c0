using SolvoTix;

namespace ZombieKiller
{
    /// <summary>
    /// The game's main singleton: its settings, the ad controller, the player's data and its
    /// managers.
    /// </summary>
    public class CZombieKiller : CSingleton<CZombieKiller>
    {
        public CGameSettings settings = new CGameSettings();
        public CAdController adController = new CAdController();

        private CPlayerData playerData = new CPlayerData();

        public CShopItemDataManager ShopItemDataManager { get; private set; } = new CShopItemDataManager();

        public CPlayerData GetPlayerData()
        {
            return playerData;
        }
    }
}
