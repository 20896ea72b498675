// Stand-in for the Appodeal ads SDK (no ad network here): records what it was set up for and logs what it is asked to show. A shown
// rewarded video is an object on screen (AppodealAd) that plays for half a second of the frame loop and then reports finished and closed; AppodealAd.Close ends it early (closed, not finished). Offline, no ad loads.
using System.Collections.Generic;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common
{
    public interface IRewardedVideoAdListener
    {
        void onRewardedVideoLoaded(bool precache);
        void onRewardedVideoFailedToLoad();
        void onRewardedVideoShowFailed();
        void onRewardedVideoShown();
        void onRewardedVideoFinished(double amount, string name);
        void onRewardedVideoClosed(bool finished);
        void onRewardedVideoExpired();
        void onRewardedVideoClicked();
    }
}

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int NONE = 0, BANNER = 4, REWARDED_VIDEO = 128;

        private static int _initialized;
        private static IRewardedVideoAdListener _rewardedListener;

        public static void initialize(string appKey, int adTypes, bool hasConsent = true)
        {
            _initialized |= adTypes;
            if (isLoaded(adTypes & REWARDED_VIDEO)) _rewardedListener?.onRewardedVideoLoaded(false);
        }

        public static bool isInitialized(int adType) => adType != NONE && (_initialized & adType) == adType;

        // Ads of an initialized type count as loaded while the device is online.
        public static bool isLoaded(int adType) => isInitialized(adType) && UnityEngine.Application.internetReachability != UnityEngine.NetworkReachability.NotReachable;

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => _rewardedListener = listener;

        public static bool show(int adType)
        {
            bool rewarded = (adType & REWARDED_VIDEO) != 0;
            if (!isLoaded(adType))
            {
                if (rewarded) _rewardedListener?.onRewardedVideoShowFailed();
                return false;
            }
            UnityEngine.Debug.Log("Appodeal: shown ad type " + adType);
            if (rewarded && _rewardedListener != null)
            {
                new UnityEngine.GameObject("AppodealAd").AddComponent<AppodealAd>().listener = _rewardedListener;
                _rewardedListener.onRewardedVideoShown();
            }
            return true;
        }

        public static void hide(int adType) { }
    }

    // The rewarded video on screen: it reports on the frame loop, finished after Length seconds or cancelled by Close.
    public class AppodealAd : UnityEngine.MonoBehaviour
    {
        private const float Length = 0.5f;
        internal IRewardedVideoAdListener listener;
        private float _played;

        private void Update()
        {
            _played += UnityEngine.Time.unscaledDeltaTime;
            if (_played >= Length) End(true);
        }

        public void Close() => End(false);

        private void End(bool finished)
        {
            if (listener == null) return;
            var l = listener;
            listener = null;
            Destroy(gameObject);
            if (finished) l.onRewardedVideoFinished(0, string.Empty);
            l.onRewardedVideoClosed(finished);
        }
    }
}
