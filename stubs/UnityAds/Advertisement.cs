// Stand-in for Unity Ads (UnityEngine.Advertisements): nothing is ready before Initialize; after
// it the "rewardedVideo" placement is ready. A shown ad is showing for 3 seconds of game time,
// timed by a MonoBehaviour on a hidden object kept with DontDestroyOnLoad, then calls
// resultCallback(Finished). Showing a placement that is not ready, or while an ad is showing,
// calls resultCallback(Failed) at once.

using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private const string RewardedPlacement = "rewardedVideo";
        private const float ShowSeconds = 3f;

        private static bool _initialized;
        private static AdShowTimer _timer;

        public static bool isShowing
        {
            get { return _timer != null && _timer.Showing; }
        }

        public static void Initialize(string gameId)
        {
            _initialized = true;
            Debug.Log("[Unity Ads] initialized: " + gameId);
        }

        /// <summary>
        /// Stand-in only: not initialized again, as on a fresh start.
        /// </summary>
        public static void Reset()
        {
            _initialized = false;
        }

        public static bool IsReady(string placementId)
        {
            return _initialized && placementId == RewardedPlacement;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Action<ShowResult> resultCallback = options == null ? null : options.resultCallback;
            if (!IsReady(placementId) || isShowing)
            {
                Debug.Log("[Unity Ads] cannot show: " + placementId);
                if (resultCallback != null)
                {
                    resultCallback(ShowResult.Failed);
                }

                return;
            }

            if (_timer == null)
            {
                GameObject holder = new GameObject("UnityAds");
                Object.DontDestroyOnLoad(holder);
                _timer = holder.AddComponent<AdShowTimer>();
            }

            Debug.Log("[Unity Ads] showing: " + placementId);
            _timer.Begin(resultCallback, ShowSeconds);
        }
    }

    /// <summary>
    /// Stand-in only: times the ad being shown.
    /// </summary>
    internal class AdShowTimer : MonoBehaviour
    {
        private Action<ShowResult> _resultCallback;

        public bool Showing { get; private set; }

        public void Begin(Action<ShowResult> resultCallback, float seconds)
        {
            _resultCallback = resultCallback;
            Showing = true;
            Invoke("Finish", seconds);
        }

        private void Finish()
        {
            Action<ShowResult> resultCallback = _resultCallback;
            _resultCallback = null;
            Showing = false;
            Debug.Log("[Unity Ads] ad finished");
            if (resultCallback != null)
            {
                resultCallback(ShowResult.Finished);
            }
        }
    }
}
