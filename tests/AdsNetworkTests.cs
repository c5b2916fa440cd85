/*
 * Checks AdsNetwork against the ad stubs by reading what they print to Console, which the
 * constructor redirects into a StringWriter. The constructor resets the static state the tests
 * touch: the platform, the RemoveAds preference, the stubs' ready flags and caches, and
 * AdsNetwork's private bannerView and IncentiveAdReward through reflection. It then subscribes a
 * counter to the reward event. Start plays the engine's part, and Shown returns and clears the
 * captured text, so each assertion sees only the output since the last call.
 */
using System;
using System.IO;
using System.Reflection;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The stand-ins and AdsNetwork keep static state: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class AdsNetworkTests {
	readonly StringWriter output = new StringWriter ();
	int rewards;

	public AdsNetworkTests () {
		Console.SetOut (output);
		Application.platform = RuntimePlatform.Android;
		PlayerPrefs.SetString ("RemoveAds", "");
		Advertisement.isInitialized = false;
		Advertisement.result = ShowResult.Finished;
		Chartboost.interstitials.Clear ();
		Chartboost.rewardedVideos.Clear ();
		Chartboost.didCompleteRewardedVideo = null;
		SetStatic ("bannerView", null);
		// Clearing the event drops handlers that earlier test instances subscribed, so each test
		// counts only its own rewards.
		SetStatic ("IncentiveAdReward", null);
		AdsNetwork.IncentiveAdReward += CountReward;
	}

	void CountReward () {
		rewards++;
	}

	static void SetStatic (string field, object value) {
		// If the name is not a private static field of AdsNetwork, GetField returns null and this
		// line throws.
		typeof (AdsNetwork).GetField (field, BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, value);
	}

	AdsNetwork Start () {
		GameObject adsObject = new GameObject ("Ads");
		AdsNetwork ads = adsObject.AddComponent<AdsNetwork>();
		adsObject.SendMessage ("Start");
		return ads;
	}

	string Shown () {
		string shown = output.ToString ();
		output.GetStringBuilder ().Clear ();
		return shown;
	}

	[Fact]
	public void StartPreparesEveryProviderOnMobileOnly () {
		Start ();
		Assert.True (Advertisement.isInitialized && Chartboost.hasInterstitial (CBLocation.HomeScreen));
		// On Android, Start must initialise Unity Ads, cache a Chartboost interstitial and show a
		// banner at Top. A second Start, with bannerView left as the first one made it, must print
		// no new banner.
		Assert.EndsWith ("banner ADMOB_BANNER_AD_UNIT_ID at Top shown\n", Shown ());
		AdsNetwork.ShowIncentiveAd ("chartboost");
		Assert.Equal (1, rewards);
		Start ();
		Assert.DoesNotContain ("banner", Shown ());

		// With the platform off mobile and state reset, Start must touch no provider and print
		// nothing.
		Application.platform = RuntimePlatform.LinuxPlayer;
		Advertisement.isInitialized = false;
		SetStatic ("bannerView", null);
		Start ();
		Assert.False (Advertisement.isInitialized);
		Assert.Equal ("", Shown ());
	}

	[Fact]
	public void ButtonsShowTheirProvidersInterstitial () {
		AdsNetwork ads = Start ();
		ads.ShowChartboost ();
		ads.ShowUnity ();
		ads.ShowAdmob ();
		Assert.EndsWith ("Chartboost: interstitial shown at HomeScreen\nUnity Ads: video ad shown at placement video\nAdMob: interstitial shown for unit ADMOB_INTERSTITIAL_AD_UNIT_ID_2\n", Shown ());
	}

	[Theory]
	[InlineData ("unity", "Unity Ads", "Chartboost", "AdMob")]
	[InlineData ("fb", "Unity Ads", "Chartboost", "AdMob")]
	[InlineData ("chartboost", "Chartboost", "Unity Ads", "AdMob")]
	[InlineData ("admob", "AdMob", "Unity Ads", "Chartboost")]
	public void InterstitialFallsBackInOrderUntilNoneIsReady (string priority, params string[] order) {
		Start ();
		// Each round expects the next provider to show, then makes it not ready. Unity Ads loses
		// isInitialized, Chartboost has its cache emptied, and AdMob gets an InterstitialAd that
		// was never loaded. For example, "fb" names no provider, yet the expected order is Unity
		// Ads, Chartboost, then AdMob.
		foreach (string provider in order) {
			Shown ();
			AdsNetwork.ShowNonIncentiveAd (priority);
			Assert.Contains (provider + ":", Shown ());
			if (provider == "Unity Ads") {
				Advertisement.isInitialized = false;
			} else if (provider == "Chartboost") {
				Chartboost.interstitials.Clear ();
			} else {
				SetStatic ("admobInterstitial", new InterstitialAd ("unloaded"));
			}
		}
		// With all three providers not ready, the call must show nothing.
		AdsNetwork.ShowNonIncentiveAd (priority);
		Assert.DoesNotContain ("shown", Shown ());
	}

	[Theory]
	[InlineData (RuntimePlatform.Android, "Yes", "unity")]
	[InlineData (RuntimePlatform.LinuxPlayer, "", "unity")]
	[InlineData (RuntimePlatform.IPhonePlayer, "", "facebook")]
	public void NoInterstitialWhenAdsRemovedOffMobileOrUnknown (RuntimePlatform platform, string removeAds, string priority) {
		// Start runs on Android before the platform changes, so the providers are ready. Only the
		// platform, RemoveAds or an unknown priority can then block the ad.
		Start ();
		Shown ();
		Application.platform = platform;
		PlayerPrefs.SetString ("RemoveAds", removeAds);
		AdsNetwork.ShowNonIncentiveAd (priority);
		Assert.DoesNotContain ("shown", Shown ());
	}

	[Fact]
	public void ClosingAnAdmobInterstitialLoadsTheOtherUnit () {
		AdsNetwork ads = Start ();
		Shown ();
		ads.ShowAdmob ();
		ads.ShowAdmob ();
		ads.ShowAdmob ();
		// The stub closes each ad at once. The printed units 2, 1, 2 show that closing one unit
		// loads the other for the next call.
		Assert.Equal ("2\n1\n2\n", Shown ().Replace ("AdMob: interstitial shown for unit ADMOB_INTERSTITIAL_AD_UNIT_ID_", ""));
	}

	[Fact]
	public void RewardedVideosRewardOncePerFinishedVideo () {
		Start ();
		AdsNetwork.ShowIncentiveAd ("unity");
		Assert.Equal (1, rewards);
		// Skipped and Failed results must not add a reward; only Finished does.
		Advertisement.result = ShowResult.Skipped;
		AdsNetwork.ShowIncentiveAd ("unity");
		Advertisement.result = ShowResult.Failed;
		AdsNetwork.ShowIncentiveAd ("unity");
		Assert.Equal (1, rewards);
	}

	[Fact]
	public void RewardedVideoFallsBackToTheOtherEvenWhenAdsWereRemoved () {
		Start ();
		PlayerPrefs.SetString ("RemoveAds", "Yes");
		// RemoveAds "Yes" does not block rewarded videos, so both calls must still reward.
		AdsNetwork.ShowIncentiveAd ("chartboost");
		AdsNetwork.ShowIncentiveAd ("chartboost");
		// With Unity Ads not ready and a Chartboost video cached, a "unity" request must fall back
		// to Chartboost for the third reward.
		Advertisement.isInitialized = false;
		Chartboost.cacheRewardedVideo (CBLocation.HomeScreen);
		AdsNetwork.ShowIncentiveAd ("unity");
		Assert.Equal (3, rewards);
	}

	[Fact]
	public void BannerButtonsActOnTheBannerStartMade () {
		Start ();
		Shown ();
		AdsNetwork.HideAdmobBanner ();
		AdsNetwork.ShowAdmobBanner ();
		AdsNetwork.DestroyAdmobBanner ();
		// The banner that Start created must receive each call, in order.
		Assert.Equal ("hidden\nshown\ndestroyed\n", Shown ().Replace ("AdMob: banner ADMOB_BANNER_AD_UNIT_ID at Top ", ""));
	}

	[Fact]
	public void NoBannerWhenAdsWereRemoved () {
		// RemoveAds is set before Start, so Start must create no banner.
		PlayerPrefs.SetString ("RemoveAds", "Yes");
		Start ();
		Assert.Equal ("", Shown ());
	}
}
