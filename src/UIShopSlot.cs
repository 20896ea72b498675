using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Base of the shop's slots: on Start the slot reads its product (InitSlot) and fills its view
/// (UpdateSlotData); ProductPurchased is the handler of its purchase button.
/// </summary>
public abstract class UIShopSlot : MonoBehaviour
{
    /// <summary>
    /// Currency a slot grants.
    /// </summary>
    public enum Currency
    {
        Coins,
        Tokens,
    }

    [Inject] protected ITruckerStats _stats;
    [Inject] protected IShopManager _productPurchasing;
    [Inject] protected INetworkManager _network;

    [SerializeField] protected ShopData _shopData = new ShopData();
    [SerializeField] protected ShopScreen _shopMainPanel;
    [SerializeField] protected Text _currencyText;
    [SerializeField] protected Text _btnText;
    [SerializeField] protected Text _nameText;
    [SerializeField] protected Stars _stars;
    [SerializeField] protected UIIconPack _icon;

    // Car figures: each bar is the figure over its maximum.
    [SerializeField] protected Text _speedText;
    [SerializeField] protected Image _speed;
    [SerializeField] protected float _max_characteristics_speed = 1f;
    [SerializeField] protected Text _accelerationText;
    [SerializeField] protected Image _acceleration;
    [SerializeField] protected float _max_characteristics_acceleration = 1f;
    [SerializeField] protected Text _controlText;
    [SerializeField] protected Image _control;
    [SerializeField] protected float _max_characteristics_control = 1f;
    [SerializeField] protected Text _suspensionText;
    [SerializeField] protected Image _suspension;
    [SerializeField] protected float _max_characteristics_suspension = 1f;
    [SerializeField] protected Text _shockResistanceText;
    [SerializeField] protected Image _shockResistance;
    [SerializeField] protected float _max_characteristics_shockResitance = 1f;

    /// <summary>
    /// True when the slot is sold for real money, so its price is shown.
    /// </summary>
    protected bool _isPlayable;

    protected bool IsPlayable() => _isPlayable;

    /// <summary>
    /// The purchase button of the slot's product.
    /// </summary>
    protected IAPButton _iapButton;

    /// <summary>
    /// The offer the shop sells in this slot: its purchase button buys the product and reports to ProductPurchased.
    /// </summary>
    public void SetProduct(PromoActionConfig config)
    {
        _shopData._product = config.productId;
        _shopData._carId = config.car;
        _iapButton = GetComponentInChildren<IAPButton>(true);
        _iapButton.productId = config.productId;
        _iapButton.onPurchaseComplete.AddListener(ProductPurchased);
    }

    // The store's listing of the product that the purchase button buys.
    protected Product StoreProduct => _productPurchasing.Controller.products.WithID(_iapButton.productId) ?? new Product();

    private void Start()
    {
        InitSlot();
        UpdateSlotData();
    }

    protected abstract void InitSlot();

    protected abstract void UpdateSlotData();

    public abstract void ProductPurchased(Product product);

    /// <summary>
    /// Row of star icons: the first count children are shown.
    /// </summary>
    public class Stars : MonoBehaviour
    {
        public void ShowStars(int count)
        {
            for (var i = 0; i < transform.childCount; i++)
                transform.GetChild(i).gameObject.SetActive(i < count);
        }
    }
}
