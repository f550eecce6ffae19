// Stand-in for UnityEngine.Purchasing (Unity IAP): the billing service. Initialize hands the listener, at once, a
// controller holding the products the builder was given. A purchase answers unpaid (OnPurchaseFailed) unless a
// test has set UnityPurchasing.StandInPays, in which case ProcessPurchase receives the product with a fresh receipt.
// Nothing is charged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Keeps the listener callbacks and product lookup that Unity IAP offers, with fixed answers
    /// where a real store would supply them: the store ids given to AddProduct are ignored,
    /// availableToPurchase is always true, and appReceipt is always empty.
    /// </summary>
    public enum ProductType { Consumable = 0 }
    public enum PurchaseProcessingResult { Complete = 0 }
    public enum PurchaseFailureReason { ProductUnavailable = 2, PaymentDeclined = 5 }
    public enum InitializationFailureReason { NoProductsAvailable = 1 }

    public interface IPurchasingModule { }
    public interface IExtensionProvider { }
    public interface IStoreConfiguration { }

    public interface IAppleConfiguration : IStoreConfiguration
    {
        string appReceipt { get; }
        bool canMakePayments { get; }
    }

    public interface IMicrosoftConfiguration : IStoreConfiguration
    {
        bool useMockBillingSystem { get; set; }
    }

    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product, string payload);
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();
        public static StandardPurchasingModule Instance() { return s_Instance; }
    }

    /// <summary>Store-specific ids of one product: store name to id.</summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> m_Dic = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores)
                m_Dic[store] = id;
        }

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return m_Dic.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }

        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get { return true; } }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }
        public string receipt { get; internal set; }
        public string transactionID { get; internal set; }
    }

    public class ProductCollection
    {
        private readonly List<Product> m_Products;

        internal ProductCollection(IEnumerable<Product> products) { m_Products = products.ToList(); }

        /// <summary>The product with that id, or null.</summary>
        public Product WithID(string id) { return m_Products.FirstOrDefault(p => p.definition.id == id); }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

        public Product purchasedProduct { get; private set; }
    }

    public class ConfigurationBuilder
    {
        private readonly StandInStore m_Config = new StandInStore();
        private readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        /// <summary>
        /// The modules passed in are ignored here; in Unity IAP they supply the stores that the
        /// builder configures.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) { return new ConfigurationBuilder(); }

        public ICollection<ProductDefinition> products { get { return m_Products; } }

        /// <summary>A product already added under the same id is kept as it was.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            if (!m_Products.Any(p => p.id == id))
                m_Products.Add(new ProductDefinition(id, type));
            return this;
        }

        /// <summary>The store settings; the stand-in store answers every configuration type.</summary>
        public T Configure<T>() where T : IStoreConfiguration { return (T)(IStoreConfiguration)m_Config; }

        private class StandInStore : IAppleConfiguration, IMicrosoftConfiguration
        {
            public string appReceipt { get { return string.Empty; } }
            /// <summary>
            /// Always true here; on Apple devices Unity IAP reports whether the device allows
            /// payments.
            /// </summary>
            public bool canMakePayments { get { return true; } }
            /// <summary>
            /// Only stored, so setting it changes nothing here; in Unity IAP it switches the
            /// Windows store to its mock billing.
            /// </summary>
            public bool useMockBillingSystem { get; set; }
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>
        /// False (the default): every purchase answers unpaid. Only a test sets it to true, to have purchases paid.
        /// </summary>
        public static bool StandInPays { get; set; }

        /// <summary>Answers at once: OnInitialized with the builder's products, or OnInitializeFailed when there are none.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.products.Count == 0)
            {
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var controller = new StandInController(listener, builder.products.Select(d => new Product(d)));
            listener.OnInitialized(controller, controller);
        }

        private class StandInController : IStoreController, IExtensionProvider
        {
            private readonly IStoreListener m_Listener;

            public StandInController(IStoreListener listener, IEnumerable<Product> products)
            {
                m_Listener = listener;
                this.products = new ProductCollection(products);
            }

            public ProductCollection products { get; private set; }

            /// <summary>Answers at once, on the caller's thread.</summary>
            public void InitiatePurchase(Product product, string payload)
            {
                if (product == null || products.WithID(product.definition.id) != product)
                {
                    Debug.Log("[UnityPurchasing] InitiatePurchase: unknown product");
                    m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (!StandInPays)
                {
                    Debug.Log("[UnityPurchasing] InitiatePurchase " + product.definition.id + ": unpaid");
                    m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                product.transactionID = Guid.NewGuid().ToString("N");
                product.receipt = "{\"Store\":\"StandIn\",\"TransactionID\":\"" + product.transactionID + "\",\"Payload\":\"" + (payload ?? string.Empty).Replace("\"", "\\\"") + "\"}";
                Debug.Log("[UnityPurchasing] InitiatePurchase " + product.definition.id + ": paid, " + product.transactionID);
                // The PurchaseProcessingResult that ProcessPurchase returns is ignored; Unity IAP
                // uses it to decide whether to finish the transaction.
                m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }
    }
}
