using System;
using System.Threading.Tasks;
using DG.Tweening;
using EvbeVel.Settings;
using System.Runtime.CompilerServices;
using TMPro;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine;
using Zenject;

public class ShopWindow : WindowBase
{
    public static Action<bool> Opened = delegate { };

    public static ShopManager.Section ActiveSection { get; private set; }

    [Inject] private ITruckerStats _stats = null;
    [Inject] private IWorldModel _worldModel = null;
    [Inject] private IPromoManager _promoManager = null;
    [Inject] private IAudioManager _audioManager = null;
    [Inject] private ITutorial _tutorial = null;
    [Inject] private com.dalrenia.utils.IGlobalMessages _globalMessages = null;
    [SerializeField] private GameObject adRewardedVideoSlot = null;
    [SerializeField] private GameObject waitPurchasePanel = null;
    [SerializeField] private GameObject SubscriptionPanel = null;
    [SerializeField] private Toggle _packSection = null;
    [SerializeField] private Toggle _moneySection = null;
    [SerializeField] private Toggle _carSection = null;
    [SerializeField] private GameObject _discountLabel = null;
    [SerializeField] private IAPButton[] _discountItem = null;
    [SerializeField] private GameObject[] _discountPercent = null;

    private readonly string[] _discountPrice = { "$4.99", "$29.99", "$9.99" };
    private bool _showSubsPanel;

    protected override void Init()
    {
        base.Init();
        foreach (Toggle toggle in new[] { _packSection, _moneySection, _carSection })
            toggle.onValueChanged.AddListener(_ => SettingsSection(toggle));
    }
    public void PassParameters(ShopManager.Section section, bool showSubsPanel = false, ShopScheme scheme = ShopScheme.DefaultShop)
    {
        _showSubsPanel = showSubsPanel;
        ActiveSection = section;
        
        if (ActiveSection == ShopManager.Section.Sale)
        {
            _packSection.isOn = true;
            _moneySection.isOn = false;
            _carSection.isOn = false;
        }
        else if (ActiveSection == ShopManager.Section.Money)
        {
            _packSection.isOn = false;
            _moneySection.isOn = true;
            _carSection.isOn = false;
        }
        else if (ActiveSection == ShopManager.Section.Cars)
        {
            _packSection.isOn = false;
            _moneySection.isOn = false;
            _carSection.isOn = true;
        }
        
#if UNITY_IOS
            GameObject buttonSell1 = GameObject.Find("SellPackButton");
            GameObject buttonSell2 = GameObject.Find("SellPackButton (1)");
            GameObject buttonSell3 = GameObject.Find("SellPackButton (2)");
            if (scheme.ToString() == ShopScheme.BundlePacksPromoUSA.ToString()
            || scheme.ToString() == ShopScheme.BundlePacksPromoUSA1.ToString())
            {
                if (buttonSell1 != null)
                {
                    buttonSell1.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);   
                }
                if (buttonSell2 != null)
                {
                    buttonSell2.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);   
                }
                if (buttonSell3 != null)
                {
                    buttonSell3.transform.localScale = new Vector3(0.0f, 0.0f, 0.0f);   
                }
            }
