using System;

namespace ZombieKiller
{
    /// <summary>
    /// The game's ad controller over the rewarded-video service.
    /// </summary>
    [Serializable]
    public class CAdController
    {
        public AdMobRewarded adMobRewarded = new AdMobRewarded();

        public bool IsRewardedVideoAvailable()
        {
            return adMobRewarded.IsLoaded();
        }

        public void ShowRewardedVideo(RewardedVideoSource pSource)
        {
            adMobRewarded.Show(pSource);
        }
    }
}
