/*
 * Turns a finished rewarded ad into the reward for the button that asked for it. ShowAd stores the
 * placement in a field and hands the injected ad service a finish callback and a cancel callback.
 * On finish, OnUnityAdsDidFinish switches on that stored placement to refuel, repair the engine,
 * grant a bonus, restart racing, or credit the shop, daily, warehouse or garage reward. A
 * cancelled ad only logs the placement. Because the placement is a single field, a finish callback
 * credits whichever placement was stored last.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class ADS : MonoBehaviour
{
    public Button AdsFuelButton;
    public Button AdsEngineRepairButton;
    public Button AdsEngineRepairButtonGarage;
    public Button AdsBonusButton;
    public Button AdsRacingButton;
    public Button AdsRacingEndButton;
    public Button[] AdsFuelGasStations;
    public BonusPanel bonusPanel;
    public RacingPanelControl racingPanelControl;
    public RacingControl racingControl;
    /// <summary>
    /// Written by ShowAd and read when the ad ends; it is the only link between a finished ad and
    /// its reward.
    /// </summary>
    private RewardedAdsPlacement AdsPlacementId;
    public GameLoad gameLoadImg;
    public Text age;
    private string gameId;
    [Inject] private IAds _iAds;

    [Inject] private ITruckerStats _stats;

    [Inject] private UI _ui;

    public void StartGame()
    {
        gameLoadImg.gameObject.SetActive(true);

        gameLoadImg.Reset();
    }

    public void OnUnityAdsDidFinish()
    {
        switch (AdsPlacementId)
        {
            case RewardedAdsPlacement.FuelButton:
                _stats.ChangeFuelViaAds();
                _ui.ByFuel();
                break;
            case RewardedAdsPlacement.EngineRepairButton:
                _stats.EngineRepairAd();
                _ui.CurrentCarControl.MotorRepaire();
                break;
            case RewardedAdsPlacement.EngineRepairButtonGarage:
                _stats.EngineRepairAdGarage();
                _ui.CurrentCarControl.MotorRepaire();
                break;
            case RewardedAdsPlacement.BonusButton:
                // NotClickButton's result indexes bonusButton, and that button is rewarded as if
                // it had been clicked.
                bonusPanel.ClickSetBonus(bonusPanel.bonusButton[bonusPanel.NotClickButton()]);
                break;
            case RewardedAdsPlacement.RacingButton:
                racingPanelControl.StartStopButton();
                break;
            case RewardedAdsPlacement.RacingEndButton:
                racingControl.ReloadScene();
                break;
            // The three gas-station placements give the same fuel reward as the plain fuel button.
            case RewardedAdsPlacement.FuelGasStation0:
                _stats.ChangeFuelViaAds();
                _ui.ByFuel();
                break;
            case RewardedAdsPlacement.FuelGasStation1:
                _stats.ChangeFuelViaAds();
                _ui.ByFuel();
                break;
            case RewardedAdsPlacement.FuelGasStation2:
                _stats.ChangeFuelViaAds();
                _ui.ByFuel();
                break;
            // The shop's daily tokens, the daily bonus and the warehouse fill, each where the scene holds it.
            case RewardedAdsPlacement.AdsShopTokens:
                FindObjectOfType<ShopWindow>().AddTokenForADReward();
                break;
            case RewardedAdsPlacement.AdsDaily:
                FindObjectOfType<DailyBonus>().GetReward();
                break;
            case RewardedAdsPlacement.AdsWarehouse:
                FindObjectOfType<WarehouseReward>().GetReward();
                break;
            case RewardedAdsPlacement.AdsGarageCustomize:
                _ui.ByDiskForADS();
                break;
            // A placement without a case finishes its ad with no reward.
            default:
                break;
        }
    }

    private void OnUnityAdsWasCancelled()
    {
        Debug.Log($"Ad for {AdsPlacementId} cancelled: no reward");
    }

    public void ShowAd(RewardedAdsPlacement placementId)
    {
        // The placement must be stored before ShowRewarded, because a finish callback can run
        // before it returns; the editor ad manager calls it at once.
        AdsPlacementId = placementId;
        _iAds.ShowRewarded(OnUnityAdsDidFinish, OnUnityAdsWasCancelled);
    }
}
