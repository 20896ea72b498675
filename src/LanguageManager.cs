using System.Globalization;

/// <summary>
/// The device's language and country as two-letter codes, as the game's server expects them.
/// </summary>
public static class LanguageManager
{
    public static string language => CultureInfo.CurrentCulture.TwoLetterISOLanguageName;

    public static string country => RegionInfo.CurrentRegion.TwoLetterISORegionName;
}
