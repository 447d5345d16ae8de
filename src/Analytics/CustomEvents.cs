/*
 * Wraps Unity Analytics so the game's events go out with fixed names and parameter keys. Each
 * method forwards straight to AnalyticsEvent and turns enums into strings, so the reported values
 * are enum member names, lowercased for fighter attributes. Ad events always report the Unity Ads
 * network. The store, item and purchase events add the context, reason or currency as extra
 * parameters.
 */
using EvneTec.ForgingFighters.Model;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

namespace EvneTec.ForgingFighters.Analytics
{
    public static class CustomEvents
    {
        public static void BattleStart()
        {
            AnalyticsEvent.Custom("battle_start");
        }

        /// <summary>
        /// duration is computed here as unscaled seconds since startTime, so the caller must pass a
        /// Time.unscaledTime reading taken when the battle began; e.g. startTime 10.0 with a call
        /// at 55.5 reports 45.5.
        /// </summary>
        public static void BattleComplete(int earnedCoins, int earnedXP, bool win, float startTime, int stepCount)
        {
            AnalyticsEvent.Custom("battle_complete", new Dictionary<string, object>
            {
                { "coins_earned", earnedCoins },
                { "xp_earned", earnedXP },
                { "is_winner", win },
                { "duration", Time.unscaledTime - startTime },
                { "step_count", stepCount }
            });
        }

        public static void ListRefresh(string listName, bool paid)
        {
            AnalyticsEvent.Custom("list_refresh", new Dictionary<string, object>
            {
                { "list_name", listName },
                { "paid", paid }
            });
        }

        /// <summary>
        /// duration is sent unchanged, in whatever unit the caller measured.
        /// </summary>
        public static void TrainingComplete(FighterAttribute attribute, long duration)
        {
            AnalyticsEvent.Custom("training_complete", new Dictionary<string, object>
            {
                { "attribute", attribute.ToString().ToLower() },
                { "duration", duration }
            });
        }

        public static void TrainingStart(FighterAttribute attribute)
        {
            AnalyticsEvent.Custom("training_start", new Dictionary<string, object>
            {
                { "attribute", attribute.ToString().ToLower() }
            });
        }

        /// <summary>
        /// context and reason are sent as their enum names, under custom keys next to the store
        /// type.
        /// </summary>
        public static void StoreOpened(StoreType type, Context context, Reason reason)
        {
            AnalyticsEvent.StoreOpened(type, new Dictionary<string, object>
            {
                { "context", context.ToString() },
                { "reason", reason.ToString() }
            });
        }

        public static void StoreItemClick(StoreType type, string productId)
        {
             AnalyticsEvent.StoreItemClick(type, productId);
        }

        public static void ItemAcquired(AcquisitionType type, Context context, int amount, string itemName, CurrencyType currency)
        {
            // The three null arguments leave the optional standard fields unset, and the currency
            // enum goes into the custom currency_subtype key.
            AnalyticsEvent.ItemAcquired(type, context.ToString(), amount, itemName, null, null, null, new Dictionary<string, object>
            {
                { "currency_subtype", currency.ToString() }
            });
        }

        public static void ItemSpent(AcquisitionType type, Context context, int amount, string shortcode, CurrencyType currencyType)
       {
            AnalyticsEvent.ItemSpent(type, context.ToString(), amount, shortcode, null, null, null, new Dictionary<string, object>
            {
                { "currency_subtype", currencyType.ToString() }
            });
        }

        /// <summary>
        /// Unlike the item events, currencyType arrives here as a string and is sent as given.
        /// </summary>
        public static void IAPTransaction(Context context, float price, string productId, string currencyType, Reason reason)
        {
            AnalyticsEvent.IAPTransaction(context.ToString(), price, productId, null, null, null, new Dictionary<string, object>
            {
                { "currency_subtype", currencyType },
                { "reason", reason.ToString() }
            });
        }

        public static void AdStart(bool rewarded, string placementId)
        {
            AnalyticsEvent.AdStart(rewarded, AdvertisingNetwork.UnityAds, placementId);
        }

        public static void AdComplete(bool rewarded, string placementId)
        {
            AnalyticsEvent.AdComplete(rewarded, AdvertisingNetwork.UnityAds, placementId);
        }

        public static void AdSkip(bool rewarded, string placementId)
        {
            AnalyticsEvent.AdSkip(rewarded, AdvertisingNetwork.UnityAds, placementId);
        }

        public static void ScreenVisit(Context context)
        {
            // The screen name is the Context member name.
            AnalyticsEvent.ScreenVisit(context.ToString());
        }
    }
}
