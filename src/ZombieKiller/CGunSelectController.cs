/*
 * Holds a coins controller that is created with every instance, so coinsController starts
 * non-null.
 */
using System;

namespace ZombieKiller
{
    [Serializable]
    public class CGunSelectController
    {
        public CCoinsController coinsController = new CCoinsController();
    }
}
