using com.telrovex.debug;
using Il2CppDummyDll;

/// <summary>
/// Combines shop scheme access with handling of CommandModel console commands.
/// </summary>
[Token(Token = "0x2000033")]
public interface IBootstrapManager
{
    [Token(Token = "0x600016F")]
    ShopScheme GetShopScheme();
    
    [Token(Token = "0x6000170")]
    void OnConsoleCommand(CommandModel cmd);
    
    BootstrapResources Resources { get; }
    
    /// <summary>
    /// Starts the purchase of the pack's product; Processing stays open until disposed.
    /// </summary>
    void BuyProduct(PromoActionConfig pack);
    
    // The purchase in progress; disposing it ends it.
    System.IDisposable Processing { get; }
}
