using System;
using Il2CppDummyDll;

/// <summary>
/// Each show call takes two callbacks: one on finish or reward, one on cancellation.
/// </summary>
[Token(Token = "0x2000026")]
public interface IAds
{
    [Token(Token = "0x6000130")]
    void ShowInterstitial(Action onFinished, Action onCancelled);
    
    [Token(Token = "0x6000131")]
    void ShowRewarded(Action onReward, Action onCancelled);

    bool IsRewardReady();

    /// <summary>
    /// Shows a rewarded ad for the placement; onReward runs once it was watched.
    /// </summary>
    void EarnReward((RewardedAdsSource source, RewardedAdsPlacement placement) placement, Action onReward);

    /// <summary>
    /// Answers through the callback whether a rewarded ad can be shown for the placement.
    /// </summary>
    void CheckRewardedAvailability((string source, string placement) placement, Action<bool> onChecked);

    void HideBanner();
}
