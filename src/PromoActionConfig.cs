using PackOffers;
using System;
using System.Collections.Generic;
using UnityEngine;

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
  public string uniqueID;
  /// <summary>
  /// PromoActionTag names or, for shop packs, the pack number ("3", "9").
  /// </summary>
  public string[] tags;
  public PackTypeAndParam packTypeAndParam;
  /// <summary>
  /// How long the promo runs, in milliseconds.
  /// </summary>
  public long promoTime;
  public Sprite packIcon;
  public int packNumber;
  public float promoButtonClickedTime;
  public int promoLevel;
  public int maxLevel;
  public int moneyPrice;
  /// <summary>
  /// Ids of the products the offer sells.
  /// </summary>
  public List<string> productConfig;
  /// <summary>
  /// Names of windows that hold the promo back while open.
  /// </summary>
  public string[] blockedByUI;
  /// <summary>
  /// Set once the offer was taken out of its list.
  /// </summary>
  [NonSerialized] public bool removed;

  [Serializable]
  public struct PackTypeAndParam
  {
    public PromoPackType Type;
    public PackParam Param;
  }

  [Serializable]
  public struct PackParam
  {
    /// <summary>
    /// Id of the reward the promo grants.
    /// </summary>
    public string S;
  }

  // A default config (no product) stands for "no offer", so it compares equal to null.
  public static bool operator ==(PromoActionConfig config, object other) => other == null ? config.productId == null : config.Equals(other);
  public static bool operator !=(PromoActionConfig config, object other) => !(config == other);
}
