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
        public const int NONE = 0, BANNER = 4, REWARDED_VIDEO = 128;

        private static int _initialized;
        private static IRewardedVideoAdListener _rewardedListener;
        public static readonly List<int> Shown = new List<int>();

        public static bool isInitialized(int adType) => adType != NONE && (_initialized & adType) == adType;

        // Ads of an initialized type count as loaded: the stand-in has one ready at all times.
        public static bool isLoaded(int adType) => isInitialized(adType);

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
