/*
 * Tests the free money button of the menu scene. Once its wait ends, the button pulses and becomes
 * clickable. A click plays a rewarded video that adds 100 coins, shows an effect and records a
 * save entry, after which the button stops listening. The save entry holds three parts split by
 * '|'. The tests write the entry directly to check the day limit and the dropping of an earlier
 * day's entry.
 */
using System;
using Example;
using SolvoTix;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using ZombieKiller;

namespace Tests
{
    public class FreeMoneyTests : EngineTest
    {
        /// <summary>
        /// Per these tests, the last part of the stored value counts today's videos: 5 blocks the
        /// button, 4 does not, and one click writes 1.
        /// </summary>
        private const string SaveKey = "gunSelectRewAds";

        private static int Coins => CSingleton<CZombieKiller>.Instance.GetPlayerData().coins;

        [Fact]
        public void RewardedVideoGivesCoinsOnce()
        {
            CFreeMoneyButton freeMoney = MenuScene.Build();
            Assert.Equal("100", GameObject.Find("RewardText").GetComponent<Text>().text);
            // WaitForButton(61) is enough for a free button; the day-limit test passes 121 and
            // still sees the button stay off.
            Assert.True(MenuScene.WaitForButton(freeMoney, 61));
            Assert.True(freeMoney.GetComponent<CScaleAnimationComponent>().ActivatedPulse());
            int before = Coins;

            freeMoney.OnClickFreeMoneyButton();
            Assert.Equal(before + 100, Coins);
            // The coins also count toward the balancing total stored under
            // GameBalancingCompleteCoins.
            Assert.Equal(100, PlayerPrefs.GetInt("GameBalancingCompleteCoins", 0));
            // One video so far today, so the stored count ends in 1.
            Assert.Matches(@"^1\|.+\|1$", PlayerPrefs.GetString(SaveKey, ""));
            Assert.True(GameObject.Find("bonusForVideoEffect").activeSelf);
            Assert.False(freeMoney.GetComponent<Button>().IsInteractable());
            Assert.False(freeMoney.GetComponent<CScaleAnimationComponent>().ActivatedPulse());

            // Unsubscribed: a later video of the same source gives nothing here.
            CSingleton<CZombieKiller>.Instance.adController.ShowRewardedVideo(RewardedVideoSource.GunSelectCoinsForVideo);
            // Coins stay the same, so the button's reward handler was removed after the first
            // video.
            Assert.Equal(before + 100, Coins);
        }

        [Fact]
        public void VideoOfAnotherSourceChangesNothing()
        {
            CFreeMoneyButton freeMoney = MenuScene.Build();
            AdMobRewarded ads = CSingleton<CZombieKiller>.Instance.adController.adMobRewarded;
            int before = Coins;
            bool shown = false;
            // Before the button's own video, another screen's video plays while it listens.
            ads.OnRewardVideoRewarded += (provider, source) =>
            {
                // The flag makes the handler act only on the first reward event, so the nested
                // Show below doesn't re-enter it.
                if (shown)
                    return;
                shown = true;
                ads.Show((RewardedVideoSource)1);
                // The other source's video must change neither the coins nor the save entry.
                Assert.Equal(before, Coins);
                Assert.False(PlayerPrefs.HasKey(SaveKey));
            };
            freeMoney.OnClickFreeMoneyButton();
            // The button's own video still pays, once.
            Assert.Equal(before + 100, Coins);
        }

        [Fact]
        public void DayLimitKeepsButtonOff()
        {
            // A count of 5 today keeps the button off even after 121; a count of 4 leaves it free
            // after 61.
            PlayerPrefs.SetString(SaveKey, "1|" + DateTime.Now + "|5");
            CFreeMoneyButton freeMoney = MenuScene.Build();
            Assert.False(MenuScene.WaitForButton(freeMoney, 121));

            PlayerPrefs.SetString(SaveKey, "1|" + DateTime.Now + "|4");
            // The second build reads the count of 4 written just before it.
            EngineHost.Reset();
            Assert.True(MenuScene.WaitForButton(MenuScene.Build(), 61));
        }

        [Fact]
        public void CountOfEarlierDayIsDroppedOnWake()
        {
            // An entry from yesterday is deleted as soon as the button wakes, and the button then
            // becomes ready as usual.
            PlayerPrefs.SetString(SaveKey, "1|" + DateTime.Now.AddDays(-1) + "|5");
            CFreeMoneyButton freeMoney = MenuScene.Build();
            Assert.False(PlayerPrefs.HasKey(SaveKey));
            Assert.True(MenuScene.WaitForButton(freeMoney, 61));
        }
    }
}
