using UnityEngine;

/// <summary>
/// Factory values kept in PlayerPrefs.
/// </summary>
public static class FactoryPlayerPrefs
{
    private const string LAST_OPENED_FACTORY_ID = "LastOpenedFactoryID";
    private const string CHECKING_FACTORY_CHANGE = "CheckingFactoryChange";

    /// <summary>
    /// ID of the factory the player opened last; empty before any.
    /// </summary>
    public static string LastOpenedFactoryID
    {
        get => PlayerPrefs.GetString(LAST_OPENED_FACTORY_ID);
        set => PlayerPrefs.SetString(LAST_OPENED_FACTORY_ID, value);
    }

    /// <summary>
    /// How many times the factory with this ID has changed (0 when never).
    /// </summary>
    public static int GetCheckingFactoryChange(string factoryId)
    {
        return PlayerPrefs.GetInt(CHECKING_FACTORY_CHANGE + factoryId);
    }
}
