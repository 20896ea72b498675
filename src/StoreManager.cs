using UnityEngine.Purchasing;

/// <summary>
/// Reads product prices, in the player's local currency, from the store controller.
/// </summary>
public class StoreManager
{
    public static StoreManager Instance { get; } = new StoreManager();

    /// <summary>
    /// The store in use.
    /// </summary>
    public IStoreController Controller
    {
        get => StandInStore.Instance;
    }

    /// <summary>
    /// 0 when the store does not know the product or gives it no price.
    /// </summary>
    public decimal GetProductPrice(string productId)
    {
        var product = Controller.products?.WithID(productId);
        return product != null ? product.metadata.localizedPrice : 0m;
    }
}
