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
}
