using PackOffers;
using System;

/// <summary>
/// One promo or shop offer as deserialized from config data.
/// </summary>
[Serializable]
public struct PromoActionConfig
{
  public string productId;
  /// <summary>
  /// Product id that this offer replaces.
  /// </summary>
  public string oldProductId;
  public string productName;
  public ContentType contentType;
  public OfferType offerType;
  public string car;
  public string trailer;
  public int tokens;
  public int coins;
  public string tokensIcon;
  public string coinsIcon;
  public int discountValue;
  public string[] restrictions;
  /// <summary>
  /// Integer values compared against ShopScheme numbers, which start at 1.
  /// </summary>
  public int[] shopSchemeRestrictions;
}
