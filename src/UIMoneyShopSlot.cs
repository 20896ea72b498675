using I2.Loc;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Shop slot selling a money amount through an in-app purchase product.
/// </summary>
public class UIMoneyShopSlot : UIShopSlot
{
	private PromoActionConfig _config;

	// A money offer is always sold for real money, so its price shows.
	private void OnEnable()
	{
		this._isPlayable = true;
	}

	protected override void InitSlot()
	{
		this._config = this._productPurchasing.GetProductConfig(this._shopData._product, ShopManager.Section.Money);
		this._currency = this._config.tokens > 0 ? UIShopSlot.Currency.Tokens : UIShopSlot.Currency.Coins;
	}

	// The name and price are the store's, of the product the purchase button buys now.
	protected override void UpdateSlotData()
	{
		Product product = this.StoreProduct;
		this._headerLabel.text = product.metadata.localizedTitle;
		this._rewardText.text = (this._currency == UIShopSlot.Currency.Tokens ? this._config.tokens : this._config.coins).ToString();
		if (base.IsPlayable())
		{
			this._currencyText.text = product.metadata.localizedPriceString;
		}
	}

	/// <summary>
	/// Called with the Unity IAP product once a purchase has completed.
	/// </summary>
	public override void ProductPurchased(Product product)
	{
		((IFacebookWrapper)this._network).TrackPurchase(product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
	}

	[Inject]
	private ILocalizationProvider _localization;

	[SerializeField]
	private Text _headerLabel;

	[SerializeField]
	private Text _rewardText;

	/// <summary>
	/// Chooses which currency this slot grants.
	/// </summary>
	[SerializeField]
	private UIShopSlot.Currency _currency;
}
