using System;

/// <summary>
/// Wrapper so a promo array can be deserialized as a root object.
/// </summary>
[Serializable]
public struct PromoActionsList
{
  public PromoActionConfig[] promos;
}
