using System;
using System.Collections;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Engine-repair panel. The motor can be repaired by paying, by watching an advert or in the
/// garage, where a timer runs.
/// </summary>
public class UIMotorRepairment : MonoBehaviour
{
	// A repair's price in coins, and how long the garage takes over one.
	private const int REPAIR_PRICE = 100;
	private const int REPAIR_SECONDS = 60;

	/// <summary>
	/// A broken motor shows the repair panels, hides the upgrades and locks Play.
	/// </summary>
	private bool IsMotorBroken
	{
		set
		{
			_roadMotorBrokenPanel.SetActive(value);
			_garageMotorBrokenPanel.SetActive(value);
			_upgradeButtons.SetActive(!value);
			_buttonPlay.interactable = !value;
		}
	}

	private void Awake()
	{
		_subscriptionManager.Triggered += OnRepaint;
	}

	private void Start()
	{
		CheckIfMotorIsBroken();
	}

	private void OnDestroy()
	{
		_subscriptionManager.Triggered -= OnRepaint;
	}

	// The car's state changed (a gear, a break, a repair): the panels follow the current car.
	private void OnRepaint(Evt evt)
	{
		OnCarChange();
	}

	public void OnCarChange()
	{
		CheckIfMotorIsBroken();
	}

	public void OnRepairByMoney()
	{
		if (_worldModel.TryToWithdrawCoins(REPAIR_PRICE))
			MotorRepair();
		else
			_promoManager.TryToWithdrawCoins(REPAIR_PRICE, OnRepairByMoney, ResourceWithdrawPlace.RepairCar);
	}

	public void OnRepairInGarage()
	{
		if (motorRepairTimerCoroutine == null)
			motorRepairTimerCoroutine = StartCoroutine(MotorRepairTimer(DateTime.Now.AddSeconds(REPAIR_SECONDS)));
	}

	public void OnRepairByAds()
	{
		_ads.EarnReward((RewardedAdsSource.UI, RewardedAdsPlacement.AdsEngineRepair), () =>
		{
			_stats.EngineRepairAd();
			MotorRepair();
		});
	}

	private void MotorRepair()
	{
		_carsProvider.CurrentCar.MotorRepaire();
	}

	private void CheckIfMotorIsBroken()
	{
		IsMotorBroken = _carsProvider.CurrentCar != null && _carsProvider.CurrentCar.isMotorBroken;
	}

	/// <summary>
	/// Coroutine that counts down until the given repair time, a second a step of the game's clock,
	/// showing the time left; then the motor is repaired.
	/// </summary>
	private IEnumerator MotorRepairTimer(DateTime repairAtTimer)
	{
		for (TimeSpan left = repairAtTimer - DateTime.Now; left > TimeSpan.Zero; left -= TimeSpan.FromSeconds(1))
		{
			motorRepairTimer.text = left.ToString(@"mm\:ss");
			yield return new WaitForSeconds(1f);
		}
		motorRepairTimer.text = string.Empty;
		motorRepairTimerCoroutine = null;
		MotorRepair();
	}

	[Inject]
	private IAllCarsProvider _carsProvider;

	[Inject]
	private ISubscriptionManager _subscriptionManager;

	[Inject]
	private IPromoManager _promoManager;

	[Inject]
	private ITruckerStats _stats;

	[Inject]
	private IWorldModel _worldModel;

	[Inject]
	private IAds _ads;

	[Inject]
	private UI _ui;

	[Inject]
	private IFactoryObj _globalMap;

	[Inject]
	private IRacingEnd _racingControl;

	[SerializeField]
	private GameObject _roadMotorBrokenPanel;

	[SerializeField]
	private GameObject _garageMotorBrokenPanel;

	[SerializeField]
	private GameObject _upgradeButtons;

	[SerializeField]
	private Button _buttonPlay;

	[SerializeField]
	private Text motorRepairTimer;

	[SerializeField]
	private CraneUIController _craneUIController;

	[SerializeField]
	private GameObject _crane;

	/// <summary>
	/// Handle to the running timer coroutine, kept so the timer can be stopped.
	/// </summary>
	private Coroutine motorRepairTimerCoroutine;
}
