/*
 * Plays a Unity Ads placement and turns the outcome into one of two UnityEvents, sending start,
 * completion and skip events to analytics. ShowAd fails at once if the placement is not ready.
 * Otherwise HandleShowResult gets the result later and fires OnAdFinished only for a finished ad.
 * Failed and skipped ads both fire OnAdFailed.
 */
using EvneTec.ForgingFighters.Analytics;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

namespace EvneTec.ForgingFighters.Ads
{
    public class AdComponent : MonoBehaviour
    {
        public string PlacementId = "rewardedVideo";
        public UnityEvent OnAdFinished = new UnityEvent();
        public UnityEvent OnAdFailed = new UnityEvent();

        public void ShowAd()
        {
            // AdStart is sent before the readiness check, so a placement that is not ready still
            // logs a start with no matching complete or skip.
            CustomEvents.AdStart(true, PlacementId);

            if (!Advertisement.IsReady(PlacementId))
            {
                Debug.Log("Ad " + PlacementId + " is not ready");
                OnAdFailed.Invoke();
                return;
            }

            ShowOptions options = new ShowOptions() { resultCallback = HandleShowResult };

            Advertisement.Show(PlacementId, options);
        }

        private void HandleShowResult(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    CustomEvents.AdComplete(true, PlacementId);
                    OnAdFinished.Invoke();
                    break;
                case ShowResult.Failed:
                    Debug.Log("Ad " + PlacementId + " failed to show");
                    OnAdFailed.Invoke();
                    break;
                case ShowResult.Skipped:
                    Debug.Log("Ad " + PlacementId + " skipped");
                    CustomEvents.AdSkip(true, PlacementId);
                    OnAdFailed.Invoke();
                    break;
            }
        }
    }
}
