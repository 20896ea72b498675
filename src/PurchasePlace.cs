/// <summary>
/// Places in the game where a purchase can be made, from shop to button.
/// </summary>
public enum PurchasePlace
{
  Shop,
  AutoOfferPack,
  ManualOfferPack,
  AdditionalCoinsWindow,
  AdditionalTokensWindow,
  Button,
}
