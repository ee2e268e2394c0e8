// Ads stand-in (plain, not rebuilt): Initialize makes placements ready; Show reports ShowResult.Finished
// through resultCallback on the next frame, as a test-mode ad played to its end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }
        public static void Initialize(string gameId, bool testMode) => isInitialized = true;
        public static bool IsReady(string placementId) => isInitialized;
        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("[Ads] Show " + placementId);
            Engine.Later(() => options?.resultCallback?.Invoke(ShowResult.Finished));
        }
    }
}
