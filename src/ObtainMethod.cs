/// <summary>
/// Ways an item can be obtained: with coins, with tokens, or by watching ads.
/// </summary>
public enum ObtainMethod
{
  Coins,
  Tokens,
  ADS,
}
