// Stand-in for UnityEngine.Advertisements (Unity Ads): always ready; Show plays no ad and reports Finished to the
// result callback at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed = 0, Skipped = 1, Finished = 2 }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode = false)
        {
            Debug.Log("[Advertisement] Initialize " + gameId);
        }

        public static bool IsReady() { return true; }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("[Advertisement] Show " + (placementId ?? "(default)") + ": Finished");
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
