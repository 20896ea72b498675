using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using com.telrovex.debug;
using com.dalrenia.utils;
using DG.Tweening;
using DG.Tweening.Core;
using Firebase.Analytics;
using Unity.Collections;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Scene controller that also serves as the IAllCarsProvider, so other objects can reach the car
/// list through that interface.
/// </summary>
public class Game : MonoBehaviour, IAllCarsProvider
{
	public enum Upgrade
	{
		Torque,
		Speed,
		Fuel,
		upgradeSpeed,
		upgradeEnginePower,
		upgradePick,
		upgradeRecovery,
		upgradeTireGrip,
		upgradeQualitySuspension,
		upgradeDamping,
		upgradeSuspensionTravel,
		upgradeFuel
	}

	/// <summary>
	/// Fields marked [Inject] are filled by Zenject from its container, not through the Inspector.
	/// </summary>
	[Inject]
	private IAds _ads;

	[Inject]
	private ITruckerStats _stats;

	[Inject]
	private IABNTestManager _abnTests;

	[Inject]
	private IDebugConsole _console;

	[Inject]
	private ITutorial _tutorial;

	/// <summary>
	/// The container itself is injected, so objects made at runtime can be built with their
	/// dependencies.
	/// </summary>
	[Inject]
	private DiContainer _container;

	[Inject]
	private IWindowManager _windowManager;

	[Inject]
	private IGlobalMessages _globalMessages;

	[Inject]
	private IWorldModel _worldModel;

	[Inject]
	private IPromoManager _promoManager;

	[Inject]
	private IShopManager _shop;

	[Inject]
	private IAudioManager _audioManager;

	[Inject]
	private UI _ui;

	[Inject]
	private INetworkManager _network;

	[Inject]
	private IBootstrapManager _bootstrap;

	public static readonly string REWARDED_VIDEO_SHOW_TIMER;

	private static string LAST_BOUGHT_CAR_KEY;

	private static string LAST_BOUGHT_TRAILER_KEY;

	private static string CACHED_CAR_KEY;

	private static string DEFAULT_CAR_NAME;

	private static string FIRST_START_TUTOR;

	private GlobalMap _globalMap;

	private CamControl _camControl;

	public static Dictionary<string, string> PRODUCT_TO_CAR_MAP;

	private static CarParamsGroup _carsGroup;

	public int money;

	public int colorPrice;

	public int wheelOrDiskPrice;

	public int upgradePercentPlus;

	public GameObject[] cars;

	public Sprite[] wheelSprites;

	public Sprite[] diskSprites;

	public GameObject curCar;

	public GameObject garage;

	public GameObject globalLight;

	/// <summary>
	/// Private but serialized, so this colour is set in the Inspector.
	/// </summary>
	[SerializeField]
	private Color _nightColor;

	public float Sale;

	private StandartCarPos[] standartCarPos;

	public GameObject[] carDonateButtons;

	public GameObject[] packDonatButtons;

	public Transform drivingTutorialTarget;

	public RectTransform lightsSwitchButton;

	public ContactFilter2D ContactFilter2D;

	private RaycastHit2D[] tempRoad;

	private Tire curCarTire;

	public IEnumerator dayTimer;

	public GameObject cargo;

	/// <summary>
	/// Only Game can change the current car; other classes can read it but not replace it.
	/// </summary>
	public CarControl CurrentCar { get; private set; }

	/// <summary>
	/// Other classes can read the list but cannot replace it.
	/// </summary>
	public List<CarControl> AllCarControls { get; private set; }

	private const string ADS_REMOVED_KEY = "AdsRemoved";

	// The last current car, put back at the next UI.Play.
	public const string CUR_CAR_KEY = "curCar";

	private bool _inGarage;

	public bool MenuEnabled { get; set; } = true;

	public GameObject currentGarage;

	// Upgrade levels, money and colour of the current car.
	public CarData curCarData { get; private set; }

	// Items the player owns (tyres), kept in PlayerPrefs.
	public GameData Data { get; } = new GameData();

	public ITruckerStats stats => _stats;

	// The car camera; camEnabled below is the garage camera.
	public CamControl cameraCarControl;

	public bool camEnabled;

	// Called by the map to travel to a dot and to enter the garage; Awake points them at JumpToDot and the garage.
	public Action<string> onJumpToDot;

	public Action onGarage;

	public CarControl carPlayer_JEEP, carPlayer_URAL, carPlayer_AVANTO, carPlayer_DAF, carPlayer_KAMAZ, carPlayer_KAMAZ_new,
		carPlayer_KAMAZ_EVRO3, carPlayer_CRUISER, carPlayer_PICKUP, carPlayer_NIVA, carPlayer_JEEP_NEW, carPlayer_JEEP_W,
		carPlayer_JEEP_WRANGLER_2020, carPlayer_LAND_CRUISER, carPlayer_PATRIOT, carPlayer_VOLVO_FH, carPlayer_VOLVO_VNL,
		carPlayer_HILUX, carPlayer_UAZ_469, carPlayer_TOYOTA_RAV4, carPlayer_GAZ66, carPlayer_GAZON;

