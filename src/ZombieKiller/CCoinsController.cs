using System;
using SolvoTix;

namespace ZombieKiller
{
    /// <summary>
    /// Adds coins to the player's data and to the balancing statistics.
    /// </summary>
    [Serializable]
    public class CCoinsController
    {
        private CGameBalancing gameBalancing = new CGameBalancing();

        public void AddCoins(int pCoins)
        {
            CSingleton<CZombieKiller>.Instance.GetPlayerData().coins += pCoins;
            gameBalancing.AddCoins(pCoins);
        }

        /// <summary>
        /// The kind of addition changes nothing here yet: the coins are added as above.
        /// </summary>
        public void AddCoins(int pCoins, ETypeOfAddCoins pType)
        {
            AddCoins(pCoins);
        }
    }
}
