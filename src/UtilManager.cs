using System;

/// <summary>
/// Clock of the game: UTC time and local time (UTC plus the device's time-zone offset).
/// </summary>
public class UtilManager
{
    public static UtilManager Instance { get; } = new UtilManager();

    public DateTime GetUTCTime()
    {
        return DateTime.UtcNow;
    }

    public DateTime GetTimeWithOffset()
    {
        var utc = DateTime.UtcNow;
        return utc + TimeZoneInfo.Local.GetUtcOffset(utc);
    }
}
