using System;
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

    /// <summary>
    /// Fired with the new state when a check finds the subscription state changed.
    /// </summary>
    event Action<bool> ActiveSubscriptionsChanged;

    /// <summary>
    /// Game events passed through the subscription manager to whatever listens on Triggered.
    /// </summary>
    event Action<Evt> Triggered;

    void Trigger(Evt evt);
}
