using Il2CppDummyDll;
using UnityEngine.Purchasing;

/// <summary>
/// Purchase flow split into a prepare step and a completion step, each given a Unity IAP Product.
/// </summary>
[Token(Token = "0x2000088")]
public interface IShopManager
{
    [Token(Token = "0x60003B9")]
    PromoActionConfig GetProductConfig(string productID, ShopManager.Section section);
    
    [Token(Token = "0x60003BA")]
    void PreparePurchase(Product product, PurchasePlace place);
    
    [Token(Token = "0x60003BB")]
    void PurchaseCompleted(Product product);

    /// <summary>
    /// True once the store can be asked about products.
    /// </summary>
    bool CommerceInited { get; }

    IStoreController Controller { get; }

    IAppleExtensions AppleStore { get; }

    /// <summary>
    /// The offers of a section of the shop.
    /// </summary>
    PromoActionConfig[] GetProductConfigs(ShopManager.Section section);

    /// <summary>
    /// The shop's money and car offers of this product.
    /// </summary>
    ShopProductList GetProduct(string productID);

    /// <summary>
    /// The store's price of the product, 0 when the store does not know it.
    /// </summary>
    float GetProductCost(string productID);
}
