using System;
using System.Collections.Generic;
using com.telrovex;
using Il2CppDummyDll;
using UnityEngine.Purchasing;

/// <summary>
/// Analytics contract extending IStatsTracker; OnEventFired carries an event name and a parameter
/// dictionary.
/// </summary>
[Token(Token = "0x2000091")]
public interface ITruckerStats : IStatsTracker
{
    [Token(Token = "0x1400000B")]
    event Action<string, Dictionary<string, object>> OnEventFired;
    
    [Token(Token = "0x60003EA")]
    void EngineBroken(CarControl car);
    
    [Token(Token = "0x60003EB")]
    void LanguageSelectAuto(string selectedLang, string deviceLang);
    
    [Token(Token = "0x60003EC")]
    void LanguageSelect(string lang);
    
    /// <summary>
    /// showDuration is 0.1 when omitted; C# writes default values into each call site, so changing
    /// it needs callers recompiled.
    /// </summary>
    [Token(Token = "0x60003ED")]
    void LearningTexts(int messageNumber, string sectionName, float showDuration = 0.1f);
    
    [Token(Token = "0x60003EE")]
    void GetDailyBonus(int day, int reward);
    
    [Token(Token = "0x60003EF")]
    void MenuSettingsOpen();
    
    [Token(Token = "0x60003F0")]
    void MenuSettingClose();
    
    [Token(Token = "0x60003F1")]
    void MenuShopOpen();
    
    [Token(Token = "0x60003F2")]
    void MenuShopClose();
    
    [Token(Token = "0x60003F3")]
    void GarageEnter();
    
    [Token(Token = "0x60003F4")]
    void GarageLeave();
    
    [Token(Token = "0x60003F5")]
    void MapEnter();
    
    [Token(Token = "0x60003F6")]
    void MapLeave();
    
    /// <summary>
    /// isFast and isArrow default to false; TravelEnd takes isFast but no isArrow, so the two calls
    /// do not mirror each other.
    /// </summary>
    [Token(Token = "0x60003F7")]
    void TravelStart(string origin, string destination, bool isFast = false, bool isArrow = false);
    
    [Token(Token = "0x60003F8")]
    void TravelEnd(string origin, string destination, bool isFast = false);
    
    [Token(Token = "0x60003F9")]
    void BoardingStart(string location, bool isTake);
    
    [Token(Token = "0x60003FA")]
    void BoardingEnd(string location);
    
    [Token(Token = "0x60003FB")]
    void RacingStart();
    
    [Token(Token = "0x60003FC")]
    void SwitchToCrane();
    
    [Token(Token = "0x60003FD")]
    void SwitchToCar();
    
    [Token(Token = "0x60003FE")]
    void MiningUpgradeSpeed(int price, string location, bool isSuccess);
    
    [Token(Token = "0x60003FF")]
    void MiningUpgradeCapacity(int price, string location, bool isSuccess);
    
    [Token(Token = "0x6000400")]
    void BankBuyClick(IAPButton button);
    
    [Token(Token = "0x6000401")]
    void BankBuySuccess(IPurchaseData purchaseData, PurchasePlace place);
    
    /// <summary>
    /// Gets both a saved and a current CheckedPurchaseInfo alongside the purchase data.
    /// </summary>
    [Token(Token = "0x6000402")]
    void BankBuyCheck(IPurchaseData purchaseData, ShopManager.CheckedPurchaseInfo savedInfo, ShopManager.CheckedPurchaseInfo currentInfo);
    
    [Token(Token = "0x6000403")]
    void BankBuyFail(string productId, string reason);
    
    [Token(Token = "0x6000404")]
    void OpenByDeepLink(Dictionary<string, object> data);
    
    [Token(Token = "0x6000405")]
    void ClickTireSimulation(bool newState);
    
    [Token(Token = "0x6000406")]
    void BuildingBuilt(string name, int reward);
    
    /// <summary>
    /// Named arguments must match the exact spelling CurMoney.
    /// </summary>
    [Token(Token = "0x6000407")]
    void BuyCar(string carType, int carPrice, int CurMoney);

    // The player's coins (the world model's balance); setting it credits or spends the difference.
    int Money { get; set; }

    // Jump tokens that always count (the world model's jump tokens).
    int StoreJumpTokens { get; set; }

    // Jump tokens granted by the subscription; they count only while it is active.
    int MainJumpTokens { get; set; }

    /// <summary>
    /// Records a signed money flow in the statistics (earned or spent); the balance is not touched.
    /// </summary>
    void AddMoney(int count);

    /// <summary>
    /// Records a signed jump-token flow in the statistics; the balance is not touched.
    /// </summary>
    void AddJumpToken(int count);

    float Rua { get; set; }

    float CurDistancePrice { get; set; }

    float DistancePrice();

    // The current car's name.
    string GetName();

    /// <summary>
    /// Posts an analytics event with a value and optional details; with sendToTrackers false it reaches only
    /// OnEventFired listeners.
    /// </summary>
    void PostEvent(string eventName, string value, string details = null, bool sendToTrackers = true);

    // A counted stat (see Invoke).
    int GetData(string key);

    // Adds amount to the counted stat key.
    void Invoke(string key, int amount);

    // The stat module of type T, created on first use.
    T Get<T>() where T : class;

    void SaveGame(Action onSaved);

    void Apply(IEnumerable<IStatsChange> changes);

    List<string> HouseParts { get; }

    string[] CargosForBuildHome { get; set; }

    // True in the session of the game's first launch.
    bool StartGame { get; }

    // Days since the game's first launch.
    int CurrentDay { get; }

    int Character { get; set; }

    DateTime DateWakeUpPushMessage { get; set; }

    long ComebackTimerUTC { get; set; }

    // Kept as text: an int count, and times as TimeSpan text.
    string AdsEarningCarShown { get; set; }

    string GetAdsReward { get; set; }

    string RewardWaiting { get; set; }

    CurrentMiner Miner { get; }

    void ChangeFuelViaAds();

    void EngineRepairAd();

    void EngineRepairAdGarage();

    void SubscribePurchasedCar(Action<string> onCarPurchased);

    void UnsubscribePurchasedCar(Action<string> onCarPurchased);

    ShopData.CarProductsType GetCarProductsType(string product);

    void SetProductForTransactions(Product product);

    void SetPurchaseToken(string token);
}
