// The ads and shop part of the scene: AdsChecker, the price test under the A/B tests, the local factory, the
// warehouse's rewarded offer (UIGetForRewarded), and the prefabs of the shop window, its slots and the pack and
// resource offer windows, held at their Resources paths.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public sealed partial class TruckersScene
{
    partial void BuildShop(List<GameObject> roots)
    {
        Place(roots, "Services/AdsChecker", typeof(AdsChecker));
        var abn = Place(roots, "Services/PurchasesABNTest", typeof(PurchasesABNTest)).GetComponent<PurchasesABNTest>();
        typeof(ABNTestBase).GetField("_groups", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(abn, Enum.GetNames(typeof(PricingTests)));
        Place(roots, "LocalFactory", typeof(LocalFactory));

        // Three ads fill the warehouse, then the offer waits for its cooldown.
        var offer = Place(roots, "Canvas/Warehouse_0/GetForRewarded", typeof(UIGetForRewarded), typeof(WarehouseReward));
        var rewarded = offer.GetComponent<UIGetForRewarded>();
        SetField(rewarded, "_placementName", RewardedAdsPlacement.AdsWarehouse);
        SetField(rewarded, "_maxAdsToShow", 3);
        SetField(rewarded, "_minutesToRestore", 30);
        Blank(rewarded, "_getForRewadedBtn", "_timerText", "_counterText", "_grayBackground");
        Field<Button>(rewarded, "_getForRewadedBtn").onClick.AddListener(rewarded.GetForRewarded);
        Field<UnityEvent>(rewarded, "GetReward").AddListener(offer.GetComponent<WarehouseReward>().GetReward);

        Resources.AddPrefab(WindowResourcePathes.Of(typeof(ShopWindow)), ShopWindowPrefab());
        Resources.AddPrefab(WindowResourcePathes.Of(typeof(PackWindow)), WindowPrefab<PackWindow>("_iapButton"));
        Resources.AddPrefab(WindowResourcePathes.Of(typeof(BuyInsufficientResourceWindow)), WindowPrefab<BuyInsufficientResourceWindow>("_iapButton"));
    }

    partial void FinishShop()
    {
    }

    // The shop window: section toggles, the content of each section, the daily tokens-for-ad slot, a background that closes it.
    GameObject ShopWindowPrefab()
    {
        var go = EngineLoop.MakePrefab(new GameObject(nameof(ShopWindow)));
        var screen = go.AddComponent<ShopScreen>(); // first, so the slots are there when the window opens
        var window = go.AddComponent<ShopWindow>();
        foreach (var section in new[] { "_packSection", "_moneySection", "_carSection" })
        {
            var toggle = new GameObject(section);
            toggle.transform.SetParent(go.transform, false);
            SetField(window, section, toggle.AddComponent<Toggle>());
        }
        Child(window, "Background").gameObject.AddComponent<Button>();
        Blank(window, "adRewardedVideoSlot", "waitPurchasePanel", "SubscriptionPanel", "_discountLabel");
        var ad = Field<GameObject>(window, "adRewardedVideoSlot").AddComponent<AdRewardedVideo>();
        Blank(ad);
        Blank(ad._waitPurchaseTSwitch);
        var watch = ad._myPurchaseTSwitch;
        watch.gameObject.AddComponent<Button>().onClick.AddListener(() => Get<ADS>().ShowAd(RewardedAdsPlacement.AdsShopTokens));
        Child(watch, "label").gameObject.AddComponent<Text>().text = $"Watch an ad: +{ad.tokens} jump token";

        var content = Child(window, "content");
        foreach (var (field, name) in new[] { ("_money", "Money"), ("_cars", "Cars"), ("_sale", "Sale") })
            SetField(screen, field, Child(content, name));
        SetField(screen, "_moneySlot", SlotPrefab<UIMoneyShopSlot>("buy", "_headerLabel", "_rewardText", "_currencyText"));
        SetField(screen, "_packSlot", SlotPrefab<UIPackShopSlot>("buyButton", "packName", "_boughtObj", "rewardMoney", "rewardTokens", "_salePanel", "_discountLabel", "_currencyText"));
        var pack = Field<UIPackShopSlot>(screen, "_packSlot");
        Child(pack, "info").gameObject.AddComponent<Button>().onClick.AddListener(pack.OpenPromoPackWindow);
        SetField(screen, "_carSlot", SlotPrefab<UICarShopSlot>("_buyButon"));
        return go;
    }

    // A shop slot (inactive until the shop gives it its product) with its purchase button and its view's parts.
    T SlotPrefab<T>(string buyButton, params string[] parts) where T : UIShopSlot
    {
        var go = EngineLoop.MakePrefab(new GameObject(typeof(T).Name));
        go.SetActive(false);
        var slot = go.AddComponent<T>();
        var buy = Child(slot, buyButton).gameObject;
        buy.AddComponent<Button>();
        buy.AddComponent<IAPButton>();
        var field = typeof(T).GetField(buyButton, BindingFlags.Instance | BindingFlags.NonPublic);
        field?.SetValue(slot, buy.GetComponent<Button>());
        Blank(slot, parts);
        return slot;
    }

    // An offer window whose purchase button is an IAPButton, with a background that closes it.
    GameObject WindowPrefab<T>(string iapButton) where T : WindowBase
    {
        var go = EngineLoop.MakePrefab(new GameObject(typeof(T).Name));
        var window = go.AddComponent<T>();
        Child(window, "Background").gameObject.AddComponent<Button>();
        Blank(window);
        Field<IAPButton>(window, iapButton).gameObject.AddComponent<Button>();
        return go;
    }

    // Blank parts: each empty serialized reference of an engine type, an icon pack, star row or timer (only the named
    // ones when names are given) gets a child of that type named after the field.
    static void Blank(Component owner, params string[] only)
    {
        var parts = new[] { typeof(UIIconPack), typeof(UIShopSlot.Stars), typeof(AdRewardedVideo.TimerSwitch) };
        for (var t = owner.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                var type = f.FieldType;
                bool part = type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type) && !type.IsAbstract
                    && (type.Assembly == typeof(GameObject).Assembly || parts.Contains(type));
                if (!part || !f.IsPublic && !f.IsDefined(typeof(SerializeField)) || f.GetValue(owner) as UnityEngine.Object != null) continue;
                if (only.Length > 0 && !only.Contains(f.Name)) continue;
                var child = Child(owner, f.Name);
                f.SetValue(owner, type == typeof(GameObject) ? child.gameObject : type == typeof(Transform) ? child : child.gameObject.AddComponent(type));
            }
    }
}
