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
		Fuel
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
}
