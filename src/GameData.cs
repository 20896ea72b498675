using UnityEngine;

/// <summary>
/// Owned items (tyres by name) as yes/no flags in PlayerPrefs under "data_" + name.
/// </summary>
public class GameData
{
    public const string PREFIX = "data_";

    public void Set(string key, bool value)
    {
        PlayerPrefs.SetInt(PREFIX + key, value ? 1 : 0);
    }

    public bool Get(string key)
    {
        return PlayerPrefs.GetInt(PREFIX + key, 0) == 1;
    }
}
