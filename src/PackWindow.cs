using System;
using com.dalrenia.utils;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

// The promo manager fades the window through its CanvasGroup and stops clicks with its collider.
[RequireComponent(typeof(CanvasGroup), typeof(BoxCollider2D))]
public class PackWindow : WindowBase, IWindow {
	/// <summary>
	/// Numbering starts at 1, so the enum default of 0 matches no named member and marks an unset
	/// content type.
	/// </summary>
	public enum ContentType {
		TokensCarCoins = 1,
		/// <summary>
		/// TrailerCar gets the implicit value 2. Inserting a member above it renumbers it.
		/// </summary>
		TrailerCar
	}

	/// <summary>
	/// The default of 0 is not a named offer type. Temporary and Subscription get the implicit
	/// values 2 and 3, so reordering changes their stored numbers.
	/// </summary>
	public enum OfferType {
		Permanent = 1,
		Temporary,
		Subscription,
	}

	/// <summary>
	/// Subscribers get only a success flag, not the Product itself.
	/// </summary>
	public event Action<bool> OnResult;

	[Inject] private ILocalizationProvider _localization;

	[Inject] private IWorldModel _worldModel;

	[Inject] private IGlobalMessages _globalMessages;

	[Inject] private ITruckerStats _stats;

	[Inject] private IShopManager _shop;


	[SerializeField] private IAPButton _iapButton;

	[SerializeField] private GameObject _glowObject;

	[SerializeField] private GameObject _timerPanel;

	[SerializeField] private GameObject _parametersPanel;

	[SerializeField] private GameObject _panelWaitPurchase;

	[SerializeField] private GameObject _saleIcon;

	[SerializeField] private GameObject _tokensCarCoinsPanel;

	[SerializeField] private GameObject _trailerCarPanel;

	[SerializeField] private UIIconPack _carIconPackOne;

	[SerializeField] private UIIconPack _carIconPackTwo;

	[SerializeField] private UIIconPack _trailerIconPack;

	[SerializeField] private UIIconPack _tokensIconPack;

	[SerializeField] private UIIconPack _coinsIconPack;

	[SerializeField] private Text _header;

	[SerializeField] private Text _carNameOne;

	[SerializeField] private Text _carNameTwo;

	[SerializeField] private Text _trailerName;

	[SerializeField] private Text _tokensCount;

	[SerializeField] private Text _coinsCount;

	[SerializeField] private Text _price;

	[SerializeField] private Text _percentOff;

	[SerializeField] private GameObject _timerText;

	[SerializeField] private Image _timerBg;

	[SerializeField] private Text _speed;

	[SerializeField] private Text _power;

	[SerializeField] private Text _fuel;

	[SerializeField] private Text _timer;

	/// <summary>
	/// This callback can be swapped, for example for the countdown timer, so Update needs no type
	/// checks.
	/// </summary>
	private Action _updateAction;

	private PromoActionConfig _config;

	private bool _isBought;

	private PurchasePlace _purchasePlace;

        /// <summary>
        /// Rewards of the offer shown, for the reward window once it is bought.
        /// </summary>
        public RewardsController rewardsController { get; private set; } = new RewardsController();

        /// <summary>
        /// Pack offer: one line per product, each with the delegate that buys the pack.
        /// </summary>
        public void Init(Sprite icon, int playerCoins, (string, Action<PackWindow>)[] products) {
            _header.text = products[0].Item1;
        }

        /// <summary>
        /// Promo offer: the product id, then reward lines "Type Count".
        /// </summary>
        public void Init(Sprite icon, int playerCoins, string[] rewards) {
            rewardsController = new RewardsController();
            for (var i = 1; i < rewards.Length; i++) {
                var parts = rewards[i].Split(' ');
                rewardsController.GetReward(parts[0], int.Parse(parts[1]));
            }
            _header.text = rewards[0];
        }

        /// <summary>
        /// Shows the offer; without reward lines its coins and tokens are the rewards.
        /// </summary>
        public void SetPromoWindow(PromoActionConfig config) {
            _config = config;
            _iapButton.productId = config.productId;
            if (rewardsController.Coins == 0 && rewardsController.JumpTokens == 0) {
                rewardsController.GetReward(ResourceType.Coin, config.coins);
                rewardsController.GetReward(ResourceType.JumpToken, config.tokens);
            }
            _coinsCount.text = rewardsController.Coins.ToString();
            _tokensCount.text = rewardsController.JumpTokens.ToString();
        }

        /// <summary>
        /// After the delay, hands the window to then and closes it.
        /// </summary>
        public void CloseThrough(float seconds, Action<PackWindow> then) => StartCoroutine(CloseAfter(seconds, then));

        private System.Collections.IEnumerator CloseAfter(float seconds, Action<PackWindow> then) {
            yield return new WaitForSeconds(seconds);
            then.Invoke(this);
            Close();
        }

        private void Update() {
            _updateAction?.Invoke();
        }

        /// <summary>
        /// The offer of a pack: its rewards, the store's name and price, and for an offer with a promo time the time left.
        /// </summary>
        public void PassParameters(PromoActionConfig config, PurchasePlace purchasePlace) {
            _purchasePlace = purchasePlace;
            SetPromoWindow(config);
            var product = _shop.Controller.products.WithID(config.productId) ?? new Product();
            _header.text = product.metadata.localizedTitle;
            _price.text = product.metadata.localizedPriceString;
            _carNameOne.text = config.car;
            _saleIcon.SetActive(config.discountValue > 0);
            _percentOff.text = "-" + config.discountValue + "%";
            _timerPanel.SetActive(config.promoTime > 0);
            _offerEnd = DateTime.Now.AddMilliseconds(config.promoTime);
            _updateAction = config.promoTime > 0 ? TimerUpdateAction : (Action)null;
        }

        private DateTime _offerEnd;

        protected override void Init() {
            base.Init();
            _iapButton.onPurchaseComplete.AddListener(OnPurchaseCompleted);
            _iapButton.onPurchaseFailed.AddListener(OnPurchaseFailed);
            _iapButton.GetComponent<Button>().onClick.AddListener(() => SwitchWaitPurchasePanel(true));
        }

        private void TimerUpdateAction() {
            var left = _offerEnd - DateTime.Now;
            _timer.text = left > TimeSpan.Zero ? left.ToString(@"hh\:mm\:ss") : string.Empty;
        }

        private void SwitchWaitPurchasePanel(bool setActive) {
            _panelWaitPurchase.SetActive(setActive);
        }

        // A paid purchase (granted by the shop manager) is reported at once; the window's listener closes it.
        private void OnPurchaseCompleted(Product product) {
            _isBought = true;
            SwitchWaitPurchasePanel(false);
            OnResult?.Invoke(true);
        }

        // The offer stays open after a failed purchase.
        private void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
            SwitchWaitPurchasePanel(false);
            Debug.Log($"Pack {product.definition.id} not bought: {reason}");
        }

        // Closed without buying: the offer was refused.
        protected override void OnBeforeClose() {
            _iapButton.onPurchaseComplete.RemoveListener(OnPurchaseCompleted);
            _iapButton.onPurchaseFailed.RemoveListener(OnPurchaseFailed);
            if (!_isBought) OnResult?.Invoke(false);
        }
    }
