/*
 * Setup must run first: it merges server IAP data into the catalog and starts Unity IAP, whose
 * OnInitialized callback stores the controller and fills in store prices. PurchaseProduct goes
 * through only after that. Unity IAP then reports each purchase through ProcessPurchase or
 * OnPurchaseFailed, which raise PurchaseSuccess or PurchaseFail for listeners such as
 * StoreToSparks.
 */
using System;
using EvneTec.ForgingFighters.Model;
using UnityEngine;
using UnityEngine.Purchasing;

namespace EvneTec.ForgingFighters.Store
{
    /// <summary>
    /// ScriptableObject that wraps Unity IAP: fills the catalog from server data, registers
    /// products and relays purchase results through PurchaseSuccess and PurchaseFail.
    /// </summary>
    [CreateAssetMenu(fileName = "Store Manager", menuName = "Forging Fighters/Shop/Store Manager")]
    public class StoreManager : ScriptableObject, IStoreListener
    {
        /// <summary>
        /// True only after OnInitialized has stored both objects. The fields are static, so every
        /// StoreManager instance shares one initialized state.
        /// </summary>
        private bool Initialized => _storeController != null && _storeExtensionProvider != null;

        private static IStoreController _storeController;
        private static IExtensionProvider _storeExtensionProvider;

        public Action<Product> PurchaseSuccess;
        public Action<Product, PurchaseFailureReason> PurchaseFail;
        public ProductCatalog Catalog;

        public void Setup(VirtualGoodsListModel value)
        {
            // Once initialized, later Setup calls change neither the catalog nor the IAP
            // configuration.
            if (Initialized)
            {
                return;
            }

            foreach (var iap in value.IAPs)
            {
                // Server entries are matched to catalog products by comparing Shortcode with the
                // catalog Id. Entries with no catalog product are skipped, and catalog products
                // with no server entry keep their asset values.
                var catalogProduct = Catalog.FindById(iap.Shortcode);

                if (catalogProduct == null)
                {
                    continue;
                }

                catalogProduct.Name = iap.Name;
                catalogProduct.GooglePlayId = iap.GooglePlayId;
                // Amount takes the server's GoldPrice and is the coin count that PurchaseButton
                // displays.
                catalogProduct.Amount = iap.GoldPrice;
            }

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

            foreach (var product in Catalog.Products)
            {
                // Each catalog product is registered under its Id, with its Google Play id as the
                // store-specific id. Type here is the catalog's own value; OnInitialized later
                // overwrites it from the store definition.
                builder.AddProduct(product.Id, product.Type, new IDs
                {
                    {product.GooglePlayId, GooglePlay.Name}
                });
            }

            UnityPurchasing.Initialize(this, builder);
        }

        public void PurchaseProduct(string productId)
        {
            if (!Initialized)
            {
                Debug.LogError("BuyProductID FAIL. Not initialized.");
                return;
            }

            var product = _storeController.products.WithID(productId);

            if (product == null || !product.availableToPurchase)
            {
                Debug.LogError("BuyProductID: FAIL. Not purchasing product, either it wasn't found or is not available for purchase");
                return;
            }

            Analytics.CustomEvents.StoreItemClick(UnityEngine.Analytics.StoreType.Premium, productId);
            Debug.Log($"Purchasing product asychronously: '{product.definition.id}'");
            // The purchase runs asynchronously; its outcome comes back through ProcessPurchase or
            // OnPurchaseFailed.
            _storeController.InitiatePurchase(product);
        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("OnInitialized: PASS");
            _storeController = controller;
            _storeExtensionProvider = extensions;

            var products = controller.products;

            foreach (var product in Catalog.Products)
            {
                var storeProduct = products.WithID(product.Id);
                product.Type = storeProduct.definition.type;
                // localizedPriceString is the store's formatted price, which PurchaseButton later
                // shows.
                product.Price = storeProduct.metadata.localizedPriceString;
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogError("OnInitializeFailed InitializationFailureReason:" + error);
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            Debug.Log($"ProcessPurchase: PASS. Product: '{args.purchasedProduct.definition.id}'");
            PurchaseSuccess?.Invoke(args.purchasedProduct);
            // Complete is returned as soon as PurchaseSuccess has been raised, without waiting for
            // any asynchronous work its listeners start.
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
        {
            Debug.LogError(
                $"OnPurchaseFailed: FAIL. Product: '{product.definition.storeSpecificId}', PurchaseFailureReason: {reason}");
            PurchaseFail?.Invoke(product, reason);
        }
    }
}
