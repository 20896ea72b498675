using System;
using UnityEngine;
using Zenject;

/// <summary>
/// The loader bound for the UI: hands loading and the language choice on to the localization
/// provider, and gives the current Unix time in seconds.
/// </summary>
public class LocalizationLoader : ILocalizationLoader
{
    [Inject] private ILocalizationProvider _localization;

    public long UnixTime => DateTimeOffset.UtcNow.ToUnixTimeSeconds();

    /// <summary>
    /// Loads the saved language (the LanguageEnum name under "language_selected"), Russian when
    /// none is saved, as soon as the loader is set up.
    /// </summary>
    [Inject]
    private void LoadSaved()
    {
        var lang = Enum.TryParse(PlayerPrefs.GetString("language_selected"), out Localization.LanguageEnum saved)
            ? saved
            : Localization.LanguageEnum.Ru;

        Load((int)lang);
    }

    private ILocalizationLoader Target => _localization as ILocalizationLoader;

    public string Load(int lang) => Target?.Load(lang);

    public void SetLanguage(LANGUAGE language) => Target?.SetLanguage(language);
}

/// <summary>
/// Languages the player picks in the settings. Kept here: a LANGUAGE.cs would clash with
/// Language.cs, as MSBuild compares file names without case.
/// </summary>
public enum LANGUAGE
{
    ENGLISH,
    RUSSIAN,
}
