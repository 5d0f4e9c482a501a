// Stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that is not rebuilt: an ad is
// ready 5 seconds of Time.time after Initialize and after each Show, and plays to the end at once.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		static float readyAt = float.MaxValue;

		public static void Initialize (string gameId, bool testMode) => readyAt = Time.time + 5;

		public static bool IsReady (string placementId) => Time.time >= readyAt;

		public static void Show (string placementId, ShowOptions options) {
			Debug.Log ("Unity Ads: " + placementId + " played");
			readyAt = Time.time + 5;
			options.resultCallback (ShowResult.Finished);
		}
	}
}
