/*
 * Contract for app-wide ad setup: initialize with an app id, set volume or mute, and choose iOS
 * pause on background.
 */
namespace GoogleMobileAds.Common {

	public interface IMobileAdsClient {

		void Initialize(string appId);

		void SetApplicationVolume(float volume);

		void SetApplicationMuted(bool muted);

		void SetiOSAppPauseOnBackground(bool pause);
	}
}
