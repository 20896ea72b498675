using Il2CppDummyDll;

/// <summary>
/// Language passed as a plain int, unlike ILocalizationProvider's Localization.LanguageEnum.
/// </summary>
[Token(Token = "0x2000068")]
public interface ILocalizationLoader
{
    [Token(Token = "0x60002E0")]
    string Load(int lang);

    /// <summary>
    /// Keeps the player's choice and loads its table.
    /// </summary>
    void SetLanguage(LANGUAGE language);
}
