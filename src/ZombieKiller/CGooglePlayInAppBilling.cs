/*
 * Connects the game to Unity IAP, selling one no-ads product and five coin packs with separate
 * Google Play and Apple App Store ids. On mobile, Start registers the products and begins
 * asynchronous initialization, passing this component as the listener. When initialization
 * succeeds, OnInitialized stores the controller and extensions and replaces the default price
 * strings with localized prices from the store; the getters return these strings. The Buy methods
 * all go through BuyProductID, which starts a purchase only once the store is initialized.
 * ProcessPurchase then grants the rewards for each product id, logs analytics and always reports
 * the purchase as complete.
 */
using System;
using SolvoTix;
using UnityEngine;
using UnityEngine.Purchasing;

namespace ZombieKiller
{
    /// <summary>
    /// Unity calls Start on this MonoBehaviour, and UnityPurchasing calls the IStoreListener
    /// methods after Initialize or InitiatePurchase.
    /// </summary>
    public class CGooglePlayInAppBilling : MonoBehaviour, IStoreListener
    {
        /// <summary>
        /// These are the general product ids matched in ProcessPurchase and BuyProductID; the
        /// store-specific ids in InitializePurchasing are these names with a ".google_store" or
        /// ".ios" suffix.
        /// </summary>
        private const string NO_ADS_NAME = "no_ads";
        private const string NORMAL_PACK_FAKE_NAME = "normal_pack_full";
        private const string SMALL_PACK_NAME = "small_pack";
        private const string NORMAL_PACK_NAME = "normal_pack";
        private const string MONSTER_PACK_NAME = "monster_pack";
        private const string TOP_OFFER_PACK_NAME = "top_offer_pack";

        private IStoreController controller;
        private IExtensionProvider extensions;

        /// <summary>
        /// The getters return these defaults until OnInitialized overwrites them, and they never
        /// change if initialization fails or never runs.
        /// </summary>
        private string localizedPriceNoAds = "5.99 $";
        private string localizedPriceNormalFakeFullPack = "15.99 $";
        private string localizedPriceSmallPack = "1.99 $";
        private string localizedPriceNormalPack = "9.99 $";
        private string localizedPriceMonsterPack = "19.99 $";
        private string localizedPriceTopOfferPack = "5.99 $";

        private void Start()
        {
            // When IsMobile is false, purchasing is never initialized here, so every Buy call does
            // nothing and the prices keep their defaults.
            if (controller == null)
            {
                if (CSolvoTix.Platform.IsMobile())
                {
                    InitializePurchasing();
                }
            }
        }

        public void InitializePurchasing()
        {
            // Returns early once OnInitialized has stored both references, so a later call does
            // not register the products again.
            if (IsInitialized())
            {
                return;
            }

            // StandardPurchasingModule chooses the store backend for the current platform, and
            // that store picks its own id from each IDs set below.
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            // Add a product to sell / restore by way of its identifier, associating the general identifier
            // with its store-specific identifiers.
            builder.AddProduct(NO_ADS_NAME, ProductType.NonConsumable, new IDs
            {
                {"no_ads.google_store", GooglePlay.Name},
                {"no_ads.ios", AppleAppStore.Name}
            });
            // Consumable packs can be bought again and again, and every purchase reaches
            // ProcessPurchase; the NonConsumable no_ads product above is owned once.
            builder.AddProduct(SMALL_PACK_NAME, ProductType.Consumable, new IDs
            {
                {"small_pack.google_store", GooglePlay.Name},
                {"small_pack.ios", AppleAppStore.Name}
            });
            builder.AddProduct(NORMAL_PACK_NAME, ProductType.Consumable, new IDs
            {
                {"normal_pack.google_store", GooglePlay.Name},
                {"normal_pack.ios", AppleAppStore.Name}
            });
            builder.AddProduct(MONSTER_PACK_NAME, ProductType.Consumable, new IDs
            {
                {"monster_pack.google_store", GooglePlay.Name},
                {"monster_pack.ios", AppleAppStore.Name}
            });
            builder.AddProduct(TOP_OFFER_PACK_NAME, ProductType.Consumable, new IDs
            {
                {"top_offer_pack.google_store", GooglePlay.Name},
                {"top_offer_pack.ios", AppleAppStore.Name}
            });
            builder.AddProduct(NORMAL_PACK_FAKE_NAME, ProductType.Consumable, new IDs
            {
                {"normal_pack_full.google_store", GooglePlay.Name},
                {"normal_pack_full.ios", AppleAppStore.Name}
            });

            // Kick off the remainder of the set-up with an asynchrounous call, passing the configuration
            // and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
            UnityPurchasing.Initialize(this, builder);
        }

