using UnityEngine;

/// <summary>
/// Cooldown between full-screen offers.
/// </summary>
public static class AdTimer
{
    public static float Cooldown = 30f;
    private static float _lastShown = float.NegativeInfinity;

    public static bool IsAvailable => Time.realtimeSinceStartup - _lastShown >= Cooldown;
}
