using System.Linq;
using UnityEngine;
using Zenject;

/// <summary>
/// Root of the shop screen; hands its children the scene's services. It makes a slot for each offer of the product
/// list, in the content of its section, and shows the active section's content whenever the scroll updates.
/// </summary>
public class ShopScreen : MonoBehaviour
{
    [Inject] private DiContainer _container;
    [Inject] private IShopManager _shop;

    [SerializeField] private UIMoneyShopSlot _moneySlot;
    [SerializeField] private UICarShopSlot _carSlot;
    [SerializeField] private UIPackShopSlot _packSlot;
    [SerializeField] private Transform _money;
    [SerializeField] private Transform _cars;
    [SerializeField] private Transform _sale;

    private void Awake()
    {
        CreateSlots(_moneySlot, _money, ShopManager.Section.Money);
        CreateSlots(_carSlot, _cars, ShopManager.Section.Cars);
        CreateSlots(_packSlot, _sale, ShopManager.Section.Sale);
    }

    private void OnEnable() => ShopScroll.Update += ShowSection;

    private void OnDisable() => ShopScroll.Update -= ShowSection;

    // Price-group variants (offers that replace another product) get no slot of their own.
    private void CreateSlots(UIShopSlot prefab, Transform content, ShopManager.Section section)
    {
        foreach (var config in _shop.GetProductConfigs(section).Where(c => string.IsNullOrEmpty(c.oldProductId)))
        {
            var slot = _container.InstantiatePrefab(prefab, content).GetComponent<UIShopSlot>();
            slot.name = config.productId;
            slot.SetProduct(config);
            slot.gameObject.SetActive(true);
        }
    }

    private void ShowSection()
    {
        var section = ShopWindow.ActiveSection;
        _money.gameObject.SetActive(section == ShopManager.Section.All || section == ShopManager.Section.Money);
        _cars.gameObject.SetActive(section == ShopManager.Section.All || section == ShopManager.Section.Cars);
        _sale.gameObject.SetActive(section == ShopManager.Section.All || section == ShopManager.Section.Sale);
    }

    /// <summary>
    /// The slot whose info panel is open (null when none), and the info shown with it.
    /// </summary>
    public UIShopSlot InfoSlot { get; private set; }
    public string Info { get; private set; }

    public void SetActiveInfoPanel(bool active, UIShopSlot slot, string info)
    {
        InfoSlot = active ? slot : null;
        Info = active ? info : null;
    }

    /// <summary>
    /// The service of type T, also when it is bound only under its interfaces; null when absent.
    /// </summary>
    public T Inject<T>() where T : class =>
        _container?.TryResolve<T>() ?? typeof(T).GetInterfaces().Select(i => _container?.TryResolve(i)).OfType<T>().FirstOrDefault();
}
