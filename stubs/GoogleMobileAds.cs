// Stand-in for Google Mobile Ads (GoogleMobileAds.Api, AdMob), an ad service that is not rebuilt:
// a rewarded video is loaded 5 seconds of Time.time after LoadAd; showing it only logs.
using System;

namespace GoogleMobileAds.Api {

	public class AdRequest {
		public class Builder {
			public AdRequest Build () => new AdRequest ();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }

	public class RewardBasedVideoAd {
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd ();
		float loadedAt = float.MaxValue;

		public void LoadAd (AdRequest request, string adUnitId) => loadedAt = UnityEngine.Time.time + 5;

		public bool IsLoaded () => UnityEngine.Time.time >= loadedAt;

		public void Show () {
			UnityEngine.Debug.Log ("AdMob: rewarded video shown");
			loadedAt = float.MaxValue;
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;

		public InterstitialAd (string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd (AdRequest request) => UnityEngine.Debug.Log ("AdMob: interstitial " + adUnitId + " loading");
	}
}
