/// <summary>
/// Where a rewarded ad was asked for.
/// </summary>
public enum RewardedAdsSource
{
    UI,
}
