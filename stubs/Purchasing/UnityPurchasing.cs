// Stand-in for Unity IAP, a billing service like the editor's fake store: Initialize answers
// OnInitialized at once with the builder's products, each priced "$0.01"; every purchase answers
// unpaid (OnPurchaseFailed with PaymentDeclined). ProcessPurchase is only ever called by a test.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    /// <summary>
    /// This stub has only Complete; Unity IAP also has Pending, for a purchase that the app
    /// confirms later.
    /// </summary>
    public enum PurchaseProcessingResult { Complete }

    /// <summary>
    /// PaymentDeclined is the only reason this stub reports. Unity IAP has more, such as
    /// UserCancelled.
    /// </summary>
    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);
        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public static class AppleAppStore
    {
        public const string Name = "AppleAppStore";
    }

    public class IDs : IEnumerable
    {
        private readonly Dictionary<string, string> _storeIds = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (string store in stores)
            {
                _storeIds[store] = id;
            }
        }

        public IEnumerator GetEnumerator()
        {
            return _storeIds.GetEnumerator();
        }
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly List<string> productIds = new List<string>();

        /// <summary>
        /// The module argument is ignored in this stub.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        /// <summary>
        /// Only the id is kept in this stub; type and storeIDs are ignored. Unity IAP records both
        /// in the product definition.
        /// </summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            productIds.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new PurchasingManager(listener);
            foreach (string id in builder.productIds)
            {
                controller.products.all.Add(new Product
                {
                    definition = new ProductDefinition { id = id },
                    metadata = new ProductMetadata { localizedPriceString = "$0.01" }
                });
            }
            listener.OnInitialized(controller, controller);
        }
    }

    internal class PurchasingManager : IStoreController, IExtensionProvider
    {
        private readonly IStoreListener _listener;

        public PurchasingManager(IStoreListener listener)
        {
            _listener = listener;
            products = new ProductCollection();
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(string productId)
        {
            _listener.OnPurchaseFailed(products.WithID(productId), PurchaseFailureReason.PaymentDeclined);
        }
    }
}
