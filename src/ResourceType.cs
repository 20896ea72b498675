/// <summary>
/// Currencies a reward or an offer is counted in.
/// </summary>
public enum ResourceType
{
    Coin,
    JumpToken,
}
