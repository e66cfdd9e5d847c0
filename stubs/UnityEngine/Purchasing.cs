// Stand-in for Unity's in-app purchasing: there is no store and no price list. Initialize answers
// at once with the builder's products, all available, with empty localized prices. Every
// purchase answers unpaid (OnPurchaseFailed, PaymentDeclined), unless a test's own call has set
// AcceptPaymentsForTests; then it calls ProcessPurchase with the product.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum InitializationFailureReason
    {
        PurchasingUnavailable
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController pController, IExtensionProvider pExtensions);
        void OnInitializeFailed(InitializationFailureReason pError);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs pEvent);
        void OnPurchaseFailed(Product pProduct, PurchaseFailureReason pReason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string pProductId);
    }

    public interface IExtensionProvider
    {
    }

    public interface IPurchasingModule
    {
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    /// <summary>A product's id in each store.</summary>
    public class IDs : IEnumerable
    {
        private readonly Dictionary<string, string> ids = new Dictionary<string, string>();

        public void Add(string pId, params string[] pStores)
        {
            foreach (string store in pStores)
                ids[store] = pId;
        }

        public IEnumerator GetEnumerator() => ids.GetEnumerator();
    }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; } = "";
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
        public bool availableToPurchase { get; internal set; }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string pId) => all.Find(p => p.definition.id == pId);
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product pProduct)
        {
            purchasedProduct = pProduct;
        }

        public Product purchasedProduct { get; }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        /// <summary>
        /// The modules are ignored; no store is chosen from them.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule pModule, params IPurchasingModule[] pModules) => new ConfigurationBuilder();

        /// <summary>
        /// pStoreIds is ignored, so a product is known by pId alone, whatever its store ids.
        /// </summary>
        public ConfigurationBuilder AddProduct(string pId, ProductType pType, IDs pStoreIds)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = pId, type = pType }, availableToPurchase = true });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static bool acceptPayments;

        public static void Initialize(IStoreListener pListener, ConfigurationBuilder pBuilder)
        {
            Store store = new Store(pListener, pBuilder.products);
            pListener.OnInitialized(store, store);
        }

        /// <summary>For tests only: the store's purchases are paid while this is set.</summary>
        public static void AcceptPaymentsForTests(bool pAccept) => acceptPayments = pAccept;

        private class Store : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener listener;

            public Store(IStoreListener pListener, ProductCollection pProducts)
            {
                listener = pListener;
                products = pProducts;
            }

            public ProductCollection products { get; }

            public void InitiatePurchase(string pProductId)
            {
                Product product = products.WithID(pProductId);
                if (acceptPayments)
                {
                    // The listener's result is ignored, so Pending has no effect here; in Unity it
                    // keeps the purchase open until ConfirmPendingPurchase.
                    listener.ProcessPurchase(new PurchaseEventArgs(product));
                    return;
                }
                Debug.Log("Store stand-in: purchase of " + pProductId + " refused, " + PurchaseFailureReason.PaymentDeclined);
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
