using UnityEngine;

/// <summary>
/// Cooldown between full-screen offers: after Restart, IsAvailable stays false for Cooldown seconds.
/// </summary>
public static class AdTimer
{
    public static float Cooldown = 30f;
    private static float _lastShown = float.NegativeInfinity;

    public static bool IsAvailable => Time.realtimeSinceStartup - _lastShown >= Cooldown;

    public static void Restart() => _lastShown = Time.realtimeSinceStartup;
}
