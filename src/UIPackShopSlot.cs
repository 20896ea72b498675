/*
 * Shows one sale pack in the shop. InitSlot loads the pack's config for the Sale section;
 * UpdateSlotData takes the name and price from the store product and the rewards and discount from
 * that config. While enabled, the slot redraws when a car is bought and after the pack window
 * closes. A pack whose car is owned shows as bought, with its buy button locked.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

public class UIPackShopSlot : UIShopSlot
{
	private PromoActionConfig _config;

	private void OnEnable()
	{
		this._stats.SubscribePurchasedCar(this.OnCarPurchased);
	}

	private void OnDisable()
	{
		this._stats.UnsubscribePurchasedCar(this.OnCarPurchased);
	}

	private void OnCarPurchased(string carID)
	{
		// Redraws only once the config carries a product id, whichever car was bought.
		if (this._config.productId != null)
		{
			this.UpdateSlotData();
		}
	}

	// A pack with a car counts as bought once the player owns that car.
	private bool IsPackBought()
	{
		// An empty car id means the pack has no car, so it never counts as bought.
		return !string.IsNullOrEmpty(this._config.car) && this._stats.GetCarProductsType(this._config.car) == ShopData.CarProductsType.BUYED;
	}

	protected override void InitSlot()
	{
		this._config = this._productPurchasing.GetProductConfig(this._shopData._product, ShopManager.Section.Sale);
		this._isPlayable = true;
	}

	protected override void UpdateSlotData()
	{
		Product product = this.StoreProduct;
		bool bought = this.IsPackBought();
		this.packName.text = product.metadata.localizedTitle;
		this.rewardMoney.text = this._config.coins.ToString();
		this.rewardTokens.text = this._config.tokens.ToString();
		this._boughtObj.SetActive(bought);
		this.buyButton.interactable = !bought;
		// The sale panel shows only for a positive discount, but the label is always written: a
		// discountValue of 30 gives "-30%".
		this._salePanel.SetActive(this._config.discountValue > 0);
		this._discountLabel.text = "-" + this._config.discountValue + "%";
		this._currencyText.text = product.metadata.localizedPriceString;
	}

	public static float LinearInterpolate(float xMin, float xMax, float origMin, float origMax, float value)
	{
		return default(float);
	}

	// The pack's offer window; the slot shows the pack's state again once it closes.
	public void OpenPromoPackWindow()
	{
		// Each call subscribes to the OnClose of the window that Show returns.
		WindowManager.Instance.Show<PackWindow>(this._config, PurchasePlace.Shop).OnClose += this.OnClosePackWindow;
	}

	private void OnClosePackWindow()
	{
		this.UpdateSlotData();
	}

	public override void ProductPurchased(Product product)
	{
		((IFacebookWrapper)this._network).TrackPurchase(product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
	}

	[Inject]
	private ILocalizationProvider _localization;

	[SerializeField]
	private Text packName;

	[SerializeField]
	private Button buyButton;

	[SerializeField]
	private GameObject _boughtObj;

	[SerializeField]
	private Text rewardMoney;

	[SerializeField]
	private Text rewardTokens;

	[SerializeField]
	private GameObject _salePanel;

	[SerializeField]
	private Text _discountLabel;
}
