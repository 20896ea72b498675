using System;
using System.Globalization;

/// <summary>
/// Number formatting for the UI.
/// </summary>
public static class FormatHelper
{
    /// <summary>
    /// Short form with up to two decimals: 1500 gives "1.5K", 2000000 gives "2M", 0.256 gives "0.26".
    /// </summary>
    public static string ToShortString2(float value)
    {
        var abs = Math.Abs(value);
        if (abs >= 1e6f) return (value / 1e6f).ToString("0.##", CultureInfo.InvariantCulture) + "M";
        if (abs >= 1e3f) return (value / 1e3f).ToString("0.##", CultureInfo.InvariantCulture) + "K";
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
