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

    private Action _onFinished;

    private Action _onCancelled;

    private bool _isWaitingForRewardedCallback;
    private System.Threading.Tasks.Task _WaitForRewardedCallbackTask;

    private void ShowBadConnectionInfo()
    {
    }

    public void ShowInterstitial(Action onFinished, Action onCancelled)
    {
        // When no video is loaded, the stored callbacks are kept and nothing is shown.
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            _onFinished = onFinished;
            _onCancelled = onCancelled;
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
        else
        {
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
        _WaitForRewardedCallbackTask = WaitForRewardedCallback();
    }

    public void onRewardedVideoClosed(bool finished)
    {
        Debug.LogError("=onRewardedVideoClosed " + finished);
        // Ends the polling loop started in onRewardedVideoFinished, which then invokes the reward.
        _isWaitingForRewardedCallback = false;
    }

    public void onRewardedVideoExpired()
    {
        Debug.LogError("=onRewardedVideoExpired");
    }

    public void onRewardedVideoClicked()
    {
        Debug.LogError("=onRewardedVideoClicked");
    }

    /// <summary>
    /// Polls every 50 ms until onRewardedVideoClosed clears the flag.
    /// </summary>
    private async System.Threading.Tasks.Task WaitForRewardedCallback()
    {
        while (_isWaitingForRewardedCallback)
        {
            await System.Threading.Tasks.Task.Delay(50);
        }

        try
        {
            // Any exception from the reward is logged and the loading screen is closed so the UI
            // does not stay blocked.
            _onFinished();
        }
        catch (Exception exception)
        {
            Debug.LogException(exception);
            _windowManager.Close(NamesWindows.LoadingScreen);
        }
    }
}
