using Firebase.Analytics;

/// <summary>
/// Named statistics events sent to Firebase Analytics.
/// </summary>
public static class FirebaseAnalyticsIntegration
{
    public const string PROMOCODE_WRONG_EVENT = "promocode_wrong";

    public static void StatsEventPromocodeWrong(string scene, string reason)
    {
        FirebaseAnalytics.LogEvent(PROMOCODE_WRONG_EVENT, new Parameter("scene", scene), new Parameter("reason", reason));
    }
}
