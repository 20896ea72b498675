/// <summary>
/// Placements that show rewarded ads: windows, buttons and three numbered gas-station fuel spots,
/// each a separate value.
/// </summary>
public enum RewardedAdsPlacement
{
  AdsFuel,
  AdsEngineRepair,
  Bonus,
  AdsRacing,
  AdsRacingEnd,
  AdsGarageMoney,
  AdsShopTokens,
  AdsGarageCustomize,
  AdsDaily,
  AdsWarehouse,
  FuelButton,
  EngineRepairButton,
  EngineRepairButtonGarage,
  BonusButton,
  RacingButton,
  RacingEndButton,
  FuelGasStation0,
  FuelGasStation1,
  FuelGasStation2,
}
