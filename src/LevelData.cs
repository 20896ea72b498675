using UnityEngine;

/// <summary>
/// Analytics data kept between sessions.
/// </summary>
public static class LevelData
{
    /// <summary>
    /// Which offer the player last went on to buy.
    /// </summary>
    public static class WillBuyData
    {
        private const string KEY = "will_buy_data";

        public static void WillBuySetValue(string shownType) => PlayerPrefs.SetString(KEY, shownType);
    }

    /// <summary>
    /// How the starter offer was shown.
    /// </summary>
    public static class StarterPackShow
    {
        public const string PackShownType = "pack";
        public const string DiscountShownType = "discount";
    }
}
