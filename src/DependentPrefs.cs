using UnityEngine;

/// <summary>
/// Saved values other features depend on.
/// </summary>
public static class DependentPrefs
{
    private const string TUTORIAL_LEVEL_COUNTER = "TutorialLevelCounter";

    /// <summary>
    /// How many tutorial levels the player has gone through.
    /// </summary>
    public static int TutorialLevelCounter
    {
        get => PlayerPrefs.GetInt(TUTORIAL_LEVEL_COUNTER);
        set => PlayerPrefs.SetInt(TUTORIAL_LEVEL_COUNTER, value);
    }
}
