/*
 * Routes ad requests to whichever SDK UserConfig.curADType selects, either TGSDK (YOMOB) or Unity
 * Ads (UNITY), and pays out coins, gifts or a continue when an ad is watched to the end. Start
 * initializes the selected SDK. For YOMOB it registers the TGSDK callbacks, and once init finishes
 * it sets the consent flags, configures the banner and preloads. Each Show method first checks
 * that the placement is ready. On the Unity Ads path it passes a result handler for that
 * placement. On the YOMOB path it records the placement in curADS, because every YOMOB reward
 * arrives through the single OnAdRewardSuccess callback, which then dispatches on curADS. The gift
 * count lives in PlayerPrefs; TakeGift updates it and copies it into any open gift counters.
 */
using Tianti;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using DG.Tweening;
using System;
using UnityEngine.UI;
using Together;


/// <summary>
/// Inherits GameInst&lt;AdsTest&gt;, the same base through which MainUIManager, GameUIManager and
/// Summary are reached with GetInst().
/// </summary>
public class AdsTest : GameInst<AdsTest>
{
    /// <summary>
    /// Compared against UserConfig.curADType. Only VNGLE, YOMOB and UNITY have branches here, and
    /// the VNGLE branches are empty, so for NONE, IOS and ANYSDK_YOMOB every method in this class
    /// does nothing.
    /// </summary>
    public enum ADTYPE
    {
        NONE,
        IOS,
        VNGLE,
        YOMOB,
        ANYSDK_YOMOB,
        UNITY,
    }



    /// <summary>
    /// Records which YOMOB placement was last shown, so that OnAdRewardSuccess can pick the
    /// matching grant.
    /// </summary>
    public enum ADS
    {
        REWARD,
        CONTINUE,
        SUMMARY,
    }

    /// <summary>
    /// Assigned only in the YOMOB branches, right after ShowAd succeeds; the Unity Ads path never
    /// touches it. Its default value is REWARD.
    /// </summary>
    public ADS curADS;

    private string appID = "YOUR_APP_ID";
    private bool adInited;
    private bool isDefaultLoad;
    private bool isRewardLoad;

    private List<string> placementIdList;
    public Text anyYomobText;



    private void Start()
    {
        if (UserConfig.GetInst().curADType == ADTYPE.VNGLE)
        {
        }
        else if (UserConfig.GetInst().curADType == ADTYPE.YOMOB)
        {
            TGSDK.Initialize("YOUR_TGSDK_APP_ID");
            // The callbacks below are assigned right after Initialize, outside this lambda, so
            // they are in place before any ad events arrive. This lambda runs once init finishes
            // and sets the consent and age flags before calling Preload.
            TGSDK.SDKInitFinishedCallback = (String msg) =>
            {
                //paying user tag
                TGSDK.TagPayingUser(TGPayingUser.TGMediumPaymentUser, "CNY", 0.0f, 0.0f);

                TGSDK.SetUserGDPRConsentStatus("yes");
                Debug.Log("TGSDK GetIsAgeRestrictedUser = " + TGSDK.GetIsAgeRestrictedUser());
                TGSDK.SetIsAgeRestrictedUser("no");

                float H = Screen.height * 0.25f;

                // The banner spans the full screen width and is 50 pixels tall, placed at y =
                // Screen.height - 50. For example, a 1920-pixel-tall screen puts it at y 1870.
                TGSDK.SetBannerConfig("BANNER_PLACEMENT_ID", "TGBannerNormal", 0.0f, Screen.height - 50, Screen.width, 50, 30);

                Preload();
            };

            TGSDK.PreloadAdSuccessCallback = OnPreloadAdSuccess;
            TGSDK.PreloadAdFailedCallback = OnPreloadAdFailed;
            TGSDK.CPAdLoadedCallback = OnCPAdLoaded;
            TGSDK.VideoAdLoadedCallback = OnVideoAdLoaded;
            TGSDK.AdShowSuccessCallback = OnAdShowSuccess;
            TGSDK.AdShowFailedCallback = OnAdShowFailed;
            TGSDK.AdCompleteCallback = OnAdComplete;
            TGSDK.AdCloseCallback = OnAdClose;
            TGSDK.AdClickCallback = OnAdClick;
            TGSDK.AdRewardSuccessCallback = OnAdRewardSuccess;
            TGSDK.AdRewardFailedCallback = OnAdRewardFailed;
        }
        else if (UserConfig.GetInst().curADType == ADTYPE.UNITY)
        {
            // The second argument enables Unity Ads test mode.
            Advertisement.Initialize("YOUR_UNITY_GAME_ID", true);
        }
    }

