using UnityEngine;
using UnityEngine.UI;
using Zenject;

public partial class Mining : MonoBehaviour
{
	public int CurCargoCount
	{
		get
		{
			return this._curCargoCount;
		}
		set
		{
			this._curCargoCount = value;
		}
	}

	private void OnLocaleChanged()
	{
		if (this.timeText != null)
		{
			this.timeText.text = this._localization.GetText(LocalizationKeys.MiningTimeTitle);
		}
		if (this.cargoCount != null)
		{
			this.cargoCount.text = this._localization.GetText(LocalizationKeys.MiningResourceTitle);
		}
	}

	private void OnEnable()
	{
		this.timeText = GameObject.Find("txtTimeValue").GetComponent<Text>();
		this.timeText.text = this._localization.GetText(LocalizationKeys.MiningTimeTitle);
		this.cargoCount = GameObject.Find("txtIronValue").GetComponent<Text>();
		this.cargoCount.text = this._localization.GetText(LocalizationKeys.MiningResourceTitle);
		this.storageMaxLabel = GameObject.Find("storageMax").GetComponent<Text>();
		this.UpdateStorageMaxLabel();
		// The slider max is set from miningSpeedTime before the saved values are loaded, so it
		// reflects the inspector value until something updates it later.
		this.timeSlider.value = 0f;
		this.timeSlider.maxValue = this.miningSpeedTime;
		// Saved levels replace the inspector defaults; when no value is saved, the current field
		// value is kept.
		this.curStorageСapacityLvl = PlayerPrefs.GetInt(this._storageMaxKey, this.curStorageСapacityLvl);
		this.curMiningSpeedLvl = PlayerPrefs.GetInt(this._miningSecKey, this.curMiningSpeedLvl);
		// miningSpeedTime is stored as an int, so fractional seconds are lost between sessions. If
		// no value is saved, the default is the speed level, not a time.
		this.miningSpeedTime = (float)PlayerPrefs.GetInt(this._miningMinKey, this.curMiningSpeedLvl);
		this.CalculateCurrentMiningSpeed();
		this.UpdateStorageMaxLabel();
		this.UpdateMiningSpeedLabel();
		this.CheckButtonPrice();
		// Subscribed here and removed in OnDisable, so each enable pairs with exactly one handler.
		this._localization.OnLocaleChanged += this.OnLocaleChanged;
	}

	/// <summary>
	/// Levels and timer are written on every disable so upgrades persist without an explicit save
	/// call.
	/// </summary>
	private void OnDisable()
	{
		PlayerPrefs.SetInt(this._storageMaxKey, this.curStorageСapacityLvl);
		PlayerPrefs.SetInt(this._miningSecKey, this.curMiningSpeedLvl);
		PlayerPrefs.SetInt(this._miningMinKey, (int)this.miningSpeedTime);
		this._localization.OnLocaleChanged -= this.OnLocaleChanged;
	}

	private void OnDestroy()
	{
	}

	/// <summary>
	/// Each call starts another timer coroutine; calling twice runs two timers at once.
	/// </summary>
	public void StartGame()
	{
		base.StartCoroutine(this.MiningTimerCoroutine());
	}

	[Inject]
	private ITruckerStats _stats;

	[Inject]
	private ILocalizationProvider _localization;

	[Inject]
	private IPromoManager _promoManager;

	[Inject]
	private IWorldModel _worldModel;

	[Inject]
	private ISubscriptionManager _subscriptionManager;

	/// <summary>
	/// Factor applied to mining speed when a subscription is active.
	/// </summary>
	private const int SUBSCRIPTION_MINING_SPEED_MULTIPLIER = 2;

	public int curMiningSpeedLvl;

	public int curStorageСapacityLvl;

	public float miningSpeedTime;

	public Slider timeSlider;

	public Button miningSpeedUpgrade;

	public Button storageСapacityUpgrade;

	public Factory factory;

	public int[] miningSpeed;

	public int[] storageСapacity;

	public int[] miningSpeedMoneyForUpgrade;

	public int[] storageСapacityMoneyForUpgrade;

	private int _curCargoCount;

	private Text timeText;

	private Text cargoCount;

	private readonly string _storageMaxKey = "storageMax";

	private readonly string _miningSecKey = "miningSec";

	private readonly string _miningMinKey = "miningMin";

	private Text storageMaxLabel;

	private float currentMiningSpeedTime;

	private bool StorageFull;
}
