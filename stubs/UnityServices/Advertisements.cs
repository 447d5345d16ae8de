// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad is always ready and, when shown,
// ends on the next frame, finished.
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>
    /// How a shown ad ended.
    /// </summary>
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    /// <summary>
    /// Options for Show.
    /// </summary>
    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    /// <summary>
    /// Shows ads.
    /// </summary>
    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            ShowResult result = ShowResult.Finished;
            Debug.Log("Advertisement.Show " + placementId + ": " + result);
            EngineHost.NextFrame(() => showOptions?.resultCallback?.Invoke(result));
        }
    }
}
