/*
 * Picks and shows promotional offers, and runs paid top-up windows for coins and jump tokens.
 * After injection, a delayed init loads the promo action list and the shop pack list from the
 * local config. TryToShowPromo then takes one unrestricted action at random and, depending on its
 * pack type, either places a flying button that opens a promo window or shows a shop pack window.
 * _currentPromo, _promoWrapper and _openedPackWindow hold the offer in progress and stop another
 * from starting. The withdraw methods share _shownWindow and the _onSuccess/_onCancel callbacks,
 * so only one buy window is tracked at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Cinemachine;
using DG.Tweening;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;
using Random = System.Random;
using Vector3 = UnityEngine.Vector3;
using Vector2 = UnityEngine.Vector2;
using com.dalrenia.utils;

public class PromoManager : IPromoManager
{
    /// <summary>
    /// These two values, together with both lists, are set by InitPromo. Until that delayed call
    /// has run, the lists are null and the show methods return false.
    /// </summary>
    private int JUMP_TOKEN_PRODUCT_QUANTITY;
    private string JUMP_TOKEN_PRODUCT;
    private const string COINS_PRODUCT_TEMPLATE = "money{0}";
    private const string LAST_PROMO_DATE = "lastPromoDate";
    [Inject] private ILocalizationProvider _localization;
    [Inject] private ITutorial _tutorial;
    [Inject] private IWorldModel _worldModel;
    [Inject] private IWindowManager _windowManager;
    [Inject] private IGlobalMessages _globalMessages;
    [Inject] private ITruckerStats _stats;
    [Inject] private IShopManager _shop;
    [Inject] private ISubscriptionManager _subscription;
    [Inject] private IBootstrapManager _bootstrap;
    [Inject] private IAudioManager _audioManager;
    
    
    private readonly int[] _coinCounts;
    /// <summary>
    /// Holds the coin or token buy window that is open. It is shared by both withdraw flows and
    /// purged in CommonBuyResult.
    /// </summary>
    private BuyInsufficientResourceWindow _shownWindow;
    private PromoActionsList? _promoActions;
    private PromoActionsList? _shopPacks;
    /// <summary>
    /// The action that TryToShowPromo chose. While it is non-null, no new promo is picked and
    /// OfferActive returns true.
    /// </summary>
    private PromoActionConfig? _currentPromo;
    /// <summary>
    /// The button or icon object that stands for the current promo. ShowPromo destroys it and then
    /// sets it to null.
    /// </summary>
    private GameObject? _promoWrapper;
    private UIPromoIcon? _promoIcon;
    private PackWindow _openedPackWindow;

    public PackWindow ActivePackWindow => _openedPackWindow;

    private void InitPromo()
    {
        var config = LocalConfig.Load().bestawesomegame;
        JUMP_TOKEN_PRODUCT = config.JUMP_TOKEN_PRODUCT;
        JUMP_TOKEN_PRODUCT_QUANTITY = config.JUMP_TOKEN_PRODUCT_QUANTITY;
        _promoActions = ShopManager.Load<PromoActionsList>(config.PROMO_ACTIONS);
        _shopPacks = ShopManager.Load<PromoActionsList>(config.SHOP_PACKS);
    }

    public void ShowPromocodeWindow() => _windowManager.Show<PromocodeWindow>();

    /// <summary>
    /// The start time is stored as ticks under LAST_PROMO_DATE. If nothing is stored, "0" gives
    /// year 1, so the check is false. If the start was stored at 12:00 with _eventTime 3600, the
    /// check stays true until 13:00.
    /// </summary>
    public bool IsPromoTime(DateTime now) =>
        _currentPromo != null && _eventTime > 0 &&
        now < new DateTime(long.Parse(PlayerPrefs.GetString(LAST_PROMO_DATE, "0"))).AddSeconds(_eventTime);

    public bool IsEventPromoTime(ShopScheme scheme, DateTime now) => _bootstrap.GetShopScheme() == scheme && IsPromoTime(now);

    public bool OfferActive() => _currentPromo != null || _openedPackWindow != null;

    /// <summary>
    /// Pulses the label's scale between 1.0 and 1.1 at about one beat per second, since |sin(3t)|
    /// repeats every π/3 s. For example, at t = 0.52 s the scale is about 1.1. The loop ends once
    /// the label is destroyed or deactivated.
    /// </summary>
    public System.Collections.IEnumerator DiscountLabelIconAnimation(GameObject label)
    {
        while (label != null && label.activeSelf)
        {
            label.transform.localScale = Vector3.one * (1f + 0.1f * Mathf.Abs(Mathf.Sin(Time.time * 3f)));
            yield return null;
        }
    }

    private void OnShopOpened(bool value)
    {
        // Reacts only to the shop opening, only while ads are available, and only after the final
        // tutorial quest.
        if (value == false) return;
        if (AdTimer.IsAvailable == false) return;
        if (_tutorial.IsFinalQuest() != true) return;
        
        TryToShowPromoPackTghroughShop("9");
    }

    // Runs at the start, once injected; the delays run on the frame loop.
    [Inject]
    private void DelayedPromoInit()
    {
        // Lists are loaded half a second after injection. The first promo attempt follows 2 s
        // later when StartGame is false, or at once when it is true.
        Delay.RunAfterDelay(0.5f, () =>
        {
            InitPromo();

            Delay.RunAfterDelay(_stats.StartGame == false ? 2f : 0f, () => TryToShowPromo(PromoPackChangeCause.Start));
        });
    }
    
    private void OnSubsUpdate(bool active)
    {
        // The active flag passed in is not read. Every product that is marked true in the
        // purchased/subscribed map removes the promo actions tagged with that product's id.
        foreach (var v in _bootstrap.Resources.ProductsPurchasedOrSubscribed)
        {
            var product = v.Key;
            var subActive = v.Value;
            
            if (subActive) _promoActions?.RemoveAllWithTag(product);
        }
    }

    private void TutorialOnOnSegmentCompleted(string segment)
    {
        if (segment == TutorialSegment.START_CAR_HUD)
        {
            TryToShowPromo(PromoPackChangeCause.Tutorial);
        }
    }
    
    /// <summary>
    /// Returns false early when ads are unavailable, an offer is already in progress, or no actions
    /// are loaded. Past those checks it returns true, even when every action was restricted or a
    /// Second pack was below its unlock level.
    /// </summary>
    public bool TryToShowPromo(PromoPackChangeCause cause)
    {
        if (AdTimer.IsAvailable == false) return false;
        
        if (_currentPromo != null || _promoWrapper != null) return false;
        if (_promoActions == null || _promoActions.Value.IsEmpty()) return false;

        var allActions = _promoActions.Value.GetWithTag(PromoActionTag.SimpleAction);

        // The shuffle randomizes which unrestricted action is chosen. Only the first action that
        // passes CheckRestrictions is handled, and the loop ends after its switch whichever branch
        // ran.
        allActions.Shuffle();

        foreach (var action in allActions)
        {
            if (CheckRestrictions(action))
            {
                continue;
            }

            var firstAction = _promoActions.Value.GetAndPop(action.uniqueID);
            
            switch (firstAction.packTypeAndParam.Type)
            {
                case PromoPackType.Default:
                {
                    // A Default promo becomes a flying button under WindowManager/UI.
                    // RemoveAllListeners ensures that a click runs only ShowPromoFromButton.
                    var button = LocalFactory.Instance.CreateUIPromoButton(
                        GameObject.Find("WindowManager/UI").transform
                    );

                    var fbBtn = button.GetComponent<FlyingButton>();
                
                    fbBtn.onClick.RemoveAllListeners();
                    fbBtn.onClick.AddListener(ShowPromoFromButton);

                    _promoWrapper = button;
                    _currentPromo = firstAction;
                    // promoTime is divided by 1000 to give the run length in seconds, so 600000
                    // becomes 600.
                    _eventTime = (int) firstAction.promoTime / 1000;

                    CheckIsLockedEvent(cause);
                
                    break;
                }
                case PromoPackType.First:
                {
                    var canvas = GameObject.Find("Canvas").transform;
                    
                    var bracket = canvas.Find("FirstPurchaseBracket");

                    // An icon that already exists under the first-purchase bracket is reused. If
                    // both clone names are present, the PromoCube one is checked last and wins.
                    if (bracket)
                    {
                        var icon = bracket.Find("Icon");
                        
                        var broguePromoIcon = icon.Find("BroguePromo(Clone)");
                        
                        if (broguePromoIcon)
                        {
                            var uiPromo = broguePromoIcon.GetComponent<UIPromoIcon>();

                            _promoIcon = uiPromo;
                            _promoIcon.PromoAction = firstAction;
                        }
                        
                        var promoCubeIcon = icon.Find("PromoCubeBroguePromo(Clone)");
                        
                        if (promoCubeIcon)
                        {
                            var uiPromo = promoCubeIcon.GetComponent<UIPromoIcon>();

                            _promoIcon = uiPromo;
                            _promoIcon.PromoAction = firstAction;
                        }
                    }

                    // Unity's null check also treats a destroyed icon as missing, so in that case
                    // a new icon prefab is created on the Canvas.
                    if (_promoIcon == null)
                    {
                        var prefab = LocalFactory.Instance.CreatePrefab(canvas.gameObject, _bootstrap.Resources.Prefabs.brogueIconPromo);

                        _promoIcon = prefab.GetComponent<UIPromoIcon>();
                        _promoIcon.PromoAction = firstAction;
                    }

                    _promoIcon.HideIcon();
                    
                    _promoWrapper = _promoIcon.gameObject;
                    _currentPromo = firstAction;

                    // An _eventTime of 0 makes IsPromoTime false for icon-based promos. The icon
                    // is hidden, and the offer is presented through shop pack "3".
                    _eventTime = 0;
                
                    TryToShowPromoPackTghroughShop("3");
                    
                    break;
                }
                case PromoPackType.Second:
                {
                    // Unlike the First branch, this path does not check that the bracket or its
                    // Icon child exists before calling Find on them.
                    if (_worldModel.Progress >= LocalConfig.Load().bestawesomegame.SECOND_PACK_UNLOCK_LVL)
                    {
                        var canvas = GameObject.Find("Canvas").transform;
                        
                        var bracket = canvas.Find("FirstPurchaseBracket");
                        
                        var icon = bracket.Find("Icon");
                        
                        var broguePromoIcon = icon.Find("BroguePromo(Clone)");

                        if (broguePromoIcon != null)
                        {
                            var uiPromo = broguePromoIcon.GetComponent<UIPromoIcon>();
                        
                            _promoIcon = uiPromo;
                            _promoIcon.PromoAction = firstAction;
                        }
                        
                        if (_promoIcon == null)
                        {
                            var prefab = LocalFactory.Instance.CreatePrefab(canvas.gameObject, _bootstrap.Resources.Prefabs.brogueIconPromo);
                    
                            _promoIcon = prefab.GetComponent<UIPromoIcon>();
                            _promoIcon.PromoAction = firstAction;
                        }

                        _promoWrapper = _promoIcon.gameObject;
                        _currentPromo = firstAction;
                        _eventTime = 0;

                        _promoIcon.HideIcon();
                
                        TryToShowPromoPackTghroughShop("3");
                    }

                    break;
                }
            }

            break;
        }

        // The handlers are removed and then added again, so repeated calls leave a single
        // subscription for each event.
        _globalMessages.OnShopOpenedOrClosed -= OnShopOpened;
        _globalMessages.OnShopOpenedOrClosed += OnShopOpened;
        _subscription.ActiveSubscriptionsChanged -= OnSubsUpdate;
        _subscription.ActiveSubscriptionsChanged += OnSubsUpdate;
        
        return true;
    }

    private int _eventTime = 0;

    /// <summary>
    /// Shows the best-priced pack tagged packID in a pack window. Returns false when ads are
    /// unavailable, no packs are loaded, none match the tag, the player is more than two levels
    /// below the pack's promoLevel, or any of its products is already owned.
    /// </summary>
    public bool TryToShowPromoPackTghroughShop(string packID)
    {
        if (AdTimer.IsAvailable == false) return false;
        if (_shopPacks == null || (_shopPacks?.GetAll().IsNullOrEmpty() ?? false)) return false;
        if (_shopPacks == null || _shopPacks.Value.IsEmpty()) return false;

        // ReSharper disable once Unity.PerformanceCriticalCodeInvocation
        var currentPack = _shopPacks.Value.GetWithTag(packID).BestByPriceID();
        
        if (currentPack == null) return false;
        // With Progress 5, a pack at promoLevel 8 is refused because 7 < 8, while one at
        // promoLevel 7 is shown.
        if (_worldModel.Progress + 2 < currentPack.promoLevel) return false;

        foreach (var v in currentPack.productConfig)
        {
            if (_bootstrap.Resources.ProductsPurchasedOrSubscribed.ContainsKey(v)) return false;
        }
        
        // There is one label/callback pair for each product, and every pair uses SuccessDelegate
        // for the same pack.
        var productWrapper = new (string, Action<PackWindow>)[currentPack.productConfig.Count];

        for (var i = 0; i < currentPack.productConfig.Count; i++)
        {
            var product = currentPack.productConfig[i];
            
            var configDescriptionData = _bootstrap.Resources.PacksDescription.GetDescription(product);
            
            var description = _localization.GetLocalization(configDescriptionData);
            
            // The localized description is appended to the upper-cased product id.

            productWrapper[i] = (product.ToUpperInvariant() + " " + description, SuccessDelegate);
        }
        
        _openedPackWindow = LocalFactory.Instance.CreatePackWindow(GameObject.Find("Canvas").transform);
        ActivePackWindow.Init(currentPack.packIcon, _worldModel.Coins, productWrapper);
        // OpenedPackWindowOnResult runs when the window reports its result, and handles both the
        // purchase and the close.
        ActivePackWindow.OnResult += OpenedPackWindowOnResult;
        ActivePackWindow.SetPromoWindow(currentPack);
        
        _windowManager.ShowCatchWindow(ActivePackWindow.gameObject);
        _audioManager.PlaySound(SoundVariant.OpenedShop);
        
        return true;

        // Buys the whole pack only if the purchase quest procedure starts with the pack's money
        // price. A pack with no products does nothing.
        void SuccessDelegate(PackWindow window)
        {
            var purchaseQuestWrapper = new SimpleQuestWrapper<PackWindow>(window);

            if (!currentPack!.productConfig.Any())
            {
                return;
            }

            var r = purchaseQuestWrapper.TryStartQuestProcedure("purchasePromoShop", QuestType.Purchase, currentPack.moneyPrice);

            if (r)
            {
                _bootstrap.BuyProduct(currentPack);
            }
        }
    }

    /// <summary>
    /// Returns true when the action must be skipped: a blocking UI is open, one of its products is
    /// owned, the player is past maxLevel plus PROMO_LVL_CHEAT, or more than two levels short of
    /// promoLevel. With maxLevel 10 and a cheat value of 3, Progress 14 is skipped and 13 is kept.
    /// </summary>
    private bool CheckRestrictions(PromoActionConfig config)
    {
        if (config.blockedByUI.Any(uiName => _windowManager.IsUIExist(uiName)))
        {
            return true;
        }

        foreach (var v in config.productConfig)
        {
            if (_bootstrap.Resources.ProductsPurchasedOrSubscribed.ContainsKey(v)) return true;
        }

        if (config.maxLevel + LocalConfig.Load().bestawesomegame.PROMO_LVL_CHEAT < _worldModel.Progress)
        {
            return true;
        }

        return _worldModel.Progress + 2 < config.promoLevel;
    }

    private void ShowPromoFromButton() {
        ShowPromo(PurchasePlace.Button);
    }
    
    /// <summary>
    /// Turns the current promo into a full window. The first product id is followed by one "Type
    /// Count" line per reward entry, taken from the reward config named by the pack param.
    /// </summary>
    private void ShowPromo(PurchasePlace purchasePlace)
    {
        if (_promoWrapper == null) return;
        if (_currentPromo == null) return;

        UnityEngine.Object.Destroy(_promoWrapper);
        
        _windowManager.RemoveAllCatchWindows();

        var config = _currentPromo.Value.productConfig;
        var rewardConfig = _bootstrap.Resources.Rewards.GetReward(_currentPromo.Value.packTypeAndParam.Param.S);

        var rewards = new List<string> {config[0]};
        
        foreach (var data in rewardConfig.data)
        {
            rewards.Add(data.Type + " " + data.Count);
        }
        
        var uiWindow = LocalFactory.Instance.CreateUIWindow(GameObject.Find("Canvas").transform);    
        uiWindow.Init((Sprite)_currentPromo.Value.packIcon, _worldModel.Coins, rewards.ToArray());
        uiWindow.OnResult += OpenedPromoWindowOnResult;
        uiWindow.SetPromoWindow(_currentPromo.Value);

        // Raising the shop-open event reaches this class's own OnShopOpened once it is subscribed,
        // and that handler can also try shop pack "9".
        _globalMessages.OnShopOpenedOrClosed?.Invoke(true);

        _windowManager.ShowCatchWindow(uiWindow.gameObject);

        // Keeping the window in _openedPackWindow keeps OfferActive true after the wrapper is
        // cleared.
        _openedPackWindow = uiWindow;
        
        _promoWrapper = null;

        // The delay (on the frame loop) only delays purging, so the window stays in place while the
        // 1 s fade is halfway through.
        void OpenedPromoWindowOnResult(bool isBought)
        {
            // Both the pack number and the gate time come from _currentPromo. This handler reads
            // it before the refusal path clears it.
            LocalAnalytics.LogEvent(LocalAnalytics.Event.loot_box_close_application,
                ("reward_box_number", _currentPromo.Value.packNumber.ToString()),
                ("loc", purchasePlace.ToString()),
                ("gate_pressed", _currentPromo.Value.promoButtonClickedTime),
                ("lvl", _worldModel.Progress),
                ("purchase_mode", "longPurch")
            );

            var canvasGroup = uiWindow.GetComponent<CanvasGroup>();
            // Disabling the collider stops further input while the window fades out.
            uiWindow.GetComponent<BoxCollider2D>().enabled = false;
        
            canvasGroup.DOFade(0, 1);
        
            if (isBought)
            {
                // Coins starts at 0 so that only the promo's reward entries are added before the
                // loot reward is shown.
                var rewardsController = new RewardsController { Coins = 0 };

                foreach (var data in rewardConfig.data)
                {
                    rewardsController.GetReward(data.Type, data.Count);
                }
            
                _windowManager.CloseAllCatchUI();
                _windowManager.ShowLootReward(rewardsController, source: RewardSource.Promo);
            }
            else Delay.RunAfterDelay(0.5f, () =>
            {
                LocalFactory.Instance.PurgeObject(uiWindow.gameObject);
            
                _globalMessages.OnShopOpenedOrClosed?.Invoke(false);

                // Fallback chain after a refusal: another promo, then pack "3", then PACK10_ID or
                // PACK11_ID with a 50/50 chance. The refused promo no longer blocks another.
                _currentPromo = null;
                // The retry reuses the cause stored by CheckIsLockedEvent for the refused promo.
                if (TryToShowPromo(_promoPackChangeCause) != false) return;
                if (TryToShowPromoPackTghroughShop("3")) return;
                
                var p10 = LocalConfig.Load().bestawesomegame.PACK10_ID;
                var p11 = LocalConfig.Load().bestawesomegame.PACK11_ID;
                
                TryToShowPromoPackTghroughShop(UnityEngine.Random.Range(0f, 1f) < 0.5f ? p10 : p11);
            });
        }
    }

    /// <summary>
    /// Set by CheckIsLockedEvent and read when a refused promo retries TryToShowPromo.
    /// </summary>
    private PromoPackChangeCause _promoPackChangeCause;

    private void OpenedPackWindowOnResult(bool isBought)
    {
        // Results that arrive after the pack window has been cleared are ignored.
        if (ActivePackWindow == null) return;

        if (isBought)
        {
            var canvasGroup = ActivePackWindow.GetComponent<CanvasGroup>();
            ActivePackWindow.GetComponent<BoxCollider2D>().enabled = false;

            canvasGroup.DOFade(0, 1)
                .OnComplete(() =>
            {
                // Purging waits for the 1 s fade. The loot reward then uses the controller that
                // the pack window holds.
                LocalFactory.Instance.PurgeObject(ActivePackWindow.gameObject);
                
                _windowManager.CloseAllCatchUI();
                _windowManager.ShowLootReward(ActivePackWindow.rewardsController, source: RewardSource.Promo);
            });
        }
        else
        {
            ActivePackWindow.CloseThrough(0.5f, x =>
            {
                LocalFactory.Instance.PurgeObject(ActivePackWindow.gameObject);

                _globalMessages.OnShopOpenedOrClosed?.Invoke(false);

                // The window reference is cleared only while ads remain available. The tutorial
                // handler is added then, so a later START_CAR_HUD segment can try another promo.
                if (AdTimer.IsAvailable != false)
                {
                    _openedPackWindow = null!;
                    _tutorial.OnSegmentCompleted -= TutorialOnOnSegmentCompleted;
                    _tutorial.OnSegmentCompleted += TutorialOnOnSegmentCompleted;
                }
            });
        }
    }

    private async Task DelayedPromoShow()
    {
        // Waits half a second on a thread-pool timer, then opens the current promo as a
        // button-triggered purchase.
        await Task.Delay(500);
        ShowPromoFromButton();
    }
    
    /// <summary>
    /// Callbacks of the latest withdraw request. Both withdraw methods write them, so a newer
    /// request replaces the older one.
    /// </summary>
    private System.Action? _onSuccess;
    private System.Action? _onCancel;
    
    public bool TryToWithdrawCoins(int coins, System.Action onCoinsBought, ResourceWithdrawPlace withdrawPlace, System.Action onCancel = default)
    {
        // Only shortfalls of up to 200 coins are offered. The method returns false when the
        // balance already covers the amount.
        if (coins > 200) return false;
        if (_worldModel.Coins >= coins) return false;

        _onSuccess = onCoinsBought ?? null;
        _onCancel = onCancel;

        // The product id is built from the amount, so 50 coins looks up "money50".
        var productName = String.Format(COINS_PRODUCT_TEMPLATE, coins);
        var price = _bootstrap.Resources.Prices.GetPrice(productName, true);

        if (price == null)
        {
            // If no store price is found, a local one is made: 1.5 per coin when
            // BASE_FUEL_COINS_PRICE_JSON is above 30, otherwise 3. For 50 coins that gives 75 or
            // 150.
            var j = LocalConfig.Load().bestawesomegame.BASE_FUEL_COINS_PRICE_JSON > 30 ? 1.5f : 3f;
            
            price = new Price(productName, (int)(j*coins));
        }
        
        GameObject? windowPrefab = null;

        var currentMiner = _stats.Miner.GetCurrent;
        if (currentMiner == null) return false;

        var tutorialCheck = _tutorial.IsFinalQuest(x => x.IsTutorialNeed(_globalMessages)) != true;
        var isGasTutorialPending = _tutorial.ShouldShowSegment(TutorialSegment.GAS_CAR);

        // The standard buy window is used only when the check passes and no gas tutorial is due.
        // Otherwise the tutorial window uses the Gas pair when no gas tutorial is due and the Coin
        // pair when one is.
        if (tutorialCheck && !isGasTutorialPending) windowPrefab = _bootstrap.Resources.Prefabs.buyInsufficientResourceWindow;
        else
        {
            var tutorialResourceWindow = _bootstrap.Resources.Prefabs.tutorialResourceWindow;

            windowPrefab =
                !isGasTutorialPending
                    ? PromoShowHelper.ShowItem(
                        tutorialResourceWindow.Gas.first,
                        tutorialResourceWindow.Gas.second
                    )
                    : PromoShowHelper.ShowItem(
                        tutorialResourceWindow.Coin.first,
                        tutorialResourceWindow.Coin.second
                    );
        }

        LocalAnalytics.LogEvent(LocalAnalytics.Event.m_offer_show_fuel,
            ("gas_tutorial_pending", isGasTutorialPending),
            ("m_offer_window", withdrawPlace.ToString()));

        Debug.Log("TEST_EVENT: " + LocalAnalytics.Event.m_offer_show_fuel);
        Debug.Log("TEST_EVENT: gas_tutorial_pending " + isGasTutorialPending);
        Debug.Log("TEST_EVENT: m_offer_show_fuel " + withdrawPlace);
        
        var window = LocalFactory.Instance.CreateBuyInsufficientResourceWindow(windowPrefab, GameObject.Find("Canvas").transform);

        window.PassParameters(true, coins, productName, withdrawPlace);
        window.SetPrice(price);
        window.OnBuyResult += OnCoinsBuyResult;
        // The window's name records the withdraw place, and the result handlers read it back as
        // the "loc" analytics value.
        window.gameObject.name = withdrawPlace.ToString();

        _windowManager.ShowCatchWindow(window.gameObject);

        _shownWindow = window;

        return true;
    }

    /// <summary>
    /// Unlike the coin path, this method has no amount or balance check. The window always offers a
    /// single JUMP_TOKEN_PRODUCT, with a local price of 30 when the store has none.
    /// </summary>
    public bool TryToWithdrawJumpTokens(int count, System.Action onJumpTokensBought, ResourceWithdrawPlace withdrawPlace, System.Action onCancel = default)
    {
        _onSuccess = onJumpTokensBought ?? null;
        _onCancel = onCancel;

        var productName = JUMP_TOKEN_PRODUCT;
        var price = _bootstrap.Resources.Prices.GetPrice(productName, true);
        
        if (price == null)
        {
            price = new Price(productName, 30);
        }

        GameObject? resourceWindow = null;

        var currentMiner = _stats.Miner.GetCurrent;
        if (currentMiner == null)
            return false;
        
        var needOverride = false;

        var tutorialCheck = _tutorial.IsFinalQuest(x => x.IsTutorialNeed(_globalMessages)) == false;

        // Because the result is compared with false, the tutorial window is picked when
        // IsFinalQuest returns anything but false and the TOKEN_CAR segment is due.
        if (tutorialCheck == false && _tutorial.ShouldShowSegment(TutorialSegment.TOKEN_CAR))
        {
            resourceWindow = PromoShowHelper.ShowItem(
                _bootstrap.Resources.Prefabs.tutorialResourceWindow.TokenPurple.first,
                _bootstrap.Resources.Prefabs.tutorialResourceWindow.TokenPurple.second);

            needOverride = true;
        }
        else
        {
            resourceWindow = _bootstrap.Resources.Prefabs.buyInsufficientResourceWindow;
        }

        var window = LocalFactory.Instance.CreateBuyInsufficientResourceWindow(
            resourceWindow,
            GameObject.Find("Canvas").transform);

        window.PassParameters(false, 1, productName, withdrawPlace);
        window.SetPrice(price);
        
        window.OnBuyResult += OnJumpTokensBuyResult;
        window.gameObject.name = withdrawPlace.ToString();

        _windowManager.ShowCatchWindow(window.gameObject);

        _shownWindow = window;

        return true;
    }

    private void OnJumpTokensBuyResult(bool success, int quantity, Product? product)
    {
        // CommonBuyResult runs first, so the window is already purged and unsubscribed before the
        // reward and the callbacks run.
        CommonBuyResult(success);
        
        if (success)
        {
            LocalAnalytics.LogEvent(LocalAnalytics.Event.crate_pressed_shop,
                ("product", JUMP_TOKEN_PRODUCT),
                ("pack_currency", JUMP_TOKEN_PRODUCT),
                ("pack_price", 30),
                ("loc", _shownWindow.name),
                ("lvl", _worldModel.Progress));
            
            // The reward is found from the product's description and granted directly to the
            // balances. The fixed price of 30 is only logged.
            Grant(_bootstrap.Resources.Rewards.GetReward(_bootstrap.Resources.Products.GetDescription(JUMP_TOKEN_PRODUCT)));
            
            _windowManager.ShowReachedLimitsMessage(false);

            _onSuccess?.Invoke();
            _shownWindow = null;
        }
        else
        {
            LocalAnalytics.LogEvent(LocalAnalytics.Event.m_offer_jump_cancelled, ("loc", _shownWindow.name));
            _onCancel?.Invoke();
        }
    }

    private void OnCoinsBuyResult(bool success, int quantity, Product? product)
    {
        CommonBuyResult(success);
        
        if (success)
        {
            // Unlike the token path, the id, currency and price logged here all come from the
            // store Product passed in.
            LocalAnalytics.LogEvent(LocalAnalytics.Event.crate_pressed_shop,
                ("product", product.definition.id),
                ("pack_currency", product.metadata.isoCurrencyCode),
                ("pack_price", product.metadata.localizedPriceString),
                ("loc", _shownWindow.name),
                ("lvl", _worldModel.Progress));
            
            Grant(_bootstrap.Resources.Rewards.GetReward(_bootstrap.Resources.Products.GetDescription(product.definition.id)));
            
            _onSuccess?.Invoke();
            _shownWindow = null;
        }
        else
        {
            LocalAnalytics.LogEvent(LocalAnalytics.Event.m_offer_fuel_cancelled, ("loc", _shownWindow.name));
            _onCancel?.Invoke();
        }
    }
    
    // The bought product's reward reaches the balances.
    private void Grant(RewardConfig reward)
    {
        // The entries are collected in a RewardsController first, and only its coin and jump-token
        // totals are added to the world model.
        var rewards = new RewardsController();
        foreach (var data in reward.data) rewards.GetReward(data.Type, data.Count);
        _worldModel.AddCoins(rewards.Coins);
        _worldModel.AddJumpTokens(rewards.JumpTokens);
    }

    private void CommonBuyResult(bool success)
    {
        // The purchase processing is ended before the window is purged, whichever way the purchase
        // went.
        _bootstrap.Processing.Dispose();
       
        // Both handlers are removed because the window was subscribed to only one of them,
        // depending on which withdraw method opened it.
        if (_shownWindow != null) { _shownWindow.OnBuyResult -= OnCoinsBuyResult; _shownWindow.OnBuyResult -= OnJumpTokensBuyResult; }
        if (_shownWindow == null) return;
        if (_shownWindow.gameObject == null) return;
        
        LocalFactory.Instance.PurgeObject(_shownWindow.gameObject);
    }

    private void CheckIsLockedEvent(PromoPackChangeCause cause)
    {
        // The promo's start, against which IsPromoTime measures its running time.
        PlayerPrefs.SetString(LAST_PROMO_DATE, DateTime.Now.Ticks.ToString());

        // The cause is stored for the fallback retry after a refusal.
        _promoPackChangeCause = cause;

        // Only the Starting cause opens the promo window at once. Other causes leave the flying
        // button to be tapped.
        if (cause == PromoPackChangeCause.Starting)
        {
            ShowPromoFromButton();
        }
    }
}