    private void Preload()
    {
        if (UserConfig.GetInst().curADType == ADTYPE.YOMOB)
        {
            TGSDK.PreloadAd();
            TGSDK.PreloadAdSuccessCallback = (String msg) =>
            {
            };
        }
        
    }


    // Update is called once per frame
    void Update()
    {
    }

    void RequestBanner()
    {
        Debug.Log("+++++++++++++++++++======================>>>>>>>>>>>>>>>>>CreateAD");

        if (UserConfig.GetInst().curADType == ADTYPE.YOMOB)
        {
            float W = Screen.height * 0.123f;
            // The y position is systemHeight minus twice 12.3% of the screen height. For example,
            // with both heights at 1920, W is about 236.2 and y is about 1447.6. Width and height
            // are fixed at 320 by 50.
            TGSDK.SetBannerConfig("BOTTOM_BANNER_PLACEMENT_ID", "TGBannerNormal", 0.0f, Display.main.systemHeight - 2 * W, 320, 50, 30);
        }
    }

    void RequestInterstitial()
    {
    }

    void RequestRewardedVideo()
    {

    }

    /// <summary>
    /// Shows the interstitial only when TGSDK reports it as ready. This path sets no reward and
    /// leaves curADS unchanged.
    /// </summary>
    public void ShowInterstitial()
    {
        if (UserConfig.GetInst().curADType == ADTYPE.YOMOB)
        {
            if (TGSDK.CouldShowAd("INTERSTITIAL_PLACEMENT_ID"))
            {
                TGSDK.ShowAd("INTERSTITIAL_PLACEMENT_ID");
            }
        }
        
    }

    public void ShowRewardedAd()
    {
        if (UserConfig.GetInst().curADType == ADTYPE.VNGLE)
        {
        }
        else if (UserConfig.GetInst().curADType == ADTYPE.YOMOB)
        {
            if (TGSDK.CouldShowAd("REWARD_PLACEMENT_ID"))
            {
                TGSDK.ShowAd("REWARD_PLACEMENT_ID");
                // This placement assignment is what makes the shared reward callback pay out 300
                // coins and a gift.
                curADS = ADS.REWARD;
            }
        }
        else if (UserConfig.GetInst().curADType == ADTYPE.UNITY)
        {
            // Check if UnityAds ready before calling show
            if (Advertisement.IsReady("rewardedVideo"))
            {
                // The click sound plays only when the ad is actually shown.
                SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
                var options = new ShowOptions { resultCallback = HandleShowResult };
                Advertisement.Show("rewardedVideo", options);
            }
        }

    }

    public void ShowSummaryAd()
    {
        if (UserConfig.GetInst().curADType == ADTYPE.VNGLE)
        {
        }
        else if (UserConfig.GetInst().curADType == ADTYPE.YOMOB)
        {
            if (TGSDK.CouldShowAd("SUMMARY_PLACEMENT_ID"))
            {
                // Setting SUMMARY routes the YOMOB reward into HandleSummaryResult, so both SDKs
                // pay out the summary reward in the same way.
                TGSDK.ShowAd("SUMMARY_PLACEMENT_ID");
                curADS = ADS.SUMMARY;
            }
        }
        else if (UserConfig.GetInst().curADType == ADTYPE.UNITY)
        {
            // Check if UnityAds ready before calling show
            if (Advertisement.IsReady("summary"))
            {
                SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
                var options = new ShowOptions { resultCallback = HandleSummaryResult };
                Advertisement.Show("summary", options);
            }
        }
    }

