/*
 * Tests in-app purchases through CGooglePlayInAppBilling in the menu scene. The constructor builds
 * the scene, finds the billing object and runs one frame, after which the billing reports itself
 * initialized. Each purchase runs with payments either declined, which is the default, or accepted
 * for a single call through BuyPaid. Paid packs add their configured coins, show their effect
 * object and log BuyOffer and Transaction hits. Declined purchases change nothing and log
 * PaymentDeclined.
 */
using System;
using System.Collections.Generic;
using Example;
using SolvoTix;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using ZombieKiller;

namespace Tests
{
    public class StoreTests : EngineTest
    {
        private readonly CGooglePlayInAppBilling billing;

        public StoreTests()
        {
            MenuScene.Build();
            billing = GameObject.Find("CGooglePlayInAppBilling").GetComponent<CGooglePlayInAppBilling>();
            EngineHost.RunFrame();
        }

        private static int Coins => CSingleton<CZombieKiller>.Instance.GetPlayerData().coins;

        private static List<string> Hits => CSingleton<CGoogleAnalytics>.Instance.GetComponent<GoogleAnalyticsV4>().hits;

        private static CConfigGame Config => CScriptableSingleton<CConfigGame>.Instance;

        /// <summary>
        /// Payments are accepted only for this one call and switched off again in finally, so a
        /// throwing buy can't leave later purchases paid.
        /// </summary>
        private void BuyPaid(Action pBuy)
        {
            UnityPurchasing.AcceptPaymentsForTests(true);
            try
            {
                pBuy();
            }
            finally
            {
                UnityPurchasing.AcceptPaymentsForTests(false);
            }
        }

        [Fact]
        public void StoreStartsOnlyOnMobile()
        {
            Assert.True(billing.IsInitialized());
            // The store stand-in has no price list.
            Assert.Equal("", billing.GetSmallPackageLocalizedPrice());

            // After Reset, on LinuxPlayer, a new billing object stays uninitialized and reports
            // 1.99 $ instead of an empty price.
            EngineHost.Reset();
            Application.platform = RuntimePlatform.LinuxPlayer;
            CGooglePlayInAppBilling desktop = new GameObject("Billing", typeof(CGooglePlayInAppBilling)).GetComponent<CGooglePlayInAppBilling>();
            EngineHost.RunFrame();
            Assert.False(desktop.IsInitialized());
            Assert.Equal("1.99 $", desktop.GetSmallPackageLocalizedPrice());
        }

        [Fact]
        public void UnpaidPurchaseGrantsNothing()
        {
            int before = Coins;
            // Both buys are declined by default, so no coins, shop items or hits should follow.
            billing.BuySmallPack();
            billing.BuyTopOffer();
            Assert.Equal(before, Coins);
            Assert.Empty(CSingleton<CZombieKiller>.Instance.GetPlayerData().shopItems);
            Assert.Empty(Hits);
            Assert.Contains(logs, l => l.message.Contains("PaymentDeclined"));
        }

        [Fact]
        public void PaidPacksAddTheirCoinsWithTheirEffect()
        {
            // Each entry pairs a buy call with its configured coin reward, the effect object it
            // shows and the offer name used in its hits.
            var packs = new (Action buy, int coins, string effect, string offer)[]
            {
                (billing.BuySmallPack, Config.GetSmallPackRewards(), "buySmallPackEffect", "small_pack"),
                (billing.BuyNormalPack, Config.GetNormalPackRewards(), "buyNormalPackEffect", "normal_pack"),
                (billing.BuyMonsterPack, Config.GetMonsterPackRewards(), "buyMonsterPackEffect", "monster_pack"),
            };
            foreach (var pack in packs)
            {
                int before = Coins;
                BuyPaid(pack.buy);
                Assert.Equal(before + pack.coins, Coins);
                Assert.True(GameObject.Find(pack.effect).activeSelf);
                // The BuyOffer hit carries 1 as its label, while the Transaction hit has none.
                Assert.Contains("event BuyOffer / " + pack.offer + " / 1 / 0", Hits);
                Assert.Contains("event Transaction / " + pack.offer + " /  / 0", Hits);
            }
        }

        [Fact]
        public void PaidTopDealAddsCoinsItemsAndClosesPopUp()
        {
            // A pop-up object that the paid top deal is expected to deactivate.
            GameObject popUp = new GameObject("OpenTopDealPopUp", typeof(CUITopDealMenu));
            int before = Coins;
            BuyPaid(billing.BuyTopOffer);
            Assert.Equal(before + Config.GetTopDealRewards(), Coins);
            Dictionary<EShopItemID, int> items = CSingleton<CZombieKiller>.Instance.GetPlayerData().shopItems;
            // The top deal adds first aid kits, grenades and sniper ammo in the amounts set in
            // CConfigGame.
            Assert.Equal(Config.GetTopDealFirstAidKits(), items[EShopItemID.FirstAidKid]);
            Assert.Equal(Config.GetTopDealGrenades(), items[EShopItemID.Grenade]);
            Assert.Equal(Config.GetTopDealSniperAmmo(), items[EShopItemID.SniperAmmo]);
            Assert.True(GameObject.Find("buyTopDealEffect").activeSelf);
            Assert.False(popUp.activeSelf);
            // Only BuyOffer is checked here, not Transaction.
            Assert.Contains("event BuyOffer / top_offer_pack / 1 / 0", Hits);
        }

        [Fact]
        public void PaidNoAdsOnlyLogsTheOffer()
        {
            int before = Coins;
            BuyPaid(billing.BuyNoAds);
            Assert.Equal(before, Coins);
            // No Ads grants no coins, and these two hits are the only ones, in this order.
            Assert.Equal(new[] { "event BuyOffer / no_ads / 1 / 0", "event Transaction / no_ads /  / 0" }, Hits);
        }
    }
}
