using System;
using System.Runtime.InteropServices;
using Il2CppDummyDll;

[Token(Token = "0x200007A")]
public interface IPromoManager
{
    [Token(Token = "0x6000356")]
    bool TryToShowPromo(PromoPackChangeCause cause);
    
    [Token(Token = "0x6000357")]
    bool TryToShowPromoPackTghroughShop(string packID);
    
    /// <summary>
    /// [Optional] lets callers omit onCancel, which then arrives as null, so implementers must
    /// allow for it being missing. The same applies to TryToWithdrawJumpTokens.
    /// </summary>
    [Token(Token = "0x6000358")]
    bool TryToWithdrawCoins(int coins, Action onCoinsBought, ResourceWithdrawPlace withdrawPlace, [Optional] Action onCancel);
    
    [Token(Token = "0x6000359")]
    bool TryToWithdrawJumpTokens(int count, Action onJumpTokensBought, ResourceWithdrawPlace withdrawPlace, [Optional] Action onCancel);
    
    void ShowPromocodeWindow();

    /// <summary>
    /// True while a timed promo runs.
    /// </summary>
    bool IsPromoTime(DateTime now);

    /// <summary>
    /// True while a timed promo runs and the shop follows this scheme.
    /// </summary>
    bool IsEventPromoTime(ShopScheme scheme, DateTime now);

    /// <summary>
    /// True while a promo or pack offer is out.
    /// </summary>
    bool OfferActive();

    /// <summary>
    /// Coroutine pulsing the discount label while it is shown.
    /// </summary>
    System.Collections.IEnumerator DiscountLabelIconAnimation(UnityEngine.GameObject label);
    
    [Token(Token = "0x1700005B")]
    PackWindow ActivePackWindow
    {
        [Token(Token = "0x600035A")]
        get;
    }
}
