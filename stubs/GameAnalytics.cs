// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK), an analytics service that is not rebuilt:
// an event is logged instead of sent.
namespace GameAnalyticsSDK {

	public static class GameAnalytics {
		public static void NewProgressionEvent (GAProgressionStatus status, string progression01, string progression02) =>
			UnityEngine.Debug.Log ("GameAnalytics: progression " + status + " " + progression01 + ":" + progression02);
	}
}
