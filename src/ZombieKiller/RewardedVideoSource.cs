namespace ZombieKiller
{
    /// <summary>
    /// The screen that asked for a rewarded video.
    /// </summary>
    public enum RewardedVideoSource
    {
        GunSelectCoinsForVideo
    }
}
