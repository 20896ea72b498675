/// <summary>
/// Shop constants: saved-value keys of the discount offers, the discount label's time and the legal pages.
/// </summary>
public static class Constants
{
    /// <summary>
    /// Seconds the discounted shop stays open; the discount label goes after half of it.
    /// </summary>
    public const float DISCOUNTED_SHOP_WINOW_TIME = 60f;

    // Keys of the saved product ids of the running discount and "immortal" offers (empty when none).
    public const string DISCOUNT_PRODUCT_ID = "discount_product_id";
    public const string IMMORTAL_PRODUCT_ID = "immortal_product_id";

    public static string PRIVACY_POLICY_URL => PrivacyPolicy.PrivacyPolicyUrl;
    public static string USER_AGREEMENT_URL => PrivacyPolicy.UserAgreementUrl;
}
