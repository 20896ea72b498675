using Il2CppDummyDll;
using UnityEngine.Purchasing;

/// <summary>
/// Only IsSubscriptionActive returns a result; the other two calls return nothing.
/// </summary>
[Token(Token = "0x2000089")]
public interface ISubscriptionManager
{
    [Token(Token = "0x60003BC")]
    bool IsSubscriptionActive();
    
    [Token(Token = "0x60003BD")]
    void ActivateSub(Product product);
    
    [Token(Token = "0x60003BE")]
    void CheckSubscriptions();
}
