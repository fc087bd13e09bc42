// Stand-in for Unity IAP (UnityEngine.Purchasing) and the app store behind it: the store declines
// every purchase; only a test's own call sets Store.Pays.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
    }

    public enum PurchaseProcessingResult
    {
        Complete,
    }

    public enum PurchaseFailureReason
    {
        PaymentDeclined,
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class Product
    {
        public ProductDefinition definition;
    }

    public class ProductCollection
    {
        internal readonly List<Product> All = new List<Product>();

        public Product WithID(string id) => All.Find(p => p.definition.id == id);
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection Products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.All.Add(new Product { definition = new ProductDefinition { id = id } });
            return this;
        }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }

        void InitiatePurchase(Product product);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);

        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args);

        void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason);
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// OnInitialized is called before this returns, whereas Unity IAP initializes
        /// asynchronously and can call OnInitializeFailed, which this listener interface lacks.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Store store = new Store { Listener = listener, products = builder.Products };
            listener.OnInitialized(store, store);
        }
    }

    public class Store : IStoreController, IExtensionProvider
    {
        /// <summary>Whether the store takes the payment; false unless a test sets it.</summary>
        public static bool Pays;
        internal IStoreListener Listener;

        public ProductCollection products { get; internal set; }

        /// <summary>
        /// With Pays false, the purchase fails at once with PaymentDeclined and no store dialog; in
        /// Unity IAP the result comes later from the store.
        /// </summary>
        public void InitiatePurchase(Product product)
        {
            if (Pays)
                Listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
            else
                Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
