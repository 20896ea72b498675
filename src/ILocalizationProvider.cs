/*
 * Contract for looking up localized text by key, reporting the current language, and raising
 * OnLocaleChanged when the language changes.
 */
using System;
using Il2CppDummyDll;

[Token(Token = "0x2000069")]
public interface ILocalizationProvider
{
    [Token(Token = "0x14000005")]
    event Action OnLocaleChanged;
    
    [Token(Token = "0x17000048")]
    Localization.LanguageEnum CurrentLanguage
    {
        [Token(Token = "0x60002E3")]
        get;
    }
    
    [Token(Token = "0x60002E4")]
    string GetLocalization(string key);
    
    /// <summary>
    /// Overload that takes params arguments for text that needs values filled in.
    /// </summary>
    [Token(Token = "0x60002E5")]
    string GetLocalization(string key, params object[] parameters);
}
