using UnityEngine;

/// <summary>
/// PlayerPrefs for value types it lacks; a bool is kept as the int 1 or 0.
/// </summary>
public static class PlayerPrefsX
{
    public static void SetBool(string key, bool value) => PlayerPrefs.SetInt(key, value ? 1 : 0);
}
