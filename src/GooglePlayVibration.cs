/// <summary>
/// Vibrates the device. There is no vibrator here, so each request is counted and its length kept.
/// </summary>
public static class GooglePlayVibration
{
    public static int Vibrations { get; private set; }

    public static long LastVibrationMilliseconds { get; private set; }

    public static void VibratorTime(long milliseconds)
    {
        Vibrations++;
        LastVibrationMilliseconds = milliseconds;
    }
}
