/// <summary>
/// Causes of a promo pack change, such as purchases, start-up, tutorial or none.
/// </summary>
public enum PromoPackChangeCause
{
  CarBoughtBySoft,
  CarBoughtByReal,
  PackBought,
  None,
  Start,
  Tutorial,
  Starting,
}
