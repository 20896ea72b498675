using System;

/// <summary>
/// Date helpers for times kept as whole seconds.
/// </summary>
public static class DateUti
{
    // Int to time: seconds since today's midnight as a time of today (stored times keep only the time of day).
    public static DateTime I2T(int seconds)
    {
        return DateTime.Today.AddSeconds(seconds);
    }
}
