/*
 * Chooses and stores the shop scheme for in-app purchases, and starts purchases of promo packs.
 * The console command setShopScheme works out the scheme from a stored device hash and the device
 * list, saves it under a key built from that hash, and fires PurchaseSchemeChanged. GetShopScheme
 * reads it back through the same hash key. BuyProduct marks purchase processing active, and
 * disposing Processing clears the mark.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Zenject;


public class BootstrapManager : IBootstrapManager
{
    private const string SCHEME_SHOP_KEY = "savedSchemeKey_";

    public static Action PurchaseSchemeChanged = () => { };
    private int _deviceHash;
    private ShopScheme _scheme;
    [Inject] private IShopManager _shop;
    private BootstrapResources _resources;
    private readonly PurchaseProcessing _processing = new PurchaseProcessing();

    /// <summary>
    /// Resources are loaded on first access and cached.
    /// </summary>
    public BootstrapResources Resources => _resources ??= BootstrapResources.Load();

    public IDisposable Processing => _processing;

    public void BuyProduct(PromoActionConfig pack)
    {
        _processing.IsActive = true;
        // The product is built locally from the pack's id, as a consumable with empty metadata.
        _shop.PreparePurchase(new Product(new ProductDefinition(pack.productId, ProductType.Consumable), new ProductMetadata()), PurchasePlace.AutoOfferPack);
    }

    private class PurchaseProcessing : IDisposable
    {
        public bool IsActive;

        public void Dispose() => IsActive = false;
    }
    public void OnConsoleCommand(com.telrovex.debug.CommandModel cmd)
    {
        switch (cmd.Name)
        {
            case "setShopScheme":
                SetShopScheme();
                PurchaseSchemeChanged?.Invoke();
                break;
        }
    }

    private void SetShopScheme()
    {
        int hash = PlayerPrefs.GetInt(DeviceDetector.DEVICE_HASH_KEY);
        Debug.Log($"Current DeviceHash: {hash}");
        // A stored hash of 0 counts as none, so a fresh hash is computed and stored.
        if (hash == 0)
        {
            hash = DeviceDetector.GetDeviceHash();
            Debug.Log($"Should Write DeviceHash: {hash}");
            PlayerPrefs.SetInt(DeviceDetector.DEVICE_HASH_KEY, hash);
        }

        _deviceHash = hash;
        
        DeviceDetector.LoadDevices();

        var device = DeviceDetector.GetDevice(hash);
        Debug.Log($"DeviceData: {device}");
        // A known device sets a scheme only on Android with api 31 or higher; otherwise _scheme
        // keeps its previous value. The platform switch runs only for an unknown device and leaves
        // _scheme unchanged on unlisted platforms.
        if (device != null)
        {
            if (device.api >= 31 && device.system.ToLower() == "android")
                _scheme = ShopScheme.AndroidGMS;
        }

        if (device == null)
        {
            switch (Application.platform)
            {
                case RuntimePlatform.Android:
                    _scheme = ShopScheme.AndroidGMS;
                    break;
                case RuntimePlatform.IPhonePlayer:
                    _scheme = ShopScheme.IOS;
                    break;
                case RuntimePlatform.WebGLPlayer:
                    _scheme = ShopScheme.Web;
                    break;
                case RuntimePlatform.WSAPlayerX64:
                case RuntimePlatform.WSAPlayerX86:
                case RuntimePlatform.WSAPlayerARM:
                    _scheme = ShopScheme.UWP;
                    break;
            }
        }
        
        SaveScheme();
    }

    private void SaveScheme()
    {
        // Saved per device hash, the same key GetShopScheme reads.
        PlayerPrefs.SetInt(SCHEME_SHOP_KEY + _deviceHash, (int) _scheme);
    }

    public ShopScheme GetShopScheme()
    {
        // Enum value 0 if nothing is stored.
        return (ShopScheme) PlayerPrefs.GetInt(SCHEME_SHOP_KEY + PlayerPrefs.GetInt(DeviceDetector.DEVICE_HASH_KEY));
    }
}