    /// <summary>
    /// Takes one gift off the count after a rewarded ad and refreshes the counters that show it.
    /// </summary>
    void TakeGift()
    {
        // A missing key reads as 0, and no lower bound is applied here, so a stored 0 becomes -1.
        PlayerPrefs.SetInt(UserInfo.GETGIFTCOUNT, PlayerPrefs.GetInt(UserInfo.GETGIFTCOUNT) - 1);


        // Both the main-screen counter here and the NoCoinTip counter below receive the same
        // values. For example, a count of 4 is shown as "4/5".
        if (GameInst<MainUIManager>.GetInst() != null && GameInst<MainUIManager>.GetInst().giftAddCount != null)
        {
            GameInst<MainUIManager>.GetInst().giftAddCount.countText.text = PlayerPrefs.GetInt(UserInfo.GETGIFTCOUNT) + "/5";
            GameInst<MainUIManager>.GetInst().giftAddCount.isGift = true;
            GameInst<MainUIManager>.GetInst().giftAddCount.giftCount = PlayerPrefs.GetInt(UserInfo.GETGIFTCOUNT);
            GameInst<MainUIManager>.GetInst().giftAddCount.dateOfExit = System.DateTime.Now;
        }


        // GetOpenWin returns the window only while it is open. The null check skips the update
        // when it is closed.
        GameObject noCoinTip = DataInst<UIManagerData>.Inst.GetOpenWin("NoCoinTip");

        if (noCoinTip != null)
        {
            if (noCoinTip.GetComponent<NoDiamondTip>().giftAddCount != null)
            {
                noCoinTip.GetComponent<NoDiamondTip>().giftAddCount.countText.text = PlayerPrefs.GetInt(UserInfo.GETGIFTCOUNT) + "/5";
                noCoinTip.GetComponent<NoDiamondTip>().giftAddCount.isGift = true;
                noCoinTip.GetComponent<NoDiamondTip>().giftAddCount.giftCount = PlayerPrefs.GetInt(UserInfo.GETGIFTCOUNT);
                noCoinTip.GetComponent<NoDiamondTip>().giftAddCount.dateOfExit = System.DateTime.Now;
            }
        }


        // These two keys record that a gift was taken and when. The time is saved as a string in
        // the default DateTime.ToString format.
        PlayerPrefs.SetInt(UserInfo.ISGIFT, 1);
        PlayerPrefs.SetString(UserInfo.GIFTDATA, System.DateTime.Now.ToString());
    }

    /// <summary>
    /// Handles Unity Ads results for the rewarded placement. Finished grants exactly what the YOMOB
    /// REWARD branch grants: 300 coins, the coin tip and one gift decrement.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                Debug.Log("The ad was successfully shown.");

                UserInfo.GetInst().myCoin += 300;
                DataInst<UIManagerData>.Inst.OpenUI("GetCoinTip").GetComponent<GetCoinTip>().coinCount = 300;
                TakeGift();

                break;

            case ShowResult.Skipped:

                Debug.Log("The ad was skipped before reaching the end.");

                break;

            case ShowResult.Failed:

                // On failure, Unity Ads is initialized again, still in test mode.
                Advertisement.Initialize("YOUR_UNITY_GAME_ID", true);

                Debug.LogError("The ad failed to be shown.");

