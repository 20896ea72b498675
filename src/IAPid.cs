/// <summary>
/// In-app product ids the shop window tells apart; ToString gives the store id.
/// </summary>
public enum IAPid
{
    pack8,
    discountPack10,
    discountIosPackN10,
    discountIosPackN11,
    discountIosPackN12,
}
