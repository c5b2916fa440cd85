/*
 * Shows advertisements from three SDKs (Unity Ads, Chartboost and Google Mobile Ads) and relays
 * rewarded-video completions to listeners. Start prepares every network on Android and iOS only.
 * It initialises Unity Ads, caches Chartboost ads, loads an AdMob banner and loads an AdMob
 * interstitial. The static Show methods then try the networks in an order set by a priority name.
 * Reward callbacks from Unity Ads and Chartboost funnel into the single IncentiveAdReward event.
 */
using ChartboostSDK;
using GoogleMobileAds.Api;
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class AdsNetwork : MonoBehaviour
{
    /// <summary>
    /// Counts AdMob interstitial loads, and its parity picks the unit id. It starts at 0, so the
    /// first load increments to 1 (odd) and uses the second id; the reload after closing makes it 2
    /// (even) and uses the first id.
    /// </summary>
    private int switchAdmobInterstitialId;

    static string unityGameId = "UNITY_GAME_ID";
    static string admobBannerId = "ADMOB_BANNER_AD_UNIT_ID";
    static string admobInterstitialId1 = "ADMOB_INTERSTITIAL_AD_UNIT_ID_1";
    static string admobInterstitialId2 = "ADMOB_INTERSTITIAL_AD_UNIT_ID_2";
    /// <summary>
    /// Holds whichever unit id the latest LoadAdmobInterstitial picked.
    /// </summary>
    static string admobInterstitialId = string.Empty;

    /// <summary>
    /// These are static so the static Show and Hide methods can reach them. They stay null until
    /// Start has run on a mobile platform.
    /// </summary>
    static BannerView bannerView;
    static InterstitialAd admobInterstitial;

    public delegate void AdReward();
    /// <summary>
    /// Raised only after a rewarded video completes; subscribers decide what to grant.
    /// </summary>
    public static event AdReward IncentiveAdReward;

    /// <summary>
    /// Each wrapper passes a network name that decides which SDK ShowNonIncentiveAd tries first.
    /// </summary>
    public void ShowAdmob()
    {
        ShowNonIncentiveAd("admob");
    }

    public void ShowUnity()
    {
        ShowNonIncentiveAd("unity");
    }

    public void ShowChartboost()
    {
        ShowNonIncentiveAd("chartboost");
    }

    void Start()
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            InitializeUnityAdvertisement();
            CacheChartboostInterstitial();
            CacheChartboostRewardedVideo();
            SetupChartboostDelegate();
            LoadAdmobBanner();
            LoadAdmobInterstitial();
        }
    }

    private void InitializeUnityAdvertisement()
    {
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(unityGameId, false);
        }
    }

    private void CacheChartboostInterstitial()
    {
        Chartboost.cacheInterstitial(CBLocation.HomeScreen);
    }

    private void CacheChartboostRewardedVideo()
    {
        Chartboost.cacheRewardedVideo(CBLocation.HomeScreen);
    }

    private void SetupChartboostDelegate()
    {
        Chartboost.didCompleteRewardedVideo += HandleChartboostVideoReward;
    }

    void LoadAdmobBanner()
    {
        // A stored "RemoveAds" value of exactly "Yes" skips creating the banner.
        if (PlayerPrefs.GetString("RemoveAds") == "Yes")
        {
            return;
        }
        // Because bannerView is static, only the first component to reach this creates a banner.
        if (bannerView == null)
        {
            bannerView = new BannerView(admobBannerId, GoogleMobileAds.Api.AdSize.SmartBanner, AdPosition.Top);
            AdRequest request = new AdRequest.Builder().Build();
            // Load the banner with the request.
            bannerView.LoadAd(request);
            // Show is called straight after LoadAd, without waiting for the load to finish.
            ShowAdmobBanner();
        }
    }

    /// <summary>
    /// Requires LoadAdmobBanner to have created bannerView first.
    /// </summary>
    public static void ShowAdmobBanner()
    {
        bannerView.Show();
    }

    public static void HideAdmobBanner()
    {
        bannerView.Hide();
    }
    public static void DestroyAdmobBanner()
    {
        bannerView.Destroy();
    }

    private void LoadAdmobInterstitial()
    {
        switchAdmobInterstitialId += 1;
        if (switchAdmobInterstitialId % 2 == 0)
        {
            admobInterstitialId = admobInterstitialId1;
        }
        else
        {
            admobInterstitialId = admobInterstitialId2;
        }
        // A new interstitial object is made on each load, and the close handler is attached to
        // that object.
        admobInterstitial = new InterstitialAd(admobInterstitialId);
        AdRequest request = new AdRequest.Builder().Build();
        admobInterstitial.LoadAd(request);
        admobInterstitial.OnAdClosed += HandleAdmobInterstitialOnAdClosed;
    }

    /// <summary>
    /// Reloading on close keeps a fresh interstitial ready for the next show request.
    /// </summary>
    void HandleAdmobInterstitialOnAdClosed(object sender, EventArgs args)
    {
        LoadAdmobInterstitial();
    }

    /// <summary>
    /// For the given priority, shows the first network that has an ad ready and falls back to the
    /// others in a fixed order. If none is ready, or the name matches no branch, nothing is shown.
    /// The "RemoveAds" flag suppresses all of these.
    /// </summary>
    public static void ShowNonIncentiveAd(string priority)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (PlayerPrefs.GetString("RemoveAds") == "Yes")
            {
                return;
            }
            if (priority.Equals("unity"))
            {
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                }
                else if (admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
            }
            else if (priority.Equals("chartboost"))
            {
                if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                }
                else if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
            }
            else if (priority.Equals("admob"))
            {
                if (admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
                else if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                }
            }
            else if (priority.Equals("fb"))
            {
                // "fb" uses the same order as "unity": Unity Ads, then Chartboost, then AdMob.
                Debug.Log(priority);
                if (Advertisement.IsReady())
                {
                    Advertisement.Show();
                }
                else if (Chartboost.hasInterstitial(CBLocation.HomeScreen))
                {
                    Chartboost.showInterstitial(CBLocation.HomeScreen);
                }
                else if (admobInterstitial.IsLoaded())
                {
                    admobInterstitial.Show();
                }
            }
        }
    }

    /// <summary>
    /// Unlike ShowNonIncentiveAd, this ignores the "RemoveAds" flag and uses only Unity Ads and
    /// Chartboost. Any other priority shows nothing.
    /// </summary>
    public static void ShowIncentiveAd(string priority)
    {
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (priority.Equals("unity"))
            {
                if (Advertisement.IsReady("rewardedVideo"))
                {
                    ShowOptions options = new ShowOptions();
                    // The reward is granted from this callback, not when Show returns.
                    options.resultCallback = HandleUnityAdvertisementReward;
                    Advertisement.Show("rewardedVideo", options);
                }
                else if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
                {
                    Chartboost.showRewardedVideo(CBLocation.HomeScreen);
                }
            }
            else if (priority.Equals("chartboost"))
            {
                if (Chartboost.hasRewardedVideo(CBLocation.HomeScreen))
                {
                    Chartboost.showRewardedVideo(CBLocation.HomeScreen);
                }
                else if (Advertisement.IsReady("rewardedVideo"))
                {
                    ShowOptions options = new ShowOptions();
                    options.resultCallback = HandleUnityAdvertisementReward;
                    Advertisement.Show("rewardedVideo", options);
                }
            }
        }
    }

    private static void HandleUnityAdvertisementReward(ShowResult showResult)
    {
        // Skipped or failed views return here without a reward.
        if (showResult != ShowResult.Finished)
        {
            return;
        }
        if (IncentiveAdReward != null)
        {
            IncentiveAdReward();
        }
    }

    private static void HandleChartboostVideoReward(CBLocation location, int reward)
    {
        // The location and reward amount that Chartboost reports are ignored; every completion
        // raises the same event.
        if (IncentiveAdReward != null)
        {
            IncentiveAdReward();
        }
    }

    private void HandleAdcolonyVideoReward()
    {
        // Raises the same reward event as the other handlers.
        if (IncentiveAdReward != null)
        {
            IncentiveAdReward();
        }
    }
}
