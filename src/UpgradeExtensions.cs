using UnityEngine;

/// <summary>
/// Upgrade prices by level: the first level costs BASE_PRICE and each next one PercentPlus percent
/// more. SetNextLvlPrice fixes the next level's price in PlayerPrefs, so a later change of the
/// percentage leaves prices already set alone.
/// </summary>
public static class UpgradeExtensions
{
    public const int BASE_PRICE = 1000;

    public static int PercentPlus = 25;

    private static string Key(Game.Upgrade upgrade, int lvl) => upgrade + "Price" + lvl;

    public static int GetUpgradePrice(this Game.Upgrade upgrade, int lvl)
    {
        if (PlayerPrefs.HasKey(Key(upgrade, lvl)))
            return PlayerPrefs.GetInt(Key(upgrade, lvl));
        float price = BASE_PRICE;
        for (int i = 0; i < lvl; i++)
            price *= 1 + PercentPlus / 100f;
        return Mathf.RoundToInt(price);
    }

    public static void SetNextLvlPrice(this Game.Upgrade upgrade, int lvl)
    {
        PlayerPrefs.SetInt(Key(upgrade, lvl + 1), Mathf.RoundToInt(upgrade.GetUpgradePrice(lvl) * (1 + PercentPlus / 100f)));
    }
}
