using I2.Loc;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Shop slot selling a bundle of money and tokens through an in-app purchase.
/// </summary>
public class UIPackShopSlot : UIShopSlot
{
	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	/// <summary>
	/// Car purchases trigger a refresh, because owning the car can affect whether the pack counts
	/// as bought.
	/// </summary>
	private void OnCarPurchased(string carID)
	{
	}

	private bool IsPackBought()
	{
		return default(bool);
	}

	protected override void InitSlot()
	{
	}

	protected override void UpdateSlotData()
	{
	}

	/// <summary>
	/// Maps a value from one range onto another. For example, 5 in 0..10 maps to 50 in 0..100.
	/// </summary>
	public static float LinearInterpolate(float xMin, float xMax, float origMin, float origMax, float value)
	{
		return default(float);
	}

	public void OpenPromoPackWindow()
	{
	}

	private void OnClosePackWindow()
	{
	}

	public override void ProductPurchased(Product product)
	{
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
