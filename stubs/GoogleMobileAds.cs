// Stand-in for the Google Mobile Ads (AdMob) plug-in, an ad service: nothing is fetched or shown; each ad
// keeps what was loaded and how often it was shown.
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api {
	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public enum AdPosition { Top, Bottom }

	public class AdRequest {
		public class Builder {
			public AdRequest Build () {
				return new AdRequest();
			}
		}
	}

	public class BannerView {
		public static readonly List<BannerView> made = new List<BannerView>();
		public AdRequest loaded { get; private set; }
		public int shown { get; private set; }

		public BannerView (string adUnitId, AdSize adSize, AdPosition position) {
			made.Add(this);
		}

		public void LoadAd (AdRequest request) {
			loaded = request;
		}

		public void Show () {
			shown++;
			Debug.Log("AdMob banner shown");
		}
	}

	/// <summary>
	/// Shows only once loaded.
	/// </summary>
	public class InterstitialAd {
		public static readonly List<InterstitialAd> made = new List<InterstitialAd>();
		public AdRequest loaded { get; private set; }
		public int shown { get; private set; }

		public InterstitialAd (string adUnitId) {
			made.Add(this);
		}

		public void LoadAd (AdRequest request) {
			loaded = request;
		}

		public void Show () {
			if (loaded != null) {
				shown++;
				Debug.Log("AdMob interstitial shown");
			}
		}
	}
}
