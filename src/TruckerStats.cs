/*
 * Stores the player's stats and reports analytics. Coins and store jump tokens stay in the world
 * model, and this class turns absolute values into deltas on it. Counted stats, dates, lists and
 * other values sit in PlayerPrefs under a shared prefix, and SaveGame flushes them when the app
 * pauses or quits. Each named reporting method builds a parameter dictionary and passes it to
 * TrackEvent, which logs it, sends it to AppMetrica and Firebase as the tracker mask allows, and
 * raises OnEventFired.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using com.telrovex;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;

/// <summary>
/// The player's stats: money and jump tokens (views of the world model's balances), counted stats and other values
/// the game keeps in PlayerPrefs, purchased cars, and the analytics events (raised on OnEventFired and logged).
/// </summary>
public class TruckerStats : MonoBehaviour, ITruckerStats
{
    // Counted stats (ITruckerStats.Invoke / GetData).
    public const string BuildingsLeveled = "BuildingsLeveled";
    /// <summary>
    /// AddMoney and AddJumpToken choose the Earned or Spent key by the sign of the amount and add
    /// its absolute value to that count.
    /// </summary>
    public const string MoneyEarned = "MoneyEarned";
    public const string MoneySpent = "MoneySpent";
    public const string JumpTokensEarned = "JumpTokensEarned";
    public const string JumpTokensSpent = "JumpTokensSpent";
    public const string FuelViaAds = "FuelViaAds";
    public const string EngineRepairsViaAds = "EngineRepairsViaAds";
    public const string EngineRepairsViaAdsInGarage = "EngineRepairsViaAdsInGarage";

    /// <summary>
    /// Every key below starts with this prefix, so changing it orphans every value already saved.
    /// </summary>
    private const string PREFIX = "TruckerStats.";
    private const string STAT_PREFIX = PREFIX + "stat.";
    private const string FIRST_LAUNCH_KEY = PREFIX + "FirstLaunch";
    private const string MAIN_JUMP_TOKENS_KEY = PREFIX + "MainJumpTokens";
    private const string RUA_KEY = PREFIX + "Rua";
    private const string CUR_DISTANCE_PRICE_KEY = PREFIX + "CurDistancePrice";
    private const string HOUSE_PARTS_KEY = PREFIX + "HouseParts";
    private const string CARGOS_FOR_BUILD_HOME_KEY = PREFIX + "CargosForBuildHome";
    private const string CHARACTER_KEY = PREFIX + "Character";
    private const string DATE_WAKE_UP_PUSH_KEY = PREFIX + "DateWakeUpPushMessage";
    /// <summary>
    /// The timer is saved as an invariant-culture string because PlayerPrefs has no long type.
    /// </summary>
    private const string COMEBACK_TIMER_KEY = PREFIX + "ComebackTimerUTC";
    private const string ADS_EARNING_CAR_SHOWN_KEY = PREFIX + "AdsEarningCarShown";
    private const string GET_ADS_REWARD_KEY = PREFIX + "GetAdsReward";
    private const string REWARD_WAITING_KEY = PREFIX + "RewardWaiting";
    private const string PURCHASED_CARS_KEY = PREFIX + "PurchasedCars";
    private const string PURCHASE_TOKEN_KEY = PREFIX + "PurchaseToken";
    /// <summary>
    /// Lists are stored as one joined string, so an id containing ';' comes back as two entries.
    /// </summary>
    private const char LIST_SEPARATOR = ';';

    [Inject] private IWorldModel _worldModel;
    /// <summary>
    /// May be null, and GetName and Miner allow for that by using null-conditional access.
    /// </summary>
    [InjectOptional] private IAllCarsProvider _cars;
    [Inject] private IYandexAppMetrica _appMetrica;

    // Distance price that one standard sale pays off (see UI.Sale).
    [SerializeField] private float _distancePrice = 100f;

    /// <summary>
    /// Cache for Get&lt;T&gt;: the first object found or created for a type is returned from here
    /// on later calls.
    /// </summary>
    private readonly List<object> _modules = new List<object>();
    /// <summary>
    /// Stays null until HouseParts is first read, and SaveGame writes the list only once it has
    /// been loaded.
    /// </summary>
    private List<string> _houseParts;
    /// <summary>
    /// Null until EnsureFirstLaunch runs. It becomes true only in the session that created the
    /// first-launch key.
    /// </summary>
    private bool? _startGame;
    private Product _transactionProduct;
    private CurrentMiner _miner;
    private event Action<string> PurchasedCar;

    /// <summary>
    /// Raised for every TrackEvent call, including calls whose mask is None.
    /// </summary>
    public event Action<string, Dictionary<string, object>> OnEventFired;

    private void Awake()
    {
        // Records the first-launch date when the game starts, so CurrentDay counts from this
        // session on a fresh install.
        EnsureFirstLaunch();
    }

    // Coins and jump tokens given (by promocodes) reach the balances here; AddMoney and AddJumpToken stay their statistics.
    private void OnEnable()
    {
        // Handlers are added in OnEnable and removed in OnDisable, so a disabled component credits
        // nothing.
        MessagesEvents.Instance.MoneyGiven += OnMoneyGiven;
        MessagesEvents.Instance.JumpTokenGiven += OnJumpTokenGiven;
    }

    private void OnDisable()
    {
        MessagesEvents.Instance.MoneyGiven -= OnMoneyGiven;
        MessagesEvents.Instance.JumpTokenGiven -= OnJumpTokenGiven;
    }

    private void OnMoneyGiven(int amount, bool gift) => _worldModel.AddCoins(amount);

    private void OnJumpTokenGiven(int amount) => _worldModel.AddJumpTokens(amount);

    private DateTime EnsureFirstLaunch()
    {
        // On a fresh install the key is missing, so _startGame becomes true. Later calls in the
        // same session keep true because ??= assigns only when the value is null, and the next
        // session finds the key and gets false.
        if (!PlayerPrefs.HasKey(FIRST_LAUNCH_KEY))
        {
            _startGame = true;
            SetDate(FIRST_LAUNCH_KEY, DateTime.Now);
        }
        _startGame ??= false;
        // Now is returned only when the stored value is missing or not a number.
        return GetDate(FIRST_LAUNCH_KEY, DateTime.Now);
    }

    public int Money
    {
        get => _worldModel.Coins;
        // The setter applies the difference. With 500 coins, setting 300 calls AddCoins(-200).
        set => _worldModel.AddCoins(value - _worldModel.Coins);
    }

    public int StoreJumpTokens
    {
        get => _worldModel.JumpTokens;
        set => _worldModel.AddJumpTokens(value - _worldModel.JumpTokens);
    }

    public int MainJumpTokens
    {
        // Stored separately from the world model's jump tokens.
        get => PlayerPrefs.GetInt(MAIN_JUMP_TOKENS_KEY, 0);
        set => PlayerPrefs.SetInt(MAIN_JUMP_TOKENS_KEY, value);
    }

    /// <summary>
    /// Only the statistic changes here; the balance does not. AddMoney(-50) adds 50 to MoneySpent,
    /// and AddMoney(0) adds 0 to MoneyEarned.
    /// </summary>
    public void AddMoney(int count) => Invoke(count >= 0 ? MoneyEarned : MoneySpent, Math.Abs(count));

    public void AddJumpToken(int count) => Invoke(count >= 0 ? JumpTokensEarned : JumpTokensSpent, Math.Abs(count));

    // The player's rating: full until something lowers it.
    public float Rua
    {
        // Defaults to 1 when the value was never set.
        get => PlayerPrefs.GetFloat(RUA_KEY, 1f);
        set => PlayerPrefs.SetFloat(RUA_KEY, value);
    }

    public float CurDistancePrice
    {
        get => PlayerPrefs.GetFloat(CUR_DISTANCE_PRICE_KEY, 0f);
        set => PlayerPrefs.SetFloat(CUR_DISTANCE_PRICE_KEY, value);
    }

    public float DistancePrice() => _distancePrice;

    public string GetName()
    {
        var car = _cars?.CurrentCar;
        return car != null ? car.name : string.Empty;
    }

    public int GetData(string key) => PlayerPrefs.GetInt(STAT_PREFIX + key, 0);

    /// <summary>
    /// Reads the count, adds the amount and writes it back, so a negative amount lowers the count.
    /// </summary>
    public void Invoke(string key, int amount) => PlayerPrefs.SetInt(STAT_PREFIX + key, GetData(key) + amount);

    public T Get<T>() where T : class
    {
        // Lookup order: first the cache, then a component already on this GameObject, then a newly
        // added component when T is a Component, and finally a parameterless constructor when T is
        // concrete.
        foreach (var module in _modules)
            if (module is T found)
                return found;
        T created = GetComponent<T>();
        if (created == null && typeof(Component).IsAssignableFrom(typeof(T)))
            created = gameObject.AddComponent(typeof(T)) as T;
        else if (created == null && !typeof(T).IsAbstract && typeof(T).GetConstructor(Type.EmptyTypes) != null)
            created = Activator.CreateInstance<T>();
        // A type that none of these steps can supply returns null and is not cached, so the next
        // call tries again.
        if (created != null)
            _modules.Add(created);
        return created;
    }

    /// <summary>
    /// Writes the kept values: the world model's save and PlayerPrefs.
    /// </summary>
    public void SaveGame(Action onSaved)
    {
        // House parts are written before PlayerPrefs.Save, so this flush includes them.
        if (_houseParts != null)
            PlayerPrefs.SetString(HOUSE_PARTS_KEY, string.Join(LIST_SEPARATOR, _houseParts));
        _worldModel?.SaveModel();
        PlayerPrefs.Save();
        // The callback runs only after both saves have been requested.
        onSaved?.Invoke();
    }

    // The game is kept whenever it goes to the background or quits.
    private void OnApplicationPause(bool paused)
    {
        // Saves only when the app goes to the background, not when it resumes.
        if (paused)
            SaveGame(null);
    }

    private void OnApplicationQuit()
    {
        SaveGame(null);
    }

    public void Apply(IEnumerable<IStatsChange> changes)
    {
        foreach (var change in changes)
            change.ApplyTo(this);
    }

    // Delivered house parts; changes to the list are kept by SaveGame.
    public List<string> HouseParts => _houseParts ??= GetList(HOUSE_PARTS_KEY);

    /// <summary>
    /// Each read parses PlayerPrefs again. Setting null stores an empty string, which reads back as
    /// an empty array.
    /// </summary>
    public string[] CargosForBuildHome
    {
        get => GetList(CARGOS_FOR_BUILD_HOME_KEY).ToArray();
        set => PlayerPrefs.SetString(CARGOS_FOR_BUILD_HOME_KEY, string.Join(LIST_SEPARATOR, value ?? new string[0]));
    }

    public bool StartGame
    {
        get
        {
            EnsureFirstLaunch();
            return _startGame.Value;
        }
    }

    /// <summary>
    /// Counts local calendar days. A first launch at 23:50 followed by a read at 00:10 the next day
    /// gives 1.
    /// </summary>
    public int CurrentDay => (DateTime.Now.Date - EnsureFirstLaunch().Date).Days;

    public int Character
    {
        get => PlayerPrefs.GetInt(CHARACTER_KEY, 0);
        set => PlayerPrefs.SetInt(CHARACTER_KEY, value);
    }

    // Unset, it is the first launch.
    public DateTime DateWakeUpPushMessage
    {
        get => GetDate(DATE_WAKE_UP_PUSH_KEY, EnsureFirstLaunch());
        set => SetDate(DATE_WAKE_UP_PUSH_KEY, value);
    }

    public long ComebackTimerUTC
    {
        // A missing or unparsable value gives 0.
        get => long.TryParse(PlayerPrefs.GetString(COMEBACK_TIMER_KEY, "0"), out var v) ? v : 0;
        set => PlayerPrefs.SetString(COMEBACK_TIMER_KEY, value.ToString(CultureInfo.InvariantCulture));
    }

    public string AdsEarningCarShown
    {
        get => PlayerPrefs.GetString(ADS_EARNING_CAR_SHOWN_KEY, "0");
        set => PlayerPrefs.SetString(ADS_EARNING_CAR_SHOWN_KEY, value);
    }

    public string GetAdsReward
    {
        // The default is TimeSpan.Zero as text, "00:00:00".
        get => PlayerPrefs.GetString(GET_ADS_REWARD_KEY, TimeSpan.Zero.ToString());
        set => PlayerPrefs.SetString(GET_ADS_REWARD_KEY, value);
    }

    public string RewardWaiting
    {
        get => PlayerPrefs.GetString(REWARD_WAITING_KEY, TimeSpan.Zero.ToString());
        set => PlayerPrefs.SetString(REWARD_WAITING_KEY, value);
    }

    /// <summary>
    /// Built on first use. The lambda asks the provider again on every read, so the result follows
    /// car changes.
    /// </summary>
    public CurrentMiner Miner => _miner ??= new CurrentMiner(() => _cars?.CurrentCar);

    public void ChangeFuelViaAds() => CountAndTrack(FuelViaAds, "fuel_via_ads");

    public void EngineRepairAd() => CountAndTrack(EngineRepairsViaAds, "engine_repair_ad");

    public void EngineRepairAdGarage() => CountAndTrack(EngineRepairsViaAdsInGarage, "engine_repair_ad_garage");

    private void CountAndTrack(string stat, string eventName)
    {
        // The count is raised before it is reported, so the third fuel-by-ad event sends count 3.
        Invoke(stat, 1);
        TrackEvent(eventName, new Dictionary<string, object> { { "car", GetName() }, { "count", GetData(stat) } });
    }

    /// <summary>
    /// PurchasedCar is private, so listeners join and leave only through this pair, and BuyCar
    /// raises it.
    /// </summary>
    public void SubscribePurchasedCar(Action<string> onCarPurchased) => PurchasedCar += onCarPurchased;

    public void UnsubscribePurchasedCar(Action<string> onCarPurchased) => PurchasedCar -= onCarPurchased;

    /// <summary>
    /// BUYED once the car was bought (BuyCar with its id or its product id), NOT_FOR_SALE for a car without a
    /// product, else FOR_MONEY.
    /// </summary>
    public ShopData.CarProductsType GetCarProductsType(string product)
    {
        if (string.IsNullOrEmpty(product))
            return ShopData.CarProductsType.NOT_FOR_SALE;
        // Each saved id matches either directly or through its configured purchase id. An id
        // without a config gets one with no purchase id, so it matches only directly.
        bool bought = GetList(PURCHASED_CARS_KEY).Any(id => id == product || TruckerConfigHelper.ConfigHelper.GetCarConfig(id)._purchaseID == product);
        return bought ? ShopData.CarProductsType.BUYED : ShopData.CarProductsType.FOR_MONEY;
    }

    // The subscription product that later purchase events are reported with.
    public void SetProductForTransactions(Product product) => _transactionProduct = product;

    /// <summary>
    /// TrackPurchase reads the saved token and reports it with each later purchase event.
    /// </summary>
    public void SetPurchaseToken(string token) => PlayerPrefs.SetString(PURCHASE_TOKEN_KEY, token);

    public void PostEvent(string eventName, string value, string details = null, bool sendToTrackers = true)
    {
        var parameters = new Dictionary<string, object> { { "value", value } };
        if (details != null)
            parameters["details"] = details;
        // With sendToTrackers false the mask is None: nothing is logged or sent, but OnEventFired
        // still fires.
        TrackEvent(eventName, parameters, sendToTrackers ? TrackerType.AllExeptAppsFlyer : TrackerType.None);
    }

    public void TrackEvent(string eventName, TrackerType trackerMask = TrackerType.AllExeptAppsFlyer)
        => TrackEvent(eventName, new Dictionary<string, object>(), trackerMask);

    public void TrackEvent(string eventName, Dictionary<string, object> parameters, TrackerType trackerMask = TrackerType.AllExeptAppsFlyer)
    {
        // A null dictionary becomes an empty one, so the trackers and listeners never receive
        // null.
        parameters ??= new Dictionary<string, object>();
        if (trackerMask != TrackerType.None)
            Debug.Log($"[stats] {eventName} {string.Join(", ", parameters.Select(p => $"{p.Key}={p.Value}"))}");
        // The trackers that the mask names get the event with its parameters.
        if ((trackerMask & TrackerType.AppMetricaTracker) != 0)
            _appMetrica.ReportEvent(eventName, parameters);
        // Firebase receives every value as a string, and a null value becomes an empty string.
        if ((trackerMask & TrackerType.FirebaseTracker) != 0)
            FirebaseAnalytics.LogEvent(eventName, parameters.Select(p => new Parameter(p.Key, p.Value?.ToString() ?? string.Empty)).ToArray());
        // Listeners receive the same dictionary instance that was passed to the trackers.
        OnEventFired?.Invoke(eventName, parameters);
    }

    public void TrackPurchase(IPurchaseData purchaseData, TrackerType trackerMask = TrackerType.AllExeptAppsFlyer)
    {
        // The token is empty when SetPurchaseToken was never called.
        var parameters = new Dictionary<string, object>
        {
            { "product_id", purchaseData.ProductId }, { "price", purchaseData.Price }, { "currency", purchaseData.CurrencyCode },
            { "transaction_id", purchaseData.TransactionId }, { "purchase_token", PlayerPrefs.GetString(PURCHASE_TOKEN_KEY, string.Empty) }
        };
        // Added only after SetProductForTransactions has been given a product.
        if (_transactionProduct != null)
            parameters["subscription_product"] = _transactionProduct.definition.id;
        TrackEvent("purchase", parameters, trackerMask);
    }

    public void EngineBroken(CarControl car) => TrackEvent("engine_broken", Params("car", car != null ? car.name : string.Empty));

    public void LanguageSelectAuto(string selectedLang, string deviceLang) => TrackEvent("language_select_auto", Params("selected", selectedLang, "device", deviceLang));

    public void LanguageSelect(string lang) => TrackEvent("language_select", Params("lang", lang));

    /// <summary>
    /// The duration defaults to 0.1 when the caller omits it.
    /// </summary>
    public void LearningTexts(int messageNumber, string sectionName, float showDuration = 0.1f)
        => TrackEvent("learning_texts", Params("message", messageNumber, "section", sectionName, "duration", showDuration));

    public void GetDailyBonus(int day, int reward) => TrackEvent("daily_bonus", Params("day", day, "reward", reward));

    public void MenuSettingsOpen() => TrackEvent("menu_settings_open");

    public void MenuSettingClose() => TrackEvent("menu_settings_close");

    public void MenuShopOpen() => TrackEvent("menu_shop_open");

    public void MenuShopClose() => TrackEvent("menu_shop_close");

    public void GarageEnter() => TrackEvent("garage_enter");

    public void GarageLeave() => TrackEvent("garage_leave");

    public void MapEnter() => TrackEvent("map_enter");

    public void MapLeave() => TrackEvent("map_leave");

    public void TravelStart(string origin, string destination, bool isFast = false, bool isArrow = false)
        => TrackEvent("travel_start", Params("origin", origin, "destination", destination, "fast", isFast, "arrow", isArrow));

    public void TravelEnd(string origin, string destination, bool isFast = false)
        => TrackEvent("travel_end", Params("origin", origin, "destination", destination, "fast", isFast));

    public void BoardingStart(string location, bool isTake) => TrackEvent("boarding_start", Params("location", location, "take", isTake));

    public void BoardingEnd(string location) => TrackEvent("boarding_end", Params("location", location));

    public void RacingStart() => TrackEvent("racing_start");

    public void SwitchToCrane() => TrackEvent("switch_to_crane");

    public void SwitchToCar() => TrackEvent("switch_to_car");

    public void MiningUpgradeSpeed(int price, string location, bool isSuccess)
        => TrackEvent("mining_upgrade_speed", Params("price", price, "location", location, "success", isSuccess));

    public void MiningUpgradeCapacity(int price, string location, bool isSuccess)
        => TrackEvent("mining_upgrade_capacity", Params("price", price, "location", location, "success", isSuccess));

    public void BankBuyClick(IAPButton button) => TrackEvent("bank_buy_click", Params("product_id", button != null ? button.productId : string.Empty));

    public void BankBuySuccess(IPurchaseData purchaseData, PurchasePlace place)
    {
        // Each success produces two events: bank_buy_success first, then purchase with the default
        // mask.
        TrackEvent("bank_buy_success", Params("product_id", purchaseData.ProductId, "place", place.ToString()));
        TrackPurchase(purchaseData);
    }

    /// <summary>
    /// Reports the difference between current and saved values. Saved coins 100 and current coins
    /// 600 send coins 500.
    /// </summary>
    public void BankBuyCheck(IPurchaseData purchaseData, ShopManager.CheckedPurchaseInfo savedInfo, ShopManager.CheckedPurchaseInfo currentInfo)
        => TrackEvent("bank_buy_check", Params("product_id", purchaseData.ProductId,
            "coins", currentInfo.Coins - savedInfo.Coins, "tokens", currentInfo.Tokens - savedInfo.Tokens, "cars", currentInfo.CarsCount - savedInfo.CarsCount));

    public void BankBuyFail(string productId, string reason) => TrackEvent("bank_buy_fail", Params("product_id", productId, "reason", reason));

    /// <summary>
    /// Sends a copy of the data, and null data is sent as an empty dictionary.
    /// </summary>
    public void OpenByDeepLink(Dictionary<string, object> data) => TrackEvent("open_by_deep_link", new Dictionary<string, object>(data ?? new Dictionary<string, object>()));

    public void ClickTireSimulation(bool newState) => TrackEvent("click_tire_simulation", Params("state", newState));

    public void BuildingBuilt(string name, int reward) => TrackEvent("building_built", Params("name", name, "reward", reward));

    /// <summary>
    /// Records the car as purchased (kept in PlayerPrefs), tells the purchased-car listeners and reports the event.
    /// </summary>
    public void BuyCar(string carType, int carPrice, int CurMoney)
    {
        var cars = GetList(PURCHASED_CARS_KEY);
        // A car is stored only once, but a repeat purchase still reports buy_car and notifies the
        // listeners.
        if (!cars.Contains(carType))
        {
            cars.Add(carType);
            PlayerPrefs.SetString(PURCHASED_CARS_KEY, string.Join(LIST_SEPARATOR, cars));
        }
        TrackEvent("buy_car", Params("car", carType, "price", carPrice, "money", CurMoney));
        // The listeners run after the purchase is saved and reported.
        PurchasedCar?.Invoke(carType);
    }

    /// <summary>
    /// Arguments alternate key and value, so Params("a", 1, "b") gives {a=1} and the unpaired last
    /// item is dropped. Each key must be a string, and a repeated key keeps its last value.
    /// </summary>
    private static Dictionary<string, object> Params(params object[] pairs)
    {
        var result = new Dictionary<string, object>();
        for (int i = 0; i + 1 < pairs.Length; i += 2)
            result[(string)pairs[i]] = pairs[i + 1];
        return result;
    }

    private static List<string> GetList(string key)
    {
        var text = PlayerPrefs.GetString(key, string.Empty);
        // An empty stored string gives an empty list rather than a list holding one empty string.
        return text.Length == 0 ? new List<string>() : text.Split(LIST_SEPARATOR).ToList();
    }

    private static DateTime GetDate(string key, DateTime fallback)
        => long.TryParse(PlayerPrefs.GetString(key, string.Empty), out var ticks) ? new DateTime(ticks) : fallback;

    /// <summary>
    /// Invariant culture keeps the stored ticks parseable whatever the device locale.
    /// </summary>
    private static void SetDate(string key, DateTime value) => PlayerPrefs.SetString(key, value.Ticks.ToString(CultureInfo.InvariantCulture));
}

/// <summary>
/// The vehicle currently doing the work (the player's current car), or null.
/// </summary>
public class CurrentMiner
{
    private readonly Func<CarControl> _current;

    public CurrentMiner(Func<CarControl> current)
    {
        _current = current;
    }

    /// <summary>
    /// The function is called on each read, so the result can be null whenever the provider has no
    /// car.
    /// </summary>
    public CarControl GetCurrent => _current();
}
