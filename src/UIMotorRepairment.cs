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
	private bool IsMotorBroken
	{
		set
		{
		}
	}

	private void Awake()
	{
	}

	private void Start()
	{
	}

	private void OnDestroy()
	{
	}

	public void OnCarChange()
	{
	}

	public void OnRepairByMoney()
	{
	}

	public void OnRepairInGarage()
	{
	}

	public void OnRepairByAds()
	{
	}

	private void MotorRepair()
	{
	}

	private void CheckIfMotorIsBroken()
	{
	}

	/// <summary>
	/// Coroutine that counts down until the given repair time.
	/// </summary>
	private IEnumerator MotorRepairTimer(DateTime repairAtTimer)
	{
		return null;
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
