/*
 * Drives one car slot in the shop. When the slot is enabled, it reads the car's purchase state
 * from the stats service. It fills in the car's stats and price from the trucker config and plays
 * the info panel animations. A purchase of any car reaches OnCarPurchased, which refreshes only
 * the slot whose car ID matches. UpdateSlotData reads the playable flag that OnEnable sets, so the
 * price and icon depend on the purchase state being set first.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

[RequireComponent(typeof(Animator))]
public class UICarShopSlot : UIShopSlot
{
	[SerializeField]
	private Transform frontPanel;

	[SerializeField]
	private Transform backPanel;

	[SerializeField]
	private GameObject _boughtObj;

	[SerializeField]
	private Button _buyButon;

	/// <summary>
	/// Holds the product that InitSlot looks up from the purchasing service by this slot's product
	/// name.
	/// </summary>
	private ShopProductList? _shopProducts;

	private Animator _animator;

	private void Awake()
	{
		this._animator = base.GetComponent<Animator>();
	}

	protected override void InitSlot()
	{
		ITruckerConfig configHelper = TruckerConfigHelper.ConfigHelper;
		ShopCarData carConfig = configHelper.GetCarConfig(this._shopData._carId);
		this._shopProducts = new ShopProductList?(this._productPurchasing.GetProduct(this._shopData._product.ToString()));
	}

	private void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps exactly one handler per enabled
		// slot; a disabled slot gets no purchase updates. The handler is removed first, as
		// OnCarPurchased re-runs this while enabled.
		this._stats.UnsubscribePurchasedCar(this.OnCarPurchased);
		this._stats.SubscribePurchasedCar(new Action<string>(this.OnCarPurchased));
		// There are three outcomes. A bought car shows the bought marker and locks the button. A
		// car not sold for money shows the button label instead of the price and is marked not
		// playable. A car sold for money shows the price and is marked playable.
		ShopData.CarProductsType carProductsType = this._stats.GetCarProductsType(this._shopData._product);
		if (carProductsType == ShopData.CarProductsType.BUYED)
		{
			this._boughtObj.SetActive(true);
			this._buyButon.interactable = false;
			return;
		}
		if (carProductsType != ShopData.CarProductsType.FOR_MONEY)
		{
			this._boughtObj.SetActive(false);
			this._buyButon.interactable = true;
			this._currencyText.gameObject.SetActive(false);
			this._btnText.gameObject.SetActive(true);
			this._isPlayable = false;
			return;
		}
		this._boughtObj.SetActive(false);
		this._buyButon.interactable = true;
		this._currencyText.gameObject.SetActive(true);
		this._btnText.gameObject.SetActive(false);
		this._isPlayable = true;
	}

	private void OnDisable()
	{
		this._stats.UnsubscribePurchasedCar(this.OnCarPurchased);
		this.CloseInfoPanel();
	}

	private void OnCarPurchased(string carID)
	{
		if (this._shopData._carId == carID)
		{
			// Re-running OnEnable refreshes the bought state.
			this.OnEnable();
		}
	}

	protected override void UpdateSlotData()
	{
		ITruckerConfig configHelper = TruckerConfigHelper.ConfigHelper;
		ShopCarData carConfig = configHelper.GetCarConfig(this._shopData._carId);
		this._stars.ShowStars((int)carConfig._stars);
		// The price and icon appear only for playable slots, meaning those OnEnable found to be
		// sold for money.
		if (base.IsPlayable())
		{
			this._currencyText.text = FormatHelper.ToShortString2(this._productPurchasing.GetProductCost(carConfig._purchaseID));
			// The icon name is the second underscore-separated part of the purchase ID, so
			// "car_red_1" gives "red". An ID with no underscore makes the index throw.
			string iconName = carConfig._purchaseID.Split(new char[]
			{
				'_'
			})[1];
			this._icon.ShowIcon(iconName);
		}
		this._nameText.text = Localization.GetTranslation(configHelper.CarModel2Name(carConfig._modelName));
		this._speedText.text = FormatHelper.ToShortString2(TruckerContextHelper.ContextHelper.ActiveTrucker.CarGear.MaxSpeedKMTransform(carConfig._absoluteMaxSpeed));
		// Each bar fills to the stat divided by its configured maximum. Adding 0f keeps the
		// division in floating point, so a speed of 120 against a maximum of 200 fills 0.6.
		this._speed.fillAmount = (0f + carConfig._absoluteMaxSpeed) / this._max_characteristics_speed;
		// Acceleration is shown as its reciprocal, so a value of 0.5 is displayed as 2.
		this._accelerationText.text = FormatHelper.ToShortString2(1f / carConfig._acceleration);
		this._acceleration.fillAmount = (0f + carConfig._acceleration) / this._max_characteristics_acceleration;
		this._controlText.text = FormatHelper.ToShortString2(carConfig._control);
		this._control.fillAmount = (0f + carConfig._control) / this._max_characteristics_control;
		this._suspensionText.text = FormatHelper.ToShortString2(carConfig._support);
		this._suspension.fillAmount = (0f + carConfig._support) / this._max_characteristics_suspension;
		this._shockResistanceText.text = FormatHelper.ToShortString2(carConfig._shockResistance);
		this._shockResistance.fillAmount = (0f + carConfig._shockResistance) / this._max_characteristics_shockResitance;
	}

	public void OpenInfoPanel()
	{
		this._shopMainPanel.SetActiveInfoPanel(true, this, "");
		this.backPanel.gameObject.SetActive(true);
		this._animator.SetBool("OpenPanel", true);
		this._animator.SetBool("ClosePanel", false);
		this._animator.Play("CarShop_OpenInfo", 0);
	}

	public void CloseInfoPanel()
	{
		// When the front panel is within 0.01 of this fixed local position, only the back panel is
		// hidden. Otherwise the animator flags switch from open to close.
		if (Vector3.Distance(this.frontPanel.localPosition, new Vector3(91.2f, -200f, 0f)) < 0.01f)
		{
			this.backPanel.gameObject.SetActive(false);
			return;
		}
		this._animator.SetBool("OpenPanel", false);
		this._animator.SetBool("ClosePanel", true);
	}

	/// <summary>
	/// Forwards the purchased product's localized price and currency code to the network object's
	/// purchase tracking.
	/// </summary>
	public override void ProductPurchased(Product product)
	{
		((IFacebookWrapper)this._network).TrackPurchase(product.metadata.localizedPrice, product.metadata.isoCurrencyCode);
	}
}
