using Firebase.Analytics;
using StansAssets.Foundation.Extensions;
using StansAssets.Foundation.Patterns;
using System;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;

public class ShopManager : IShopManager
{
	[Inject]
	private UI _ui;
	[Inject]
	private IWorldModel _worldModel;
	[Inject]
	private ITruckerStats _stats;
	[Inject]
	private ITutorial _tutorial;
	[Inject]
	private com.dalrenia.utils.IGlobalMessages _globalMessages;

	/// <summary>
	/// Nullable until populated; null means the list is not available yet.
	/// </summary>
	private PromoActionsList? _promoActions;
	private PromoActionsList? _shopPacks;
	private ShopProductList? _shopProducts;
	private PromoActionConfig? _productConfig;
	private CheckedPurchaseInfo _purchaseInfo;
	private Section _section;

	/// <summary>
	/// Shop content changed; open shop views refresh.
	/// </summary>
	public static Func<Task> Changed = () => Task.CompletedTask;

	/// <summary>
	/// A purchase of this product id was asked for.
	/// </summary>
	public static Action<string> PurchaseRequest = delegate { };

	// Stand-in store: knows no prices, and purchases stay unpaid.
	public bool CommerceInited => StandInStore.Instance != null;
	public IStoreController Controller => StandInStore.Instance;
	public IAppleExtensions AppleStore => StandInStore.Instance;

	public ShopProductList GetProduct(string productID) => new ShopProductList
	{
		money = Array.FindAll(_shopProducts?.money ?? new PromoActionConfig[0], c => c.productId == productID),
		cars = Array.FindAll(_shopProducts?.cars ?? new PromoActionConfig[0], c => c.productId == productID)
	};

	public float GetProductCost(string productID) => (float)(Controller.products.WithID(productID)?.metadata.localizedPrice ?? 0m);

	private async Task DelayedPromoInit()
	{
	}

	private void UpdatePurchaseInfo()
	{
	}

	/// <summary>
	/// Defaults to Section.All, so callers that omit it get a result without section filtering.
	/// </summary>
	public PromoActionConfig GetProductConfig(string productID, Section section = Section.All)
	{
		return default(PromoActionConfig);
	}

	public void PreparePurchase(Product product, PurchasePlace place)
	{
	}
	public void PurchaseCompleted(Product product)
	{
	}

	/// <summary>
	/// Coins, tokens and car count collected for the purchase being checked.
	/// </summary>
	public struct CheckedPurchaseInfo
	{
		public int Coins;
		public int Tokens;
		public int CarsCount;
	}
	/// <summary>
	/// All comes first, so it is the default value of Section.
	/// </summary>
	public enum Section
	{
		All,
		Money,
		Cars,
		Sale
	}
}
