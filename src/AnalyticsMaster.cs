/// <summary>
/// Name parts of analytics counters.
/// </summary>
public static class AnalyticsMaster
{
    public const string COUNT_METERS_POSTFIX = "_count";
}
