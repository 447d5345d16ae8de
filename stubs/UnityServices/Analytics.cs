// Stand-in for Unity Analytics (UnityEngine.Analytics): each event is logged as one line with its
// parameters and nothing is sent.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace UnityEngine.Analytics
{
    /// <summary>
    /// Outcome of sending an event.
    /// </summary>
    public enum AnalyticsResult
    {
        Ok
    }

    /// <summary>
    /// Kind of store.
    /// </summary>
    public enum StoreType
    {
        Soft,
        Premium
    }

    /// <summary>
    /// Kind of currency an item is bought with.
    /// </summary>
    public enum AcquisitionType
    {
    }

    /// <summary>
    /// Ad network.
    /// </summary>
    public enum AdvertisingNetwork
    {
        UnityAds
    }

    /// <summary>
    /// Standard and custom events; each call logs "Analytics NAME: {parameters}".
    /// </summary>
    public static class AnalyticsEvent
    {
        private static AnalyticsResult Log(string name, IDictionary<string, object> eventData, params (string Key, object Value)[] parameters)
        {
            var all = new Dictionary<string, object>();
            foreach (var (key, value) in parameters)
            {
                if (value != null)
                {
                    all[key] = value is System.Enum ? value.ToString() : value;
                }
            }
            if (eventData != null)
            {
                foreach (var pair in eventData)
                {
                    all[pair.Key] = pair.Value;
                }
            }
            Debug.Log("Analytics " + name + ": " + JsonConvert.SerializeObject(all));
            // Nothing is sent, so Ok is always returned; the real AnalyticsEvent can report other
            // results, such as NotInitialized, which this enum lacks.
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult Custom(string customEventName, IDictionary<string, object> eventData = null) => Log(customEventName, eventData);

        public static AnalyticsResult StoreOpened(StoreType storeType, IDictionary<string, object> eventData = null) => Log("store_opened", eventData, ("type", storeType));

        public static AnalyticsResult StoreItemClick(StoreType storeType, string itemId, string itemName = null, IDictionary<string, object> eventData = null) => Log("store_item_click", eventData, ("type", storeType), ("item_id", itemId), ("item_name", itemName));

        public static AnalyticsResult ItemAcquired(AcquisitionType currencyType, string transactionContext, float amount, string itemId, string itemType = null, string level = null, string transactionId = null, IDictionary<string, object> eventData = null)
        {
            return Log("item_acquired", eventData, ("currency_type", currencyType), ("transaction_context", transactionContext),
                ("amount", amount), ("item_id", itemId), ("item_type", itemType), ("level", level), ("transaction_id", transactionId));
        }

        public static AnalyticsResult ItemSpent(AcquisitionType currencyType, string transactionContext, float amount, string itemId, string itemType = null, string level = null, string transactionId = null, IDictionary<string, object> eventData = null)
        {
            return Log("item_spent", eventData, ("currency_type", currencyType), ("transaction_context", transactionContext),
                ("amount", amount), ("item_id", itemId), ("item_type", itemType), ("level", level), ("transaction_id", transactionId));
        }

        public static AnalyticsResult IAPTransaction(string transactionContext, float price, string itemId, string itemType = null, string level = null, string transactionId = null, IDictionary<string, object> eventData = null)
        {
            return Log("iap_transaction", eventData, ("transaction_context", transactionContext), ("price", price),
                ("item_id", itemId), ("item_type", itemType), ("level", level), ("transaction_id", transactionId));
        }

        public static AnalyticsResult AdStart(bool rewarded, AdvertisingNetwork network, string placementId = null, IDictionary<string, object> eventData = null) => Log("ad_start", eventData, ("rewarded", rewarded), ("network", network), ("placement_id", placementId));

        public static AnalyticsResult AdComplete(bool rewarded, AdvertisingNetwork network, string placementId = null, IDictionary<string, object> eventData = null) => Log("ad_complete", eventData, ("rewarded", rewarded), ("network", network), ("placement_id", placementId));

        public static AnalyticsResult AdSkip(bool rewarded, AdvertisingNetwork network, string placementId = null, IDictionary<string, object> eventData = null) => Log("ad_skip", eventData, ("rewarded", rewarded), ("network", network), ("placement_id", placementId));

        public static AnalyticsResult ScreenVisit(string screenName, IDictionary<string, object> eventData = null) => Log("screen_visit", eventData, ("screen_name", screenName));
    }
}
