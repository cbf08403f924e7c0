// Stand-in for Unity Ads: every ad "shows" at once and finishes.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished,
        Skipped,
        Failed
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>Ready once initialized (until Engine.Reset). Show() uses the placement "video".</summary>
    public static class Advertisement
    {
        public static bool isInitialized { get; private set; }

        static Advertisement()
        {
            Engine.resetting += () => isInitialized = false;
        }

        public static void Initialize(string _gameId)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static bool IsReady(string _placementId)
        {
            return isInitialized;
        }

        public static void Show()
        {
            Show("video", null);
        }

        /// <summary>Prints "Ad shown: &lt;placement&gt;" and runs the callback with Finished.</summary>
        public static void Show(string _placementId, ShowOptions _options)
        {
            Debug.Log("Ad shown: " + _placementId);
            _options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
