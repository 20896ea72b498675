/*
 * Offer kinds for packs, with Undefined first so it is the default value.
 */
namespace PackOffers
{
  public enum OfferType
  {
    Undefined,
    Car,
    MoneyAndCar,
    MoneyAndTokens,
    MoneyUltraLarge,
    MoneyBig,
    MoneyMedium,
    MoneySmall,
    TokensBig,
    TokensMedium,
    TokensSmall,
    /// <summary>
    /// Underscore-prefixed members are separate values with their own enum numbers.
    /// </summary>
    _TokensBig,
    _TokensMedium,
    _TokensSmall,
    _MoneyUltraLarge,
    _MoneyBig,
    _MoneyMedium,
    _MoneySmall,
    _MoneyAndCar,
    _MoneyAndTokens,
    _Car,
  }
}
