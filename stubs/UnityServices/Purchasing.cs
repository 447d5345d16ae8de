// Stand-in for Unity IAP (UnityEngine.Purchasing): a store that lists the registered products with
// a price and answers every purchase as unpaid, unless a test's own call makes the next one paid.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Kind of product.
    /// </summary>
    public enum ProductType
    {
        Consumable
    }

    /// <summary>
    /// Why a purchase failed.
    /// </summary>
    public enum PurchaseFailureReason
    {
        PaymentDeclined
    }

    /// <summary>
    /// Why initialization failed.
    /// </summary>
    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    /// <summary>
    /// What the listener did with a purchase.
    /// </summary>
    public enum PurchaseProcessingResult
    {
        Complete
    }

    /// <summary>
    /// Store-specific extensions.
    /// </summary>
    public interface IExtensionProvider
    {
    }

    /// <summary>
    /// The initialized store.
    /// </summary>
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    /// <summary>
    /// Hears the store's results.
    /// </summary>
    public interface IStoreListener
    {
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
    }

    /// <summary>
    /// A product's ids and type.
    /// </summary>
    public class ProductDefinition
    {
        public string id { get; internal set; }
        public string storeSpecificId { get; internal set; }
        public ProductType type { get; internal set; }
    }

    /// <summary>
    /// A product's price as the store shows it.
    /// </summary>
    public class ProductMetadata
    {
        public string localizedPriceString { get; internal set; }
        public decimal localizedPrice { get; internal set; }
        public string isoCurrencyCode { get; internal set; }
    }

    /// <summary>
    /// A product of the store; receipt is set once it is bought.
    /// </summary>
    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public ProductMetadata metadata { get; internal set; }
        public bool availableToPurchase { get; internal set; }
        public string receipt { get; internal set; }
    }

    /// <summary>
    /// The store's products.
    /// </summary>
    public class ProductCollection
    {
        internal readonly List<Product> All = new List<Product>();

        public Product WithID(string id) => All.Find(p => p.definition.id == id);
    }

    /// <summary>
    /// A purchase to process.
    /// </summary>
    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }

        public Product purchasedProduct { get; private set; }
    }

    /// <summary>
    /// A store module.
    /// </summary>
    public interface IPurchasingModule
    {
    }

    /// <summary>
    /// The default module.
    /// </summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    /// <summary>
    /// Store name for IDs.
    /// </summary>
    public class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    /// <summary>
    /// A product's id per store.
    /// </summary>
    public class IDs : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> _ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores)
            {
                _ids[store] = id;
            }
        }

        internal string For(string store) => _ids.TryGetValue(store, out var id) ? id : null;

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator() => _ids.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The products to register.
    /// </summary>
    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();

        public static ConfigurationBuilder Instance(IPurchasingModule module) => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            Products.Add(new ProductDefinition { id = id, type = type, storeSpecificId = storeIDs?.For(GooglePlay.Name) ?? id });
            return this;
        }
    }

    /// <summary>
    /// Starts purchasing.
    /// </summary>
    public static class UnityPurchasing
    {
        /// <summary>
        /// On the next frame: the products with prices (0.99, 1.99, ... USD in order) and
        /// OnInitialized, or OnInitializeFailed when no product was registered.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var store = new FakeStore(listener);
            foreach (var definition in builder.Products)
            {
                decimal price = 0.99m + store.products.All.Count;
                store.products.All.Add(new Product
                {
                    definition = definition,
                    availableToPurchase = true,
                    metadata = new ProductMetadata
                    {
                        localizedPrice = price,
                        localizedPriceString = "$" + price.ToString(CultureInfo.InvariantCulture),
                        isoCurrencyCode = "USD"
                    }
                });
            }
            EngineHost.NextFrame(() =>
            {
                if (store.products.All.Count == 0)
                {
                    listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                    return;
                }
                listener.OnInitialized(store, store);
            });
        }
    }

    /// <summary>
    /// The store stand-in. No payment can be made here: every purchase fails as declined, except
    /// that a test may set NextPurchasePaid so the next purchase succeeds with a receipt
    /// ({"Store","TransactionID","Payload"}, Payload holding {"json","signature"}).
    /// </summary>
    public class FakeStore : IStoreController, IExtensionProvider
    {
        /// <summary>
        /// Set only by tests: the next purchase is paid. Cleared when that purchase is made.
        /// </summary>
        public static bool NextPurchasePaid;

        private static int _transactions;
        private readonly IStoreListener _listener;

        internal FakeStore(IStoreListener listener)
        {
            _listener = listener;
            products = new ProductCollection();
        }

        public ProductCollection products { get; private set; }

        public void InitiatePurchase(Product product)
        {
            bool paid = NextPurchasePaid;
            NextPurchasePaid = false;
            Debug.Log("FakeStore purchase " + product.definition.id + (paid ? ": paid" : ": not paid"));
            EngineHost.NextFrame(() =>
            {
                if (!paid)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                string transaction = "TEST." + ++_transactions;
                string json = JsonConvert.SerializeObject(new { orderId = transaction, productId = product.definition.storeSpecificId, purchaseState = 0, purchaseToken = "token-" + transaction });
                string payload = JsonConvert.SerializeObject(new { json, signature = "test-signature" });
                product.receipt = JsonConvert.SerializeObject(new { Store = GooglePlay.Name, TransactionID = transaction, Payload = payload });
                _listener.ProcessPurchase(new PurchaseEventArgs(product));
            });
        }
    }
}
