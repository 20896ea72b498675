/// <summary>
/// Actions that spend resources, from buying and upgrading cars to selling and materials.
/// </summary>
public enum ResourceWithdrawPlace
{
  BuyCar,
  UpgradeCar,
  BuyTrailer,
  BuyWheels,
  Painting,
  MiningUpgrade,
  BuyGas,
  RepairCar,
  FastTravel,
  InstantSell,
  AddMaterials,
}
