/*
 * Keeps the last instance to run Awake in a static field for other scripts, and loads an AdMob
 * rewarded video or interstitial on request.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleMobileAdsDemoScript : MonoBehaviour {

	public static GoogleMobileAdsDemoScript instance;

	void Awake () {
		instance = this;
	}

	public void RequestRewardBasedVideo () {
		RewardBasedVideoAd.Instance.LoadAd (new AdRequest.Builder ().Build (), "YOUR_ADMOB_REWARDED_VIDEO_ID");
	}

	public void RequestInterstitial () {
		InterstitialAd interstitial = new InterstitialAd ("YOUR_ADMOB_INTERSTITIAL_ID");
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}
}
