using System.Collections;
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
			this.timeText.text = this._localization.GetLocalization(LocalizationKeys.MiningTimeTitle);
		}
		if (this.cargoCount != null)
		{
			this.cargoCount.text = this._localization.GetLocalization(LocalizationKeys.MiningResourceTitle);
		}
	}

	private void OnEnable()
	{
		// Each mining's own labels, under it.
		this.timeText = base.transform.Find("txtTimeValue").GetComponent<Text>();
		this.timeText.text = this._localization.GetLocalization(LocalizationKeys.MiningTimeTitle);
		this.cargoCount = base.transform.Find("txtIronValue").GetComponent<Text>();
		this.cargoCount.text = this._localization.GetLocalization(LocalizationKeys.MiningResourceTitle);
		this.storageMaxLabel = base.transform.Find("storageMax").GetComponent<Text>();
		this.UpdateStorageMaxLabel();
		// The slider max is set from miningSpeedTime before the saved values are loaded, so it
		// reflects the inspector value until something updates it later.
		this.timeSlider.value = 0f;
		this.timeSlider.maxValue = this.miningSpeedTime;
		// Saved levels replace the inspector defaults; when no value is saved, the current field
		// value is kept.
		this.curStorageСapacityLvl = PlayerPrefs.GetInt(this._storageMaxKey, this.curStorageСapacityLvl);
		this.curMiningSpeedLvl = PlayerPrefs.GetInt(this._miningSecKey, this.curMiningSpeedLvl);
		// miningSpeedTime is stored as an int, so fractional seconds are lost between sessions.
		this.miningSpeedTime = (float)PlayerPrefs.GetInt(this._miningMinKey, (int)this.miningSpeedTime);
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
		this.SaveLevels();
		this._localization.OnLocaleChanged -= this.OnLocaleChanged;
	}

	private void SaveLevels()
	{
		PlayerPrefs.SetInt(this._storageMaxKey, this.curStorageСapacityLvl);
		PlayerPrefs.SetInt(this._miningSecKey, this.curMiningSpeedLvl);
		PlayerPrefs.SetInt(this._miningMinKey, (int)this.miningSpeedTime);
	}

	/// <summary>
	/// The speed button: the next level of miningSpeed for its price.
	/// </summary>
	public void UpgradeSpeed()
	{
		this.Upgrade(this.miningSpeedMoneyForUpgrade, ref this.curMiningSpeedLvl, this._stats.MiningUpgradeSpeed);
	}

	/// <summary>
	/// The capacity button: the next level of storageСapacity for its price.
	/// </summary>
	public void UpgradeCapacity()
	{
		this.Upgrade(this.storageСapacityMoneyForUpgrade, ref this.curStorageСapacityLvl, this._stats.MiningUpgradeCapacity);
	}

	/// <summary>
	/// Pays prices[level] from the coins and raises the level (kept); the try is reported with its outcome.
	/// </summary>
	private void Upgrade(int[] prices, ref int level, System.Action<int, string, bool> report)
	{
		int price = prices[level];
		bool paid = this._worldModel.TryToWithdrawCoins(price);
		report(price, this.ID, paid);
		if (paid)
		{
			level++;
			this.SaveLevels();
		}
		this.CalculateCurrentMiningSpeed();
		this.UpdateMiningSpeedLabel();
		this.UpdateStorageMaxLabel();
		this.CheckButtonPrice();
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

	/// <summary>
	/// ID the factory provider finds this mining (warehouse) by.
	/// </summary>
	public string ID;

	/// <summary>
	/// Minerals in storage, saved in PlayerPrefs per mining; a mining with a factory keeps them in the
	/// factory's store, which the warehouse window reads.
	/// </summary>
	public int StoredMinerals
	{
		get
		{
			return this.factory != null ? this.factory.StoredMinerals : PlayerPrefs.GetInt(this.StoredMineralsKey);
		}
		set
		{
			if (this.factory != null)
			{
				this.factory.StoredMinerals = value;
				return;
			}
			PlayerPrefs.SetInt(this.StoredMineralsKey, value);
		}
	}

	/// <summary>
	/// Storage size of the current capacity level.
	/// </summary>
	public int Capacity
	{
		get
		{
			return this.storageСapacity[this.curStorageСapacityLvl];
		}
	}

	private string StoredMineralsKey
	{
		get
		{
			return "storedMinerals" + this.ID;
		}
	}

	public void UpdateStorageMaxLabel()
	{
		this.storageMaxLabel.text = this.Capacity.ToString();
	}

	/// <summary>
	/// Seconds one mining round takes now: miningSpeedTime, halved with a subscription.
	/// </summary>
	public void CalculateCurrentMiningSpeed()
	{
		float multiplier = this._subscriptionManager.IsSubscriptionActive() ? SUBSCRIPTION_MINING_SPEED_MULTIPLIER : 1;
		this.currentMiningSpeedTime = this.miningSpeedTime / multiplier;
		this.timeSlider.maxValue = this.currentMiningSpeedTime;
	}

	public void UpdateMiningSpeedLabel()
	{
		this.timeText.text = this._localization.GetLocalization(LocalizationKeys.MiningTimeTitle) + " " + Mathf.CeilToInt(this.currentMiningSpeedTime);
	}

	/// <summary>
	/// An upgrade button works while a next level exists and the player has the coins for it.
	/// </summary>
	public void CheckButtonPrice()
	{
		int coins = this._worldModel.Coins;
		this.miningSpeedUpgrade.interactable = this.CanUpgrade(this.miningSpeedMoneyForUpgrade, this.curMiningSpeedLvl, coins);
		this.storageСapacityUpgrade.interactable = this.CanUpgrade(this.storageСapacityMoneyForUpgrade, this.curStorageСapacityLvl, coins);
	}

	private bool CanUpgrade(int[] prices, int level, int coins)
	{
		return level < prices.Length && coins >= prices[level];
	}

	/// <summary>
	/// Each round of currentMiningSpeedTime seconds adds miningSpeed of the current level to
	/// storage, up to Capacity; the slider shows the round's progress. A full storage stops the
	/// rounds until room is made. The stored label and the buttons follow the store and the coins.
	/// </summary>
	public IEnumerator MiningTimerCoroutine()
	{
		float elapsed = 0f;
		while (true)
		{
			this.StorageFull = this.StoredMinerals >= this.Capacity;
			if (!this.StorageFull)
			{
				elapsed += Time.deltaTime;
				if (elapsed >= this.currentMiningSpeedTime)
				{
					elapsed = 0f;
					int mined = this.miningSpeed[this.curMiningSpeedLvl];
					this.StoredMinerals = Mathf.Min(this.Capacity, this.StoredMinerals + mined);
					this.CurCargoCount = this.StoredMinerals;
				}
				this.timeSlider.value = elapsed;
			}
			this.cargoCount.text = this._localization.GetLocalization(LocalizationKeys.MiningResourceTitle) + " " + this.StoredMinerals;
			this.CheckButtonPrice();
			yield return null;
		}
	}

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

	private string _storageMaxKey => "storageMax" + this.ID;

	private string _miningSecKey => "miningSec" + this.ID;

	private string _miningMinKey => "miningMin" + this.ID;

	private Text storageMaxLabel;

	private float currentMiningSpeedTime;

	private bool StorageFull;
}
