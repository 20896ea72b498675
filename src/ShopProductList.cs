/*
 * Serializable shop catalog that splits its promo configs into money offers and car offers.
 */
using System;

[Serializable]
public struct ShopProductList
{
  public PromoActionConfig[] money;
  public PromoActionConfig[] cars;
}
