// Stand-in for the Unity Ads service (UnityEngine.Advertisements), an ad service: an ad is always
// ready, and a shown video ends at once with the result the host set for it (Finished by default).
using System;

namespace UnityEngine.Advertisements {
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement {
        /// <summary>
        /// How the next video ends: the player watches it through, skips it, or it fails.
        /// </summary>
        public static ShowResult nextResult = ShowResult.Finished;

        public static bool IsReady() { return true; }
        public static bool IsReady(string placementId) { return true; }
        public static void Show() { Console.WriteLine("[ads] video shown"); }
        public static void Show(string placementId, ShowOptions options) {
            ShowResult result = nextResult;
            nextResult = ShowResult.Finished;
            Console.WriteLine("[ads] video " + placementId + ": " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}
