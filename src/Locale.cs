/// <summary>
/// Looks up a WordKey in the loaded localization table.
/// </summary>
public static class Locale
{
    public static string GetLocaleStringByType(WordKey key) => Localization.GetTranslation(key.ToString());
}
