using UnityEngine;

/// <summary>
/// UI switches kept in PlayerPrefs; Respect turns the praise shown for good deliveries on or off
/// (on by default).
/// </summary>
public static class UIControl
{
    private const string RESPECT_KEY = "Respect";

    public static bool Respect
    {
        get => PlayerPrefs.GetInt(RESPECT_KEY, 1) == 1;
    }
}
