/// <summary>
/// Keys the ad side keeps its counters under.
/// </summary>
public static class AdMobAdManager
{
    public const string RACING_METERS_KEY = "racing_meters";
}
