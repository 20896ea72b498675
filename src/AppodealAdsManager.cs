using System;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using com.telrovex.debug;
using UnityEngine;
using Zenject;

/// <summary>
/// Appodeal rewarded-video wrapper; ShowInterstitial also shows a rewarded video.
/// </summary>
public class AppodealAdsManager : IAds, IRewardedVideoAdListener
{
    [Inject] private IWindowManager _windowManager;
    [Inject] private CrossThreadDispatcher _dispatcher;

    private Action _onFinished;

    private Action _onCancelled;

    private bool _isWaitingForRewardedCallback;

    // The SDK is set up once the game's services are injected: callbacks first, so the first load is reported.
    [Inject]
    public void Init()
    {
        Appodeal.setRewardedVideoCallbacks(this);
        Appodeal.initialize(APP_KEY, Appodeal.REWARDED_VIDEO);
    }

    // The app's key of the ad network is not part of these scripts.
    private const string APP_KEY = "";

    // No video could be shown: the request is cancelled and the player is told why.
    private void ShowBadConnectionInfo()
    {
        _windowManager.Show<BaseInfoWindow>("No video available. Check your internet connection.", false, true, 2f);
        _onCancelled?.Invoke();
    }

    public void ShowInterstitial(Action onFinished, Action onCancelled)
    {
        // When no video is loaded, nothing is shown and the request is cancelled.
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            _onFinished = onFinished;
            _onCancelled = onCancelled;
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
        else
        {
            _onCancelled = onCancelled;
            ShowBadConnectionInfo();
        }
    }

    public void ShowRewarded(Action onReward, Action onCancelled)
    {
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            _onFinished = onReward;
            _onCancelled = onCancelled;
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
        else
        {
            _onCancelled = onCancelled;
            ShowBadConnectionInfo();
        }
    }

    public bool IsRewardReady()
    {
        return Appodeal.isLoaded(Appodeal.REWARDED_VIDEO);
    }

    public void EarnReward((RewardedAdsSource source, RewardedAdsPlacement placement) placement, Action onReward)
    {
        Debug.Log($"=EarnReward {placement.source}/{placement.placement}");
        ShowRewarded(onReward, null);
    }

    public void CheckRewardedAvailability((string source, string placement) placement, Action<bool> onChecked)
    {
        onChecked?.Invoke(IsRewardReady());
    }

    public void HideBanner()
    {
        Appodeal.hide(Appodeal.BANNER);
    }

    public void onRewardedVideoLoaded(bool precache)
    {
        // Called when rewarded video loaded.
        // precache - is true if video was precache and false if it was stream video
        Debug.LogError("=onRewardedVideoLoaded");
    }

    public void onRewardedVideoFailedToLoad()
    {
        Debug.LogError("=onRewardedVideoFailedToLoad");
    }

    public void onRewardedVideoShowFailed()
    {
        Debug.LogError("=onRewardedVideoShowFailed");
    }

    public void onRewardedVideoShown()
    {
        Debug.LogError("=onRewardedVideoShown");
    }

    /// <summary>
    /// The reward is not given here; it waits until the video is closed, so the reward callback
    /// runs after the ad screen is gone.
    /// </summary>
    public void onRewardedVideoFinished(double amount, string name)
    {
        _isWaitingForRewardedCallback = true;
    }

    public void onRewardedVideoClosed(bool finished)
    {
        Debug.LogError("=onRewardedVideoClosed " + finished);
        // A video closed after it finished gives the reward, one closed before cancels; either runs on the main thread.
        Action callback = _isWaitingForRewardedCallback ? _onFinished : _onCancelled;
        _isWaitingForRewardedCallback = false;
        _dispatcher.CallInMainThread(() => InvokeCallback(callback));
    }

    public void onRewardedVideoExpired()
    {
        Debug.LogError("=onRewardedVideoExpired");
    }

    public void onRewardedVideoClicked()
    {
        Debug.LogError("=onRewardedVideoClicked");
    }

    private void InvokeCallback(Action callback)
    {
        try
        {
            // Any exception from the reward is logged and the loading screen is closed so the UI
            // does not stay blocked.
            callback?.Invoke();
        }
        catch (Exception exception)
        {
            Debug.LogException(exception);
            _windowManager.Close(NamesWindows.LoadingScreen);
        }
    }
}
