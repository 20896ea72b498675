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
}
