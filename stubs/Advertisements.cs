// Stand-in for the Unity Ads service (UnityEngine.Advertisements): a plain stand-in. It is
// supported, Initialize makes it ready, and Show completes at once and reports Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool ready;
        public static bool allowPrecache;
        public static bool isSupported => true;
        public static bool isShowing => false;
        public static void Initialize(string appId, bool testMode) => ready = true;
        public static bool isReady() => ready;
        public static void Show(string zoneId = null, ShowOptions options = null)
        {
            Host.AdvertsShown++;
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
        internal static void Reset() => ready = allowPrecache = false;
    }
}
