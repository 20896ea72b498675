using Firebase.Analytics;
using StansAssets.Foundation.Extensions;
using StansAssets.Foundation.Patterns;
using System;
using System.Linq;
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
	[Inject]
	private ISubscriptionManager _subscription;
	[Inject]
	private ISubscriptionBonusService _subscriptionBonus;
	[Inject]
	private IPromoManager _promo;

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

	// The store set up in DelayedPromoInit (the stand-in store: purchases stay unpaid).
	public bool CommerceInited => StandInStore.Instance != null;
	public IStoreController Controller => StandInStore.Instance;
	public IAppleExtensions AppleStore => StandInStore.Instance;

	public ShopProductList GetProduct(string productID) => new ShopProductList
	{
		money = Array.FindAll(_shopProducts?.money ?? new PromoActionConfig[0], c => c.productId == productID),
		cars = Array.FindAll(_shopProducts?.cars ?? new PromoActionConfig[0], c => c.productId == productID)
	};

	public float GetProductCost(string productID) => (float)(Controller.products.WithID(productID)?.metadata.localizedPrice ?? 0m);

	// The shop's product list; the shop packs are the promo packs sold in its Sale section.
	private const string SHOP_PRODUCTS = "Data/shop_products";
	// The tag of a pack that the store sells as a subscription.
	private const string SUBSCRIPTION_TAG = "subscription";

	/// <summary>
	/// Loads the shop's lists and registers their products with the store; a paid purchase is granted in PurchaseCompleted.
	/// </summary>
	[Inject]
	private async Task DelayedPromoInit()
	{
		var config = LocalConfig.Load().bestawesomegame;
		_shopPacks = Load<PromoActionsList>(config.SHOP_PACKS);
		_shopProducts = Load<ShopProductList>(SHOP_PRODUCTS);
		var store = new StandInStore(Array.ConvertAll(GetProductConfigs(Section.All), c => (c.productId, c.productName, c.moneyPrice / 100m,
			c.tags != null && c.tags.Contains(SUBSCRIPTION_TAG) ? ProductType.Subscription : ProductType.Consumable)));
		store.PurchaseSucceeded += PurchaseCompleted;
	}

	// Null when the list does not ship with the resources; the promo manager loads its lists with it too.
	internal static T? Load<T>(string path) where T : struct
	{
		var asset = Resources.Load<TextAsset>(path);
		return asset == null ? null : JsonUtility.FromJson<T>(asset.text);
	}

	private void UpdatePurchaseInfo()
	{
		var config = _productConfig ?? default;
		_purchaseInfo = new CheckedPurchaseInfo { Coins = config.coins, Tokens = config.tokens, CarsCount = string.IsNullOrEmpty(config.car) ? 0 : 1 };
	}

	/// <summary>
	/// The offers of a section: Money, Cars, Sale (the shop packs) or All of them.
	/// </summary>
	public PromoActionConfig[] GetProductConfigs(Section section)
	{
		var money = section == Section.All || section == Section.Money ? _shopProducts?.money : null;
		var cars = section == Section.All || section == Section.Cars ? _shopProducts?.cars : null;
		var packs = section == Section.All || section == Section.Sale ? _shopPacks?.GetAll().ToArray() : null;
		return (money ?? new PromoActionConfig[0]).Concat(cars ?? new PromoActionConfig[0]).Concat(packs ?? new PromoActionConfig[0]).ToArray();
	}

	/// <summary>
	/// Defaults to Section.All, so callers that omit it get a result without section filtering.
	/// </summary>
	public PromoActionConfig GetProductConfig(string productID, Section section = Section.All)
	{
		return Array.Find(GetProductConfigs(section), c => c.productId == productID);
	}

	/// <summary>
	/// Asks the store for the product; the purchase completes (PurchaseCompleted) only once it is paid.
	/// </summary>
	public void PreparePurchase(Product product, PurchasePlace place)
	{
		Debug.Log($"Purchase of {product.definition.id} from {place}");
		PurchaseRequest(product.definition.id);
		Controller.InitiatePurchase(product.definition.id);
	}

	/// <summary>
	/// Grants a paid product's coins, tokens and car (a promo pack window's coins and tokens are its own), then the open shop updates its content; a subscription's
	/// coins and tokens are its bonus, paid once the subscription manager finds it active.
	/// </summary>
	public void PurchaseCompleted(Product product)
	{
		_productConfig = GetProductConfig(product.definition.id);
		if (product.definition.type == ProductType.Subscription)
		{
			_subscriptionBonus.GetNewSubBonus(_productConfig);
			_subscription.ActivateSub(product);
			_productConfig = null;
		}
		UpdatePurchaseInfo();
		// A pack bought in the promo manager's pack window pays its coins and tokens through the reward window.
		if (_promo.ActivePackWindow == null)
		{
			_worldModel.AddCoins(_purchaseInfo.Coins);
			_worldModel.AddJumpTokens(_purchaseInfo.Tokens);
		}
		if (_purchaseInfo.CarsCount > 0)
		{
			_worldModel.SetPurchased(_productConfig.Value.car);
			_stats.BuyCar(_productConfig.Value.car, 0, _worldModel.Coins);
		}
		Debug.Log($"Purchase of {product.definition.id} completed: {_purchaseInfo.Coins} coins, {_purchaseInfo.Tokens} tokens, {_purchaseInfo.CarsCount} cars");
		Changed.Invoke();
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
