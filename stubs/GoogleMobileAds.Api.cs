// A plain stand-in for Google Mobile Ads (GoogleMobileAds.Api), not the SDK: it serves no ads.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest ();
			}
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize ();
	}

	public enum AdPosition { Top }

	public class BannerView {
		readonly string unit;
		readonly AdPosition position;

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			unit = adUnitId;
			this.position = position;
		}

		void Say (string what) {
			Console.WriteLine ("AdMob: banner " + unit + " at " + position + " " + what);
		}

		public void LoadAd (AdRequest request) { Say ("loaded"); }
		public void Show () { Say ("shown"); }
		public void Hide () { Say ("hidden"); }
		public void Destroy () { Say ("destroyed"); }
	}

	public class InterstitialAd {
		readonly string unit;
		bool loaded;
		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd (string adUnitId) {
			unit = adUnitId;
		}

		public void LoadAd (AdRequest request) {
			// The stub marks the ad ready at once; the real SDK loads asynchronously, so IsLoaded
			// stays false until the load completes.
			loaded = true;
		}

		public bool IsLoaded () {
			return loaded;
		}

		// Shows the ad; the viewer closes it at once.
		public void Show () {
			loaded = false;
			Console.WriteLine ("AdMob: interstitial shown for unit " + unit);
			OnAdClosed?.Invoke (this, EventArgs.Empty);
		}
	}
}
