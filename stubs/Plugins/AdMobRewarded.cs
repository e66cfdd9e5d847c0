// Stand-in for the rewarded-video ad service: no ads are fetched; a video is always loaded, and
// Show plays it at once: it raises Rewarded, then Closed, for the source it was shown for.
using System;
using UnityEngine;
using ZombieKiller;

public class AdMobRewarded
{
    public enum AdProvider
    {
        AdMob
    }

    public event Action<AdProvider, RewardedVideoSource> OnRewardVideoRewarded;
    public event Action<AdProvider, RewardedVideoSource> OnRewardVideoClosed;
#pragma warning disable CS0067 // the stand-in's videos never fail
    public event Action<AdProvider, RewardedVideoSource> OnRewardVideoFailed;
#pragma warning restore CS0067

    public bool IsLoaded() => true;

    public void Show(RewardedVideoSource pSource)
    {
        Debug.Log("Ad stand-in: rewarded video played for " + pSource);
        OnRewardVideoRewarded?.Invoke(AdProvider.AdMob, pSource);
        OnRewardVideoClosed?.Invoke(AdProvider.AdMob, pSource);
    }
}
