/// <summary>
/// Names of game sound effects, such as purchase, repair, overheat and crane moves.
/// </summary>
public enum SoundVariant
{
  FactoryRepair,
  OverHeat,
  CraneLeftRight,
  CraneUpDown,
  Sprite,
  Purchase,
  TireSwitch,
  button,
  BuyingParts,
  OpenedShop,
}
