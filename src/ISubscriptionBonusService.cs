/*
 * Contract for granting a new subscription bonus from an optional PromoActionConfig and for
 * activating bonuses.
 */
using System;
using Il2CppDummyDll;

[Token(Token = "0x2000065")]
public interface ISubscriptionBonusService
{
    [Token(Token = "0x60002D5")]
    void GetNewSubBonus(Nullable<PromoActionConfig> subscriptionConfig);
    
    [Token(Token = "0x60002D6")]
    void ActivateBonuses();
}
