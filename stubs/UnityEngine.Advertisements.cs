// Stand-in for the ad service (UnityEngine.Advertisements): no ad is fetched; an ad shown plays at
// once, is written to the console, and finishes.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool allowPrecache;
        public static string gameId;
        public static bool testMode;

        public static bool isSupported => true;

        public static void Initialize(string appId, bool testMode)
        {
            gameId = appId;
            Advertisement.testMode = testMode;
        }

        public static bool isReady(string zoneId = null) => gameId != null;

        public static void Show(string zoneId = null, ShowOptions options = null)
        {
            Console.WriteLine("ad shown: " + (zoneId ?? "default zone"));
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
