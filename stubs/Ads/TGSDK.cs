// TGSDK stand-in (plain, ad network not rebuilt): answers on later frames. Initialize then
// SDKInitFinishedCallback, PreloadAd then PreloadAdSuccessCallback, ShowAd then the show, complete,
// reward (rewarded placements: not banners or interstitials) and close callbacks, as a test-mode ad.
using System;
using UnityEngine;

namespace Together
{
    public enum TGPayingUser { TGNonPayingUser, TGSmallPaymentUser, TGMediumPaymentUser, TGLargePaymentUser }

    public static class TGSDK
    {
        public static Action<string> SDKInitFinishedCallback, PreloadAdSuccessCallback, PreloadAdFailedCallback,
            CPAdLoadedCallback, VideoAdLoadedCallback, AdShowSuccessCallback, AdShowFailedCallback, AdCompleteCallback,
            AdCloseCallback, AdClickCallback, AdRewardSuccessCallback, AdRewardFailedCallback;
        static bool preloaded;

        public static void Initialize(string appId) => Engine.Later(() => SDKInitFinishedCallback?.Invoke("test mode"));
        public static void PreloadAd() => Engine.Later(() => { preloaded = true; PreloadAdSuccessCallback?.Invoke("test mode"); });
        public static bool CouldShowAd(string scene) => preloaded;
        public static void ShowAd(string scene)
        {
            Debug.Log("[TGSDK] ShowAd " + scene);
            Engine.Later(() =>
            {
                AdShowSuccessCallback?.Invoke(scene);
                if (scene.Contains("BANNER")) return;
                AdCompleteCallback?.Invoke(scene);
                if (!scene.Contains("INTERSTITIAL")) AdRewardSuccessCallback?.Invoke(scene);
                AdCloseCallback?.Invoke(scene);
            });
        }
        public static void CloseBanner(string scene) { }
        public static void TagPayingUser(TGPayingUser user, string currency, float currentAmount, float totalAmount) { }
        public static void SetUserGDPRConsentStatus(string status) { }
        public static string GetIsAgeRestrictedUser() => "no";
        public static void SetIsAgeRestrictedUser(string status) { }
        public static void SetBannerConfig(string scene, string type, float x, float y, float width, float height, int interval) { }
    }
}
