/*
 * Thin wrappers over PlayerPrefs, plus a colour stored as text. SetColor and GetColor share one
 * four-part format, so a change to either must be made in both.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// Saved settings and purchases, kept in PlayerPrefs.
/// </summary>
public static class SaveLoad
{
    public static int GetInt(string key) => PlayerPrefs.GetInt(key);

    public static void SetInt(string key, int value) => PlayerPrefs.SetInt(key, value);

    public static float GetFloat(string key, float defaultValue = 0f) => PlayerPrefs.GetFloat(key, defaultValue);

    public static void SetFloat(string key, float value) => PlayerPrefs.SetFloat(key, value);

    /// <summary>
    /// Saved as "r;g;b;a".
    /// </summary>
    public static void SetColor(string key, Color color)
    {
        // Invariant culture keeps '.' as the decimal point whatever the device locale, so GetColor
        // parses it back the same way; for example, red with full alpha is saved as "1;0;0;1".
        PlayerPrefs.SetString(key, string.Format(CultureInfo.InvariantCulture, "{0};{1};{2};{3}", color.r, color.g, color.b, color.a));
    }

    public static Color GetColor(string key, Color defaultColor)
    {
        string[] parts = PlayerPrefs.GetString(key, "").Split(';');
        // A missing key gives "" and one part, so the default is returned.
        if (parts.Length != 4)
            return defaultColor;
        float Part(int i) => float.Parse(parts[i], CultureInfo.InvariantCulture);
        return new Color(Part(0), Part(1), Part(2), Part(3));
    }

    public static void SetMultyString(string key, string value) => PlayerPrefs.SetString(key, value);
}