        /// <summary>
        /// Unity IAP calls this once all registered products have been fetched from the store. From
        /// then on IsInitialized is true.
        /// </summary>
        public void OnInitialized(IStoreController storeController, IExtensionProvider extensionProvider)
        {
            // Purchasing has succeeded initializing. Collect or identify data

            // Overall Purchasing system, configured with products for this application.
            controller = storeController;
            // Store specific subsystem, for accessing device-specific store features.
            extensions = extensionProvider;

            //get no ads product price
            localizedPriceNoAds = controller.products.WithID(NO_ADS_NAME).metadata.localizedPriceString;
            // Each price string is taken from store metadata and is already formatted for the
            // player's store region and currency.
            localizedPriceTopOfferPack = controller.products.WithID(TOP_OFFER_PACK_NAME).metadata.localizedPriceString;
            localizedPriceSmallPack = controller.products.WithID(SMALL_PACK_NAME).metadata.localizedPriceString;
            localizedPriceNormalPack = controller.products.WithID(NORMAL_PACK_NAME).metadata.localizedPriceString;
            localizedPriceMonsterPack = controller.products.WithID(MONSTER_PACK_NAME).metadata.localizedPriceString;
            localizedPriceNormalFakeFullPack = controller.products.WithID(NORMAL_PACK_FAKE_NAME).metadata.localizedPriceString;
        }

        /// <summary>
        /// If initialization fails, controller stays null, so IsInitialized stays false,
        /// BuyProductID does nothing and the default prices remain.
        /// </summary>
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            // Purchasing set-up has not succeeded.
            CDebug.Log("In-app component initialization failed: " +error);
        }

