// Stand-in for the Appodeal ads SDK (no ad network here): records what it was set up for and asked to show.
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
        public const int NONE = 0, INTERSTITIAL = 3, BANNER = 4, BANNER_BOTTOM = 8, BANNER_TOP = 16, REWARDED_VIDEO = 128;

        private static int _initialized;
        private static IRewardedVideoAdListener _rewardedListener;
        public static string AppKey { get; private set; }
        public static readonly List<int> Shown = new List<int>();
        public static int LastShown => Shown.Count > 0 ? Shown[Shown.Count - 1] : NONE;

        public static void initialize(string appKey, int adTypes, bool hasConsent = true)
        {
            AppKey = appKey;
            _initialized |= adTypes;
            if ((adTypes & REWARDED_VIDEO) != 0) _rewardedListener?.onRewardedVideoLoaded(false);
        }

        public static bool isInitialized(int adType) => adType != NONE && (_initialized & adType) == adType;

        // Ads of an initialized type count as loaded: the stand-in has one ready at all times.
        public static bool isLoaded(int adType) => isInitialized(adType);

        public static void setRewardedVideoCallbacks(IRewardedVideoAdListener listener) => _rewardedListener = listener;

        public static bool show(int adType)
        {
            bool rewarded = (adType & REWARDED_VIDEO) != 0;
            if (!isLoaded(adType))
            {
                if (rewarded) _rewardedListener?.onRewardedVideoShowFailed();
                return false;
            }
            Shown.Add(adType);
            UnityEngine.Debug.Log("Appodeal: shown ad type " + adType);
            if (rewarded && _rewardedListener != null)
            {
                _rewardedListener.onRewardedVideoShown();
                _rewardedListener.onRewardedVideoFinished(0, string.Empty);
                _rewardedListener.onRewardedVideoClosed(true);
            }
            return true;
        }

        public static readonly List<int> Hidden = new List<int>();

        public static void hide(int adType) => Hidden.Add(adType);
    }
}
