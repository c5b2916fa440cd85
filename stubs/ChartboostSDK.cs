// A plain stand-in for the Chartboost SDK (ChartboostSDK), not the SDK: it serves no ads.
using System;
using System.Collections.Generic;

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation HomeScreen = new CBLocation ("HomeScreen");
		readonly string name;

		CBLocation (string name) {
			this.name = name;
		}

		public override string ToString () {
			return name;
		}
	}

	public static class Chartboost {
		public static HashSet<CBLocation> interstitials = new HashSet<CBLocation>();
		public static HashSet<CBLocation> rewardedVideos = new HashSet<CBLocation>();
		public static Action<CBLocation, int> didCompleteRewardedVideo;
		public static int reward = 1;

		public static void cacheInterstitial (CBLocation location) {
			interstitials.Add (location);
		}

		public static void cacheRewardedVideo (CBLocation location) {
			rewardedVideos.Add (location);
		}

		public static bool hasInterstitial (CBLocation location) {
			return interstitials.Contains (location);
		}

		public static bool hasRewardedVideo (CBLocation location) {
			return rewardedVideos.Contains (location);
		}

		public static void showInterstitial (CBLocation location) {
			interstitials.Remove (location);
			Console.WriteLine ("Chartboost: interstitial shown at " + location);
		}

		public static void showRewardedVideo (CBLocation location) {
			rewardedVideos.Remove (location);
			Console.WriteLine ("Chartboost: rewarded video shown at " + location);
			// The stub invokes the completion callback at once with a fixed reward of 1; the real
			// SDK calls it only after the viewer finishes a video.
			didCompleteRewardedVideo?.Invoke (location, reward);
		}
	}
}
