using System;
using UnityEngine;

/// <summary>
/// The application's settings, read once from the "Preferences" resource (JSON) when it ships,
/// otherwise the defaults.
/// </summary>
[Serializable]
public class Preferences
{
    private static Preferences _instance;

    public static Preferences Instance
    {
        get
        {
            if (_instance == null)
            {
                var asset = Resources.Load<TextAsset>("Preferences");
                _instance = asset != null ? JsonUtility.FromJson<Preferences>(asset.text) : new Preferences();
            }

            return _instance;
        }
    }

    public Settings settings = new Settings();

    [Serializable]
    public class Settings
    {
        public ApplicationSettings applicationSettings = new ApplicationSettings();
    }

    [Serializable]
    public class ApplicationSettings
    {
        public AbilitySettings abilitySettings = new AbilitySettings();
    }
}
