/*
 * Turns a completed Unity IAP purchase into a server grant. OnPurchaseSuccess extracts the Google
 * Play purchase data and signature from the receipt and sends them through
 * Spark.GooglePlayPurchase. On a response without error, it adds the returned silver and golden
 * coins to the fighter's wallet. Analytics logging and PurchaseComplete follow every response,
 * with or without error, using the context and reason fixed at construction.
 */
using System;
using EvneTec.ForgingFighters.Core;
using EvneTec.ForgingFighters.Model;
using EvneTec.Infra.Singleton;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using Spark = EvneTec.ForgingFighters.Core.Spark;

namespace EvneTec.ForgingFighters.Store
{
    public class StoreToSparks
    {
        public Action<CurrencyPurchaseModel> PurchaseComplete;
        private readonly Analytics.Context _context;
        private readonly Analytics.Reason _reason;

        public StoreToSparks(Analytics.Context context, Analytics.Reason reason)
        {
            _context = context;
            _reason = reason;
        }

        public void OnPurchaseSuccess(Product product)
        {
            var data = new GooglePurchaseData(product.receipt);

            Spark.GooglePlayPurchase(data.inAppDataSignature, data.inAppPurchaseData, delegate(CurrencyPurchaseModel model)
            {
                if (model.Error == null)
                {
                    var fighter = SimpleSingleton<Game>.Instance.Fighter;
                    var wallet = fighter.Model.Wallet;
                    // SilverCoins go to Coins and GoldenCoins go to XCoins; the changed wallet is
                    // then assigned back through fighter.Wallet.
                    wallet.Coins += model.SilverCoins;
                    wallet.XCoins += model.GoldenCoins;
                    fighter.Wallet = wallet;
                }
                
                // Logged whether or not the server reported an error, using the store's localized
                // price and ISO currency code.
                Analytics.CustomEvents.IAPTransaction(_context, (float)product.metadata.localizedPrice, product.definition.id, product.metadata.isoCurrencyCode, _reason);
                PurchaseComplete?.Invoke(model);
            });
        }

        private class GooglePurchaseData
        {
            public GooglePurchaseData(string receipt)
            {
                // The receipt is nested JSON: its Payload field is itself a JSON string that holds
                // json and signature, so it is parsed twice.
                try
                {
                    var receiptObject = JsonUtility.FromJson<GooglePurchaseReceipt>(receipt);
                    var payload = JsonUtility.FromJson<GooglePurchasePayload>(receiptObject.Payload);
                    inAppPurchaseData = payload.json;
                    inAppDataSignature = payload.signature;
                }
                catch
                {
                    Debug.Log("Could not parse receipt: " + receipt);
                    // If either parse throws, both fields become empty strings and the server call
                    // still goes ahead with them.
                    inAppPurchaseData = string.Empty;
                    inAppDataSignature = string.Empty;
                }
            }

            public string inAppPurchaseData;
            public string inAppDataSignature;

            [Serializable]
            private struct GooglePurchasePayload
            {
                public string json;
                public string signature;
            }

            [Serializable]
            private struct GooglePurchaseReceipt
            {
                public string Payload;
            }
        }
    }
}
