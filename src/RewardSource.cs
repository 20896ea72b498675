/// <summary>
/// Where a shown reward came from.
/// </summary>
public enum RewardSource
{
    None,
    Promo,
    Notification,
}
