/// <summary>
/// Shop scheme variants numbered from 1, so the default value 0 matches no member.
/// </summary>
public enum ShopScheme
{
  DefaultShop = 1,
  ShopWithSubs = 2,
  FlowShop = 3,
  AndroidGMS = 4,
  IOS = 5,
  Web = 6,
  UWP = 7,
  BundlePacksPromoUSA = 8,
  BundlePacksPromoUSA1 = 9,
  ShopDiscountPromo = 10,
}
