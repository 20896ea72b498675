/*
 * Implements the ad interface without showing anything. Interstitial and rewarded requests call
 * their finish or reward callback at once, on the same call stack, cancel callbacks never run, and
 * a reward always reports ready.
 */
using System;
using com.telrovex.debug;
using UnityEngine;
using Zenject;

public class EditorAdsManager : IAds
{
    public void Init()
    {
    }

    public void ShowInterstitial(Action onFinished, Action onCancelled)
    {
        // Called without a null check, so callers must pass a callback.
        onFinished();
    }

    public void ShowRewarded(Action onReward, Action onCancelled)
    {
        onReward();
    }

    /// <summary>
    /// The editor has an ad ready at all times.
    /// </summary>
    public bool IsRewardReady()
    {
        return true;
    }

    public void EarnReward((RewardedAdsSource source, RewardedAdsPlacement placement) placement, Action onReward)
    {
        Debug.Log($"EditorAdsManager: rewarded ad for {placement.source}/{placement.placement}");
        // No cancel callback is passed, and this class never runs one anyway.
        ShowRewarded(onReward, null);
    }

    public void CheckRewardedAvailability((string source, string placement) placement, Action<bool> onChecked)
    {
        onChecked?.Invoke(IsRewardReady());
    }

    public void HideBanner()
    {
    }
}
