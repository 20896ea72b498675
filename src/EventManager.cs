using System;

/// <summary>
/// Game-wide events that screens raise and listen to without knowing each other.
/// </summary>
public static class EventManager
{
    // Raised when the rewards filed for the time away have changed (e.g. were cleared).
    public static Action OnRewardFromElapsedChanged;

    // Raised when a payout (such as the bonus panel's) should refresh the player's info.
    public static event Action OnCompleteLevelUpdatePlayerInfo;

    public static void CompleteLevelUpdatePlayerInfo()
    {
        OnCompleteLevelUpdatePlayerInfo?.Invoke();
    }
}
