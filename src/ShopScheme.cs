/// <summary>
/// Explicit values start at 1, so default zero matches no scheme.
/// </summary>
public enum ShopScheme
{
  DefaultShop = 1,
  ShopWithSubs = 2,
  FlowShop = 3,
}
