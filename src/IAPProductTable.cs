using System.Collections.Generic;
using UnityEngine.Purchasing;

/// <summary>
/// What an in-app product sells.
/// </summary>
public enum PackPurchaseType
{
    Coins,
    Tokens,
    Pack,
    // The coins or jump token that a purchase lacks, offered in their own window.
    Offer,
}

/// <summary>
/// The in-app products and their price-group variants; a product's id is its member name here.
/// </summary>
public static class IAPProductTable
{
    public class Entry
    {
        public readonly string productId;
        public readonly PackPurchaseType packType;

        public Entry(string productId, PackPurchaseType packType)
        {
            this.productId = productId;
            this.packType = packType;
        }
    }

    public static readonly Entry COINS1 = new Entry(nameof(COINS1), PackPurchaseType.Coins);
    public static readonly Entry COINS1_PRICED = new Entry(nameof(COINS1_PRICED), PackPurchaseType.Coins);
    public static readonly Entry COINS1_EXPENSIVE = new Entry(nameof(COINS1_EXPENSIVE), PackPurchaseType.Coins);
    public static readonly Entry COINS1_OVERPRICED = new Entry(nameof(COINS1_OVERPRICED), PackPurchaseType.Coins);
    public static readonly Entry TOKENS1 = new Entry(nameof(TOKENS1), PackPurchaseType.Tokens);
    public static readonly Entry PACK1 = new Entry(nameof(PACK1), PackPurchaseType.Pack);
    public static readonly Entry CAR_PATRIOT = new Entry(nameof(CAR_PATRIOT), PackPurchaseType.Pack);
    public static readonly Entry SUB1 = new Entry(nameof(SUB1), PackPurchaseType.Pack);
    public static readonly Entry PACK9 = new Entry(nameof(PACK9), PackPurchaseType.Pack);
    public static readonly Entry PACK10 = new Entry(nameof(PACK10), PackPurchaseType.Pack);
    public static readonly Entry PACK11 = new Entry(nameof(PACK11), PackPurchaseType.Pack);
    public static readonly Entry PROMO1 = new Entry(nameof(PROMO1), PackPurchaseType.Pack);
    public static readonly Entry money30 = new Entry(nameof(money30), PackPurchaseType.Offer);
    public static readonly Entry money100 = new Entry(nameof(money100), PackPurchaseType.Offer);
    public static readonly Entry jump_tokens = new Entry(nameof(jump_tokens), PackPurchaseType.Offer);

    /// <summary>
    /// Products of the game's purchase buttons by id.
    /// </summary>
    public static readonly Dictionary<string, Entry> ITEMS_3 = new Dictionary<string, Entry>();

    static IAPProductTable()
    {
        foreach (var e in new[] { COINS1, COINS1_PRICED, COINS1_EXPENSIVE, COINS1_OVERPRICED, TOKENS1, PACK1, CAR_PATRIOT, SUB1,
            PACK9, PACK10, PACK11, PROMO1, money30, money100, jump_tokens })
            ITEMS_3[e.productId] = e;
    }
}

public static class IAPButtonExtensions
{
    /// <summary>
    /// Points the button at the entry's product.
    /// </summary>
    public static void SetProduct(this IAPButton button, IAPProductTable.Entry entry) => button.productId = entry.productId;
}
