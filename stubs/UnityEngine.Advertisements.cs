// A plain stand-in for the Unity Ads API (UnityEngine.Advertisements), not the API: it serves no ads.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool isSupported = true;
		public static bool isInitialized;
		// What the viewer does with the next video shown.
		public static ShowResult result = ShowResult.Finished;

		public static void Initialize (string gameId, bool testMode) {
			isInitialized = true;
		}

		public static bool IsReady () {
			return isInitialized;
		}

		public static bool IsReady (string placementId) {
			return isInitialized;
		}

		public static void Show () {
			Console.WriteLine ("Unity Ads: video ad shown at placement video");
		}

		public static void Show (string placementId, ShowOptions options) {
			Console.WriteLine ("Unity Ads: video ad shown at placement " + placementId);
			options.resultCallback (result);
		}
	}
}
