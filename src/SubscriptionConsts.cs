/// <summary>
/// Saved keys of the subscription offer.
/// </summary>
public static class SubscriptionConsts
{
    /// <summary>
    /// Whether the subscription screen should still be offered; cleared once a subscription is found.
    /// </summary>
    public const string NEED_SHOW_SUBS_SCREEN_KEY = "need_show_subs_screen";
}
