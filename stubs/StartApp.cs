// Stand-in for the StartApp SDK (StartApp), an ad service that is not rebuilt: one ad loads at a time;
// showing it logs, and the back key closes a shown ad.
namespace StartApp {

	public static class StartAppWrapper {
		static bool loaded, shown;

		public static void loadAd () => loaded = true;

		public static void showAd () {
			if (!loaded)
				return;
			loaded = false;
			shown = true;
			UnityEngine.Debug.Log ("StartApp: ad shown");
		}

		/// <summary>Closes a shown ad and returns true; with none shown, returns false.</summary>
		public static bool onBackPressed (string gameObjectName) {
			bool wasShown = shown;
			shown = false;
			return wasShown;
		}
	}
}
