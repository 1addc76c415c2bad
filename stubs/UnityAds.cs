// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements), an ad service, so plain: Show
// plays at once and answers the result callback with Finished.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Finished }

	public class ShowOptions { public Action<ShowResult> resultCallback; }

	public static class Advertisement {
		static bool ready;
		public static bool isSupported { get { return true; } }
		public static void Initialize (string appId, bool testMode) { ready = true; Engine.Print ("Unity Ads: initialize " + appId); }
		public static bool isReady () { return ready; }
		public static void Show (string zoneId, ShowOptions options) {
			Engine.Print ("Unity Ads: show video");
			if (options != null && options.resultCallback != null) options.resultCallback (ShowResult.Finished);
		}
	}
}
