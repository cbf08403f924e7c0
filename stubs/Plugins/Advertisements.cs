// Stand-in for Unity Ads: every ad "shows" at once and finishes.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>Ready once initialized (until Engine.Reset). Show() uses the placement "video".</summary>
    public static class Advertisement
    {
        static bool initialized;

        static Advertisement()
        {
            Engine.resetting += () => initialized = false;
        }

        public static void Initialize(string _gameId)
        {
            initialized = true;
        }

        public static bool IsReady()
        {
            return initialized;
        }

        public static bool IsReady(string _placementId)
        {
            return initialized;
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