                break;
        }
    }

    /// <summary>
    /// Reached either from Unity Ads or directly from OnAdRewardSuccess. Finished adds
    /// GameUIManager.coinCount a second time and shows that amount in the tip. For example, a run
    /// that earned 120 coins pays another 120.
    /// </summary>
    private void HandleSummaryResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                Debug.Log("The ad was successfully shown.");

                UserInfo.GetInst().myCoin += GameInst<GameUIManager>.GetInst().coinCount;
                GetCoinTip getCoinTip = DataInst<UIManagerData>.Inst.OpenUI("GetCoinTip").GetComponent<GetCoinTip>();
                getCoinTip.coinCount = GameInst<GameUIManager>.GetInst().coinCount;
                getCoinTip.getCoinCount.text = GameInst<GameUIManager>.GetInst().coinCount.ToString();
                // Destroying the Summary doubleButton removes the way to request this reward
                // again.
                Destroy(GameInst<Summary>.GetInst().doubleButton);

                break;

            case ShowResult.Skipped:

                Debug.Log("The ad was skipped before reaching the end.");

                break;

            case ShowResult.Failed:

                Advertisement.Initialize("YOUR_UNITY_GAME_ID", true);

                Debug.LogError("The ad failed to be shown.");

                break;
        }
    }

    public void ShowContinueAd()
    {
        if (UserConfig.GetInst().curADType == ADTYPE.VNGLE)
        {
        }
        else if (UserConfig.GetInst().curADType == ADTYPE.YOMOB)
        {
            if (TGSDK.CouldShowAd("CONTINUE_PLACEMENT_ID"))
            {
                TGSDK.ShowAd("CONTINUE_PLACEMENT_ID");
                curADS = ADS.CONTINUE;
            }
        }
        else if (UserConfig.GetInst().curADType == ADTYPE.UNITY)
        {
            // Check if UnityAds ready before calling show
            if (Advertisement.IsReady("continue"))
            {
                SoundManager.GetInst().PlaySound(SoundManager.AudioClips.clickButton, 1f);
                var options = new ShowOptions { resultCallback = HandleContinue };
                Advertisement.Show("continue", options);
            }
        }
    }


    /// <summary>
    /// Finished calls OVER.ContinueSuccess. Unlike the other two handlers, Failed does not
    /// initialize Unity Ads again.
    /// </summary>
    private void HandleContinue(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:

                Debug.Log("The ad was successfully shown.");

                OVER.GetInst().ContinueSuccess();

                break;

            case ShowResult.Skipped:

                Debug.Log("The ad was skipped before reaching the end.");

                break;

            case ShowResult.Failed:

                Debug.LogError("The ad failed to be shown.");

                break;
        }
    }


    public void ShowBanner()
    {
        // A stored ISAD value of 1 skips the banner for every ad type.
        if (PlayerPrefs.GetInt(UserInfo.ISAD) == 1)
        {
            return;
        }

        if (UserConfig.GetInst().curADType == ADTYPE.YOMOB)
        {
            if (TGSDK.CouldShowAd("BANNER_PLACEMENT_ID"))
            {
                TGSDK.ShowAd("BANNER_PLACEMENT_ID");
                Debug.Log("SHOWSHOW BANNER");
            }
            else
            {
                Debug.Log("NONONONO BANNER");
            }
        }
    }

    /// <summary>
    /// Closes the banner without checking ISAD.
    /// </summary>
    public void HideBanner()
    {
        if (UserConfig.GetInst().curADType == ADTYPE.YOMOB)
        {
            TGSDK.CloseBanner("BANNER_PLACEMENT_ID");
        }
    }

    #region 광고콜백
    public void OnPreloadAdSuccess(string ret)
    {
        if (GameInst<MainUIManager>.GetInst() != null)
        {
        }
    }

    public void OnPreloadAdFailed(string error)
    {
    }

    public void OnCPAdLoaded(string ret)
    {
    }

    public void OnVideoAdLoaded(string ret)
    {
    }

    public void OnAdShowSuccess(string ret)
    {
    }

    public void OnAdShowFailed(string error)
    {
    }
    public void OnAdComplete(string ret)
    {
    }

    public void OnAdClose(string ret)
    {
    }
    public void OnAdClick(string ret)
    {
    }
    /// <summary>
    /// One Yomob callback serves every placement, and curADS picks the grant: REWARD, CONTINUE or
    /// SUMMARY.
    /// </summary>
    public void OnAdRewardSuccess(string ret)
    {
        if (curADS == ADS.REWARD)
        {
            Debug.Log("The ad was successfully shown.");

            UserInfo.GetInst().myCoin += 300;

            Transform t = null;

            if (GameInst<MainUIManager>.GetInst() != null)
            {
                t = GameInst<MainUIManager>.GetInst().transform;
            }
            else
            {
                t = GameInst<GameUIManager>.GetInst().transform;
            }
            
            // This branch grants the same rewards as HandleShowResult's Finished case, then calls
            // NoDiamondTip.Init after TakeGift has written the new count.
            DataInst<UIManagerData>.Inst.OpenUI("GetCoinTip").GetComponent<GetCoinTip>().coinCount = 300;
            TakeGift();
            if (NoDiamondTip.GetInst() != null)
            {
                NoDiamondTip.GetInst().Init();
            }
            Tianti.AppLogger.onEvent("ShowRewardAD", "@last");
        }
        else if (curADS == ADS.CONTINUE)
        {
            OVER.GetInst().ContinueSuccess();
            Tianti.AppLogger.onEvent("ShowContinueAD", "@last");
        }
        else if (curADS == ADS.SUMMARY)
        {
            // Reuses the Unity Ads handler with Finished, so the summary payout and button removal
            // are the same for both SDKs.
            HandleSummaryResult(ShowResult.Finished);
        }

        Debug.Log(ret);
    }

    public void OnAdRewardFailed(string error)
    {
    }
    #endregion

}
