using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

public class BuyInsufficientResourceWindow : WindowBase, IWindow 
{
	/// <summary>
	/// Handlers receive the arguments in the order bool, int, Product; all subscribers must keep to
	/// that order.
	/// </summary>
	public  event Action<bool, int, Product> OnBuyResult;

	[SerializeField] 
	private Text _description;
	
	[SerializeField] 
	private Text _countField;
	
	[SerializeField]
	private Text _price;

	[SerializeField] 
	private IAPButton _iapButton;
	
	[SerializeField] 
	private Transform _iconsWrapper;

	[SerializeField] 
	private GameObject _panelWaitPurchase;
	
	[Inject] 
	private ITruckerStats _stats;

	[Inject]
	private ILocalizationProvider _localization;

	[Inject] 
	private IShopManager _shop;

	/// <summary>
	/// This per-window flag is separate from the purchase callbacks, so a close can tell a
	/// completed purchase from a plain dismissal.
	/// </summary>
	private bool _isBought;
	private int _quantity;
	private bool _buyCoins;
	private ResourceWithdrawPlace _withdrawPlace;
	private Product _product;

        /// <summary>
        /// Offers quantity coins (or jump tokens) for the product's price in the store.
        /// </summary>
        public void PassParameters(bool buyCoins, int quantity, string productName,
            ResourceWithdrawPlace withdrawPlace) {
            _buyCoins = buyCoins;
            _quantity = quantity;
            _withdrawPlace = withdrawPlace;
            _product = _shop.Controller.products.WithID(productName) ?? new Product(new ProductDefinition(productName, ProductType.Consumable), new ProductMetadata());
            _description.text = _localization.GetLocalization(buyCoins ? "shop.offer.coins" : "shop.offer.tokens");
            _countField.text = quantity.ToString();
            _price.text = _product.metadata.localizedPriceString;
            _iapButton.productId = productName;
            _iapButton.onPurchaseComplete.AddListener(OnPurchaseCompleted);
            _iapButton.onPurchaseFailed.AddListener(OnPurchaseFailed);
            _iapButton.GetComponent<Button>()?.onClick.AddListener(() => SwitchWaitPurchasePanel(true));
            }

        // The offer's price as the promo manager works it out, in place of the store's.
        public void SetPrice(Price price) => _price.text = price.Value.ToString();

        // A paid purchase (granted by the shop manager) is reported at once.
        private void OnPurchaseCompleted(Product product) {
            _isBought = true;
            SwitchWaitPurchasePanel(false);
            OnBuyResult?.Invoke(true, _quantity, product);
        }

        // The offer stays open after a failed purchase.
        private void OnPurchaseFailed(Product product, PurchaseFailureReason reason) {
            SwitchWaitPurchasePanel(false);
            Debug.Log($"{product.definition.id} not bought: {reason}");
        }

        // Closed without buying: the offer was refused.
        protected override void OnBeforeClose() {
            _iapButton.onPurchaseComplete.RemoveListener(OnPurchaseCompleted);
            _iapButton.onPurchaseFailed.RemoveListener(OnPurchaseFailed);
            if (!_isBought) OnBuyResult?.Invoke(false, _quantity, _product);
        }

        /// <summary>
        /// The wait panel is switched through one method so every purchase path shows and hides it
        /// the same way.
        /// </summary>
        private void SwitchWaitPurchasePanel(bool setActive) {
            _panelWaitPurchase.SetActive(setActive);
        }
    }
