/// <summary>
/// Table keys named in code.
/// </summary>
public static class LocalizationKeys
{
    public const string MiningTimeTitle = "mining.time.title";
    public const string MiningResourceTitle = "mining.resource.title";
    public const string ReachedLimits = "limits.reached";
}
