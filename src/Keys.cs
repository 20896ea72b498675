namespace EvbeVel.Settings
{
    /// <summary>
    /// Keys of the values kept with Variable.
    /// </summary>
    public enum Keys
    {
        FIRST_ORDER_SHOP_ENTRANCE,
        FIRST_VISIT_AD_WINDOW,
        LAST_TIME_AD_TOKENS_REWARDED,
        CUSTOM_SHOP_SCHEME,
        LAST_IAP_PACK_DISCOUNT,
        LAST_IAP_PACK_IMMORTAL
    }
}