        /// <summary>
        /// The match uses the general definition id, not the store-specific one, and compares
        /// ordinally, so case must match exactly. The ids are distinct, so the order of the
        /// branches does not matter.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            // NO ADS PRODUCT
            if (string.Equals(e.purchasedProduct.definition.id, NO_ADS_NAME, StringComparison.Ordinal))
            {
                // The no_ads branch logs the offer with the player's current day and the
                // transaction; it grants nothing itself.
                CSingleton<CGoogleAnalytics>.Instance.LogBuyOffer(NO_ADS_NAME, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
                CSingleton<CGoogleAnalytics>.Instance.LogTransaction(e.purchasedProduct);
            }

            // TOP DEAL OFFER PACK
            else if (string.Equals(e.purchasedProduct.definition.id, TOP_OFFER_PACK_NAME, StringComparison.Ordinal))
            {
                // The top deal grants coins, then first aid kits, grenades and sniper ammo, with
                // every amount read from CConfigGame.
                CSingleton<CMainMenuController>.Instance.effectsManager.BuyTopDealEffect();
                CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.AddCoins(CScriptableSingleton<CConfigGame>.Instance.GetTopDealRewards(), ETypeOfAddCoins.TopDeal);
                
                CSingleton<CZombieKiller>.Instance.ShopItemDataManager.PurchaseShopItemsTopDeal(EShopItemID.FirstAidKid, CScriptableSingleton<CConfigGame>.Instance.GetTopDealFirstAidKits());
                CSingleton<CZombieKiller>.Instance.ShopItemDataManager.PurchaseShopItemsTopDeal(EShopItemID.Grenade, CScriptableSingleton<CConfigGame>.Instance.GetTopDealGrenades());
                CSingleton<CZombieKiller>.Instance.ShopItemDataManager.PurchaseShopItemsTopDeal(EShopItemID.SniperAmmo, CScriptableSingleton<CConfigGame>.Instance.GetTopDealSniperAmmo());

                CSingleton<CGoogleAnalytics>.Instance.LogBuyOffer(TOP_OFFER_PACK_NAME, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
                CSingleton<CGoogleAnalytics>.Instance.LogTransaction(e.purchasedProduct);
                
                // The top deal popup is closed only after all the rewards have been granted and
                // logged.
                CUITopDealMenu.OnTopDealPopUpClose();
            }

            // SMALL PACK
            else if (string.Equals(e.purchasedProduct.definition.id, SMALL_PACK_NAME, StringComparison.Ordinal))
            {
                // The packs use ETypeOfAddCoins.BuyFromShop, while the top deal above uses
                // ETypeOfAddCoins.TopDeal.
                CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.AddCoins(CScriptableSingleton<CConfigGame>.Instance.GetSmallPackRewards(), ETypeOfAddCoins.BuyFromShop);
                CSingleton<CMainMenuController>.Instance.effectsManager.BuySmallPackEffect();
                CSingleton<CGoogleAnalytics>.Instance.LogBuyOffer(SMALL_PACK_NAME, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
                CSingleton<CGoogleAnalytics>.Instance.LogTransaction(e.purchasedProduct);
            }

            // NORMAL PACK
            else if (string.Equals(e.purchasedProduct.definition.id, NORMAL_PACK_NAME, StringComparison.Ordinal))
            {
                CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.AddCoins(CScriptableSingleton<CConfigGame>.Instance.GetNormalPackRewards(), ETypeOfAddCoins.BuyFromShop);
                CSingleton<CMainMenuController>.Instance.effectsManager.BuyNormalPackEffect();
                CSingleton<CGoogleAnalytics>.Instance.LogBuyOffer(NORMAL_PACK_NAME, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
                CSingleton<CGoogleAnalytics>.Instance.LogTransaction(e.purchasedProduct);
            }

            // MONSTER PACK
            else if (string.Equals(e.purchasedProduct.definition.id, MONSTER_PACK_NAME, StringComparison.Ordinal))
            {
                CSingleton<CMainMenuController>.Instance.gunSelectController.coinsController.AddCoins(CScriptableSingleton<CConfigGame>.Instance.GetMonsterPackRewards(), ETypeOfAddCoins.BuyFromShop);
                CSingleton<CMainMenuController>.Instance.effectsManager.BuyMonsterPackEffect();
                CSingleton<CGoogleAnalytics>.Instance.LogBuyOffer(MONSTER_PACK_NAME, CSingleton<CZombieKiller>.Instance.GetPlayerData().GetDay());
                CSingleton<CGoogleAnalytics>.Instance.LogTransaction(e.purchasedProduct);
            }
            else
            {
            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch.
            return PurchaseProcessingResult.Complete;
        }

        /// <summary>
        /// A failed purchase is ignored: nothing is granted, logged or shown.
        /// </summary>
        public void OnPurchaseFailed(Product pProduct, PurchaseFailureReason pFailureReason)
        {
        }

        /// <summary>
        /// Each public Buy method passes one general id to BuyProductID, and the result arrives
        /// later in ProcessPurchase or OnPurchaseFailed.
        /// </summary>
        public void BuyNoAds()
        {
            BuyProductID(NO_ADS_NAME);
        }

        public void BuyTopOffer()
        {
            BuyProductID(TOP_OFFER_PACK_NAME);
        }

        public void BuySmallPack()
        {
            BuyProductID(SMALL_PACK_NAME);
        }

        public void BuyNormalPack()
        {
            BuyProductID(NORMAL_PACK_NAME);
        }

        public void BuyMonsterPack()
        {
            BuyProductID(MONSTER_PACK_NAME);
        }

        /// <summary>
        /// OnInitialized sets both references together, so this is false until the store has
        /// reported success.
        /// </summary>
        public bool IsInitialized()
        {
            return controller != null && extensions != null;
        }

        public string GetSmallPackageLocalizedPrice()
        {
            return localizedPriceSmallPack;
        }

        public string GetNormalPackageLocalizedPrice()
        {
            return localizedPriceNormalPack;
        }

        public string GetMonsterPackageLocalizedPrice()
        {
            return localizedPriceMonsterPack;
        }

        /// <summary>
        /// This returns the price of the normal_pack_full product.
        /// </summary>
        public string GetNormalPackageFullLocalizedPrice()
        {
            return localizedPriceNormalFakeFullPack;
        }

        /// <summary>
        /// Despite the "Full" in its name, this returns the top_offer_pack price.
        /// </summary>
        public string GetTopDealFullLocalizedPrice()
        {
            return localizedPriceTopOfferPack;
        }

        /// <summary>
        /// The request is silently dropped when the store is not initialized, when WithID finds no
        /// product, or when the product is not available to purchase.
        /// </summary>
        private void BuyProductID(string pProductId)
        {
            if (IsInitialized())
            {
                Product product = controller.products.WithID(pProductId);

                if (product != null && product.availableToPurchase)
                {
                    // InitiatePurchase takes the general id and opens the platform purchase flow;
                    // the result comes back asynchronously through the listener methods.
                    controller.InitiatePurchase(pProductId);
                }
                else
                {
                }
            }
        }
    }
}
