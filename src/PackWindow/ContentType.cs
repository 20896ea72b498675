/*
 * Kinds of content a pack can hold: tokens, coins, a car, or random.
 */
namespace PackOffers
{
  public enum ContentType
  {
    Tokens,
    Coins,
    Car,
    Random,
  }
}