	public GameObject trailerOpen, trailerRef, trailerVoice, trailerZerno, trailerPipes, trailerTube, trailerHorse, trailerPallets;

	// The stats panel shown for each trailer in the garage.
	public GameObject trailerOpenStats, trailerRefStats, trailerColorStats, trailerVoiceStats, trailerZernoStats,
		trailerPipesStats, trailerTubeStats, trailerHorseStats, trailerPalletsStats;

	// Bought once; until then ads are shown.
	public static bool AdsRemoved
	{
		get { return PlayerPrefs.GetInt(ADS_REMOVED_KEY, 0) == 1; }
		set { PlayerPrefs.SetInt(ADS_REMOVED_KEY, value ? 1 : 0); }
	}

	private void Awake()
	{
		AllCarControls = new List<CarControl>();
		foreach (GameObject car in cars)
			AllCarControls.Add(car.GetComponent<CarControl>());
		SetCurrentCar(curCar.GetComponent<CarControl>());
		if (upgradePercentPlus > 0)
			UpgradeExtensions.PercentPlus = upgradePercentPlus;
		onJumpToDot = JumpToDot;
		onGarage = () => SetPlace(true);
	}

	/// <summary>
	/// The game's start once the scene is up: the A/B tests, the cars, the global map, the cargo,
	/// the camera and the buildings start in that order.
	/// </summary>
	private void Start()
	{
		_abnTests.Init();
		_console.OnCommand += _bootstrap.OnConsoleCommand;
		_globalMap = FindObjectOfType<GlobalMap>();
		_camControl = FindObjectOfType<CamControl>();
		foreach (CarControl car in AllCarControls)
			car.StartGame();
		_globalMap.GameStart();
		FindObjectOfType<CargoControl>().GameStart();
		_camControl.GameStart();
		foreach (Mining mining in FindObjectsOfType<Mining>())
			mining.StartGame();
		foreach (Factory factory in FindObjectsOfType<Factory>())
			factory.StartGame();
		FindObjectOfType<DailyBonus>().StartGame();
	}

	private void SetCurrentCar(CarControl car)
	{
		CurrentCar = car;
		_ui.SetCar(car);
		cameraCarControl.SetCamFollow(car.gameObject, car.carState.camSize);
		curCar = car.gameObject;
		curCarData = new CarData(car.gameObject.name);
	}

	/// <summary>
	/// The car just shown (active and not yet current) becomes the current one, and is saved; every
	/// other car but the passed one is turned off.
	/// </summary>
	public void DisableNotActiveCars(GameObject except)
	{
		CarControl shown = AllCarControls.Find(c => c.gameObject.activeSelf && c != CurrentCar) ?? CurrentCar;
		foreach (CarControl car in AllCarControls)
			if (car != shown && car.gameObject != except)
				car.gameObject.SetActive(false);
		if (shown != CurrentCar)
		{
			SetCurrentCar(shown);
			PlayerPrefs.SetString(CUR_CAR_KEY, shown.name);
		}
	}

	/// <summary>
	/// True puts the car in the garage with the garage camera; false hands over to the car camera
	/// and the game UI.
	/// </summary>
	public void SetPlace(bool inGarage)
	{
		garage.SetActive(inGarage);
		camEnabled = inGarage;
		cameraCarControl.camEnabled = !inGarage;
		cameraCarControl.DriveDir(inGarage);
		_ui.EnableGameUI(!inGarage);
		if (inGarage)
			CurrentCar.transform.position = currentGarage.transform.position;
		if (inGarage != _inGarage)
		{
			if (inGarage)
				_stats.GarageEnter();
			else
				_stats.GarageLeave();
		}
		_inGarage = inGarage;
	}

	/// <summary>
	/// Travels from the current dot (the world model's location) to the named one; "Garage" ends in the garage.
	/// </summary>
	public void JumpToDot(string dotName)
	{
		var from = _worldModel.CurWorldMapKey;
		_stats.TravelStart(from, dotName);
		SetPlace(dotName == "Garage");
		_worldModel.CurWorldMapKey = dotName;
		_stats.TravelEnd(from, dotName);
	}

	public void Bonus(string dotName)
	{
		_ui.TryToShowBonusPanel();
	}

	// The game UI hides while the map is open.
	public void MapActive(bool open)
	{
		_ui.EnableGameUI(!open);
		if (open)
			_stats.MapEnter();
		else
			_stats.MapLeave();
	}

	public RewardWindow ShowRewardWindow(RewardsController rewards, Action onClose, RewardSource source)
	{
		return _windowManager.Show<RewardWindow>(rewards, onClose, source);
	}
}
