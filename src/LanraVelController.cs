using UnityEngine.Purchasing;

/// <summary>
/// Decides whether a product's purchase counts as a subscription: only a subscription product
/// that holds a store receipt does, so nothing is active by default.
/// </summary>
public static class LanraVelController
{
    /// <summary>
    /// Result of the last product checked.
    /// </summary>
    public static bool SubIsActive { get; private set; }

    public static bool IsNeedToUsePurchase(Product product)
    {
        if (product == null) return false;
        SubIsActive = product.definition.type == ProductType.Subscription && product.hasReceipt;
        return SubIsActive;
    }
}
