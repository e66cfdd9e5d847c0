using SolvoTix;

namespace ZombieKiller
{
    /// <summary>
    /// The game's main singleton: its settings, the ad controller and the player's data.
    /// </summary>
    public class CZombieKiller : CSingleton<CZombieKiller>
    {
        public CGameSettings settings = new CGameSettings();
        public CAdController adController = new CAdController();

        private CPlayerData playerData = new CPlayerData();

        public CPlayerData GetPlayerData()
        {
            return playerData;
        }
    }
}
