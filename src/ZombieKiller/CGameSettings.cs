using System;

namespace ZombieKiller
{
    /// <summary>
    /// The game's settings held by CZombieKiller.
    /// </summary>
    [Serializable]
    public class CGameSettings
    {
        public int maxDayRewardedVideo = 5;
    }
}