#endif

        UpdateAdRewardedVideoSlot();

        if (scheme == ShopScheme.ShopDiscountPromo)
        {
            _discountLabel.SetActive(true);
            for (int i = 0; i < _discountPercent.Length; i++)
            {
                _discountPercent[i].SetActive(false);
                _discountItem[i].GetComponent<Button>().interactable = false;
                _discountItem[i].GetComponentInChildren<TextMeshProUGUI>().text = $"<b>{_discountPrice[i]}</b>";

                if(Variable.Int(Keys.CUSTOM_SHOP_SCHEME) == (int)ShopScheme.BundlePacksPromoUSA)
                {
                    _discountPercent[i].transform.GetChild(0).GetComponentInChildren<TextMeshProUGUI>().text = "+10%"; 
                }
            }
            if (_promoManager.IsEventPromoTime(ShopScheme.ShopDiscountPromo, _worldModel.TimeForAllData(TimeType.Game)))
                StartCoroutine(_promoManager.DiscountLabelIconAnimation(_discountLabel));
            Invoke("HideDiscountLabel", Constants.DISCOUNTED_SHOP_WINOW_TIME / 2);
        }
        else
        {
            foreach (IAPButton button in _discountItem)
            {
                if (Variable.String(Constants.DISCOUNT_PRODUCT_ID) == string.Empty)
                {
                    button.GetComponent<Button>().interactable = true;
                    button.GetComponentInChildren<TextMeshProUGUI>().text = Variable.String(button.productId);
                }
            }
            if (!_tutorial.IsActive && !_promoManager.IsPromoTime(_worldModel.TimeForAllData(TimeType.Game)))
                _discountLabel.SetActive(false);
            for (int i = 0; i < _discountPercent.Length; i++)
                _discountPercent[i].SetActive(true);

            if (!_tutorial.IsActive && !string.IsNullOrEmpty(Variable.String(Constants.IMMORTAL_PRODUCT_ID)))
                _discountLabel.SetActive(true);
        }

        if (scheme == ShopScheme.BundlePacksPromoUSA1)
        {
            _discountLabel.SetActive(false);
            SubscriptionPanel.SetActive(false);
        }
    }
    private void OnShowSubPanel(string productID)
    {
        if (productID == IAPid.discountIosPackN10.ToString() ||
            productID == IAPid.discountIosPackN11.ToString() ||
            productID == IAPid.discountIosPackN12.ToString())
        {
            _discountLabel.SetActive(false);
            _discountPercent[0].SetActive(true);
            SubscriptionPanel.SetActive(true);
            _discountItem[0].GetComponent<Button>().interactable = false;
            _discountItem[0].GetComponentInChildren<TextMeshProUGUI>().text = "<b>$4.99</b>";
            return;
        }

        DiscountedInitShopWindowAsync();
    }
    // Shows the shop again in its discounted form.
    private void DiscountedInitShopWindowAsync() => PassParameters(ActiveSection, _showSubsPanel, ShopScheme.ShopDiscountPromo);

    // The content is updated a second later, on the frame loop.
    private Task DelayedUpdateContent()
    {
        if (this != null && isActiveAndEnabled)
            Invoke(nameof(UpdateScroll), 1f);
        return Task.CompletedTask;
    }
    private void UpdateScroll() => ShopScroll.Update?.Invoke();
    private void OnEnable()
    {
        Opened(true);
        _globalMessages.OnShopOpenedOrClosed?.Invoke(true);
        ShopManager.Changed -= DelayedUpdateContent;
        ShopManager.Changed += DelayedUpdateContent;
        SubscriptionManager.SubActivated -= OnSubsActivated;
        SubscriptionManager.SubActivated += OnSubsActivated;
        BootstrapManager.PurchaseSchemeChanged -= OnSchemeChanged;
        BootstrapManager.PurchaseSchemeChanged += OnSchemeChanged;
        ShopManager.PurchaseRequest -= OnPurchaseRequest;
        ShopManager.PurchaseRequest += OnPurchaseRequest;

        _audioManager.PlaySound(SoundVariant.OpenedShop);
    }
    private void OnDestroy()
    {
        ShopManager.Changed -= DelayedUpdateContent;
        SubscriptionManager.SubActivated -= OnSubsActivated;
        BootstrapManager.PurchaseSchemeChanged -= OnSchemeChanged;
        ShopManager.PurchaseRequest -= OnPurchaseRequest;
    }
    private void OnSchemeChanged()
    {
        for (int i = 0; i < _discountItem.Length; i++)
            _discountItem[i].GetComponentInChildren<TextMeshProUGUI>().text = Variable.String(_discountItem[i].productId);
    }
    private void OnSubsActivated() => SubscriptionPanel.SetActive(false);
    private void OnPurchaseRequest(string productID)
    {
        EvbeVel.Settings.Keys key;
        if (productID == IAPid.discountPack10.ToString())
            key = EvbeVel.Settings.Keys.LAST_IAP_PACK_DISCOUNT;
        else if (productID == IAPid.pack8.ToString())
            key = EvbeVel.Settings.Keys.LAST_IAP_PACK_IMMORTAL;
        else
            return;

        Variable.Float(key, UnityEngine.Time.time, Variable.Action.Save);

        // analytics data archiving
        LevelData.WillBuyData.WillBuySetValue(productID == IAPid.pack8.ToString() ?
            LevelData.StarterPackShow.PackShownType : LevelData.StarterPackShow.DiscountShownType);

        if (!_tutorial.IsActive &&
            Variable.String(Constants.IMMORTAL_PRODUCT_ID) != string.Empty)
            _discountLabel.SetActive(false);
    }

    public void SettingsSection(Toggle toggle)
    {
        _audioManager.PlaySound(SoundVariant.button);

        if (!toggle.isOn)
            return;

        if (toggle.name.Equals(nameof(_packSection)))
        {
            _moneySection.isOn = false;
            _carSection.isOn = false;

            UpdateScrollContent();

            ActiveSection = ShopManager.Section.Sale;
            return;
        }

        if (toggle.name.Equals(nameof(_moneySection)))
        {
            _packSection.isOn = false;
            _carSection.isOn = false;

            UpdateScrollContent();

            ActiveSection = ShopManager.Section.Money;
            return;
        }

        if (toggle.name.Equals(nameof(_carSection)))
        {
            _packSection.isOn = false;
            _moneySection.isOn = false;

            UpdateScrollContent();

            ActiveSection = ShopManager.Section.Cars;
        }
    }

    public void ClickPrivacyPolicy() => Application.OpenURL(Constants.PRIVACY_POLICY_URL);
    public void ClickUserAgreement() => Application.OpenURL(Constants.USER_AGREEMENT_URL);

    private void UpdateScrollContent()
    {
        ShopManager.Changed.Invoke();
        ShopScroll.Update?.Invoke();
    }
    private void HideDiscountLabel()
    {
        PromoManager promoManager = GetComponentInParent<ShopScreen>().Inject<PromoManager>();

        if (promoManager.OfferActive() && !_promoManager.IsEventPromoTime(ShopScheme.ShopDiscountPromo, _worldModel.TimeForAllData(TimeType.Game)))
        {
            _discountLabel.SetActive(false);
        }
    }
    // The ad of the tokens slot was watched: its tokens are granted and the slot waits for the next day.
    public void AddTokenForADReward()
    {
        Variable.String(nameof(EvbeVel.Settings.Keys.LAST_TIME_AD_TOKENS_REWARDED), (UtilManager.Instance.GetUTCTime().Ticks / TimeSpan.TicksPerSecond).ToString(), Variable.Action.Save);
        _worldModel.AddJumpTokens(adRewardedVideoSlot.GetComponent<AdRewardedVideo>().tokens);
        UpdateAdRewardedVideoSlot();
    }

    // The daily tokens-for-ad slot: the ad offer, or the wait until a day after the last reward (times in UTC seconds).
    private void UpdateAdRewardedVideoSlot()
    {
        if (Game.AdsRemoved == false)
        {
            adRewardedVideoSlot.SetActive(true);
            long timePrev = long.Parse(Variable.String(nameof(EvbeVel.Settings.Keys.LAST_TIME_AD_TOKENS_REWARDED), "0")) + BaseConstants.SECONDS_IN_DAY;
            long affectNewDay = timePrev + (60 - UtilManager.Instance.GetUTCTime().Second);
            float time = affectNewDay - UtilManager.Instance.GetUTCTime().Ticks / TimeSpan.TicksPerSecond;
            if (time > 0)
            {
                waitPurchasePanel.SetActive(true);
                adRewardedVideoSlot.GetComponent<AdRewardedVideo>()._waitPurchaseTSwitch.MCountdown(time, "EditorWaitPurchase");
                adRewardedVideoSlot.GetComponent<AdRewardedVideo>()._myPurchaseTSwitch.gameObject.SetActive(false);
            }
            else
            {
                waitPurchasePanel.SetActive(false);
                adRewardedVideoSlot.GetComponent<AdRewardedVideo>()._myPurchaseTSwitch.gameObject.SetActive(true);
            }
        }
        else
        {
            adRewardedVideoSlot.SetActive(false);
            waitPurchasePanel.SetActive(false);
        }
    }

    protected override void OnBeforeClose()
    {
        Opened(false);
        _globalMessages.OnShopOpenedOrClosed?.Invoke(false);
    }
}
