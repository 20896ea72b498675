/// <summary>
/// Price groups of the purchases test; PurchasesABNTest compares group names with these member names.
/// </summary>
public enum PricingTests
{
    NONE,
    USUAL,
    EXPENSIVE,
    OVERPRICED,
}
