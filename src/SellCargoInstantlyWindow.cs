/*
 * Sells the cargo held by the player's chosen home building for coins, with a bonus for
 * subscribers. Init picks the building and, depending on the first-sell flags, the auto-sale
 * setting and a saved auto-sale key, either sells at once or only shows the offer. Display and the
 * sale share CountTotalSellPrice and CurrentMultiplier, so the shown and credited amounts match.
 * Closing or disabling the window saves the auto-sale key, so later openings sell automatically.
 */
using System;
using EvbeVel.Settings;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class SellCargoInstantlyWindow : WindowBase
{
    /// <summary>
    /// Starts with an empty delegate, so raising it needs no subscriber.
    /// </summary>
    public static Action CargoSold = delegate { };

    private const string AUTO_SALE_KEY = "autoSaleCargo";
    private const string FOUNDATION = "foundation(Clone)";
    private const string WALL = "wall(Clone)";
    private const string ROOF = "roof(Clone)";

    private const float NONSUBSCRIPTION_SELLING_MONEY_MULTIPLIER = 1f;
    /// <summary>
    /// Subscribers get half as much again: 350 coins of cargo pay 525.
    /// </summary>
    private const float SUBSCRIPTION_SELLING_MONEY_MULTIPLIER = 1.5f;

    readonly string[] _buildingCargoIDs = { "limestone", "copper_ore", "ructose_syrup", "mini_computer", "ingot" };

    [SerializeField] private Text _totalSellPriceText = null;
    [SerializeField] private Button _sellInstantlyButton = null;
    [SerializeField] private GameObject _subtitle = null;
    [SerializeField] private GameObject _subtitleBuilding = null;
    [SerializeField] private GameObject _rewardPanel = null;
    [SerializeField] private GameObject _strikeoutLine = null;
    [SerializeField] private GameObject _freeText = null;
    [Inject] private ICargosInGameProvider _cargosInGameProvider = null;
    [Inject] private IFactoryProvider _factoryProvider = null;
    [Inject] private IWorldModel _worldModel = null;
    [Inject] private IPromoManager _promoManager = null;
    [Inject] private ITruckerStats _stats = null;
    [Inject] private ISubscriptionManager _subscriptionManager = null;
    [Inject] private Canvas _balanceCanvas = null;

    private int _totalSellPrice;
    private HomeBuilding _houseBuilding;
    private bool transactionCompleted;

    protected override void Init()
    {
        AbilitySettings abilitySettings = Preferences.Instance.settings.applicationSettings.abilitySettings;
        HomeBuilding[] homes = _factoryProvider.FactoryOf<HomeBuilding>().BuildingsInGame;
        // Needs at least one home. If a saved "BuildingID" matches a home's instance ID, that home
        // replaces this default; if several match, the last one wins.
        _houseBuilding = homes[0];
        foreach (HomeBuilding home in homes)
        {
            if (PlayerPrefs.GetInt("BuildingID") == home.GetInstanceID())
            {
                _houseBuilding = home;
            }
        }

        // The && binds tighter than ||. The saved key alone is therefore enough to trigger an
        // automatic sale, whatever the settings are.
        if (!IsFirstSell() && !abilitySettings.autoSaleCargoSetting || PlayerPrefs.HasKey(AUTO_SALE_KEY))
        {
            OnSellInstantlyButtonClick();
            Display();
        }
        else if (abilitySettings.autoSaleCargoSetting && IsFirstSell())
        {
            _subtitle.SetActive(false);
            _subtitleBuilding.SetActive(true);
        }
    }

    private void OnEnable()
    {
        Display();
    }

    private void OnDisable()
    {
        // The key is written only once, when the window is first disabled, and from then on Init
        // sells automatically.
        if (PlayerPrefs.HasKey(AUTO_SALE_KEY) == false)
        {
            PlayerPrefs.SetInt(AUTO_SALE_KEY, 1);
        }
    }

    private void OnDestroy()
    {
        foreach (CargoInGame cargo in _houseBuilding.CargoInGame)
        {
            Destroy(cargo.gameObject);
        }
    }

    public void OnSellInstantlyButtonClick()
    {
        _stats.Invoke(TruckerStats.BuildingsLeveled, 1);

        _totalSellPrice = CountTotalSellPrice();
        // The cast truncates toward zero, so 333 × 1.5 = 499.5 credits 499 coins.
        int _multipliedSellPrice = (int)(_totalSellPrice * CurrentMultiplier());

        _worldModel.AddCoins(_multipliedSellPrice);
        // Money is credited before the cargo is dropped.
        _cargosInGameProvider.CurrentTask.DropAllCargo();
        // Marks the sale as done, so OnBeforeClose, reached through Close, does not write the
        // auto-sale key.
        transactionCompleted = true;
        _sellInstantlyButton.interactable = false;
        CargoSold?.Invoke();
        Close();
    }

    protected override void OnBeforeClose()
    {
        if (transactionCompleted == false)
        {
            PlayerPrefs.SetInt(AUTO_SALE_KEY, 1);
        }
    }

    int CountTotalSellPrice()
    {
        int totalSellPrice = 0;

        // A cargo with no matching price entry adds nothing. If a name appears in several entries,
        // each of those prices is added.
        foreach (CargoInGame cargo in _houseBuilding.CargoInGame)
        {
            foreach (CargoImportPrice t in _cargosInGameProvider.CargoImportPrice)
            {
                if (t.cargoName == cargo.ID)
                {
                    totalSellPrice += t.cargoPrice;
                }
            }
        }

        return totalSellPrice;
    }

    private void Display()
    {
        _totalSellPrice = CountTotalSellPrice();

        if (IsFirstSell())
        {
            _rewardPanel.SetActive(false);
            _totalSellPriceText.text = string.Empty;
        }
        else
        {
            // Sets the same total once for each cargo. If the building holds no cargo, the text
            // keeps whatever it showed before.
            foreach (CargoInGame cargo in _houseBuilding.CargoInGame)
            {
                int price = 0;

                foreach (CargoImportPrice t in _cargosInGameProvider.CargoImportPrice)
                {
                    if (t.cargoName == cargo.ID)
                    {
                        price = t.cargoPrice;
                    }
                }

                if (_subscriptionManager.IsSubscriptionActive() == false)
                {
                    _strikeoutLine.SetActive(false);
                    _freeText.SetActive(false);
                    // The "#,0" format groups thousands by the current culture, for example "+
                    // 1,500".
                    _totalSellPriceText.text = $"+ {(int)(_totalSellPrice * CurrentMultiplier()):#,0}";
                }
                else
                {
                    _strikeoutLine.SetActive(true);
                    _freeText.SetActive(true);
                    _totalSellPriceText.text = StringUtils.ColorMultiplierString(_totalSellPrice,
                                                                                 (int)(_totalSellPrice * CurrentMultiplier()));
                }
            }
        }
    }

    private bool IsFirstSell()
    {
        // Counts as a first sell only when the shop-entrance flag is 1 and the ad-window flag is
        // still 0. Missing values read as 0.
        bool isFirstSell = Variable.Int(EvbeVel.Settings.Keys.FIRST_ORDER_SHOP_ENTRANCE,
                                        default(int), Variable.Action.Get)   == 1 &&
                           Variable.Int(EvbeVel.Settings.Keys.FIRST_VISIT_AD_WINDOW,
                                        default(int), Variable.Action.Get) == 0;
        return isFirstSell;
    }

    private float CurrentMultiplier()
    {
        return _subscriptionManager.IsSubscriptionActive() ? SUBSCRIPTION_SELLING_MONEY_MULTIPLIER : NONSUBSCRIPTION_SELLING_MONEY_MULTIPLIER;
    }
}
