/// <summary>
/// Kinds of world-model change: all, or only coins, or only jump tokens.
/// </summary>
public enum ModelChangeType
{
  All,
  Coins,
  JumpTokens,
}
