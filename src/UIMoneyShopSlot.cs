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
	private void OnEnable()
	{
	}

	protected override void InitSlot()
	{
	}

	protected override void UpdateSlotData()
	{
	}

	/// <summary>
	/// Called with the Unity IAP product once a purchase has completed.
	/// </summary>
	public override void ProductPurchased(Product product)
	{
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
