/*
 * Sets the products of in-app purchase buttons from the pricing group given to OnInitCompleted.
 * Init subscribes to shop opening and, after one second, finds every IAPButton and calls
 * InitGroup; each later shop opening repeats the search so the buttons shown then are set too. For
 * an enabled test, coin-pack buttons get the group's coin product, while group NONE keeps theirs.
 * A console command buy_coins runs the purchase-complete handler of buttons whose product id
 * matches its argument.
 */
using System.Collections;
using com.telrovex.debug;
using UnityEngine;
using UnityEngine.Purchasing;
using Zenject;

public class PurchasesABNTest : ABNTestBase
{
    /// <summary>
    /// Group names are the PricingTests member names, compared with the group string
    /// OnInitCompleted receives.
    /// </summary>
    private static string GROUP_NONE = nameof(PricingTests.NONE);
    private static string GROUP_USUAL = nameof(PricingTests.USUAL);
    private static string GROUP_EXPENSIVE = nameof(PricingTests.EXPENSIVE);
    private static string GROUP_OVERPRICED = nameof(PricingTests.OVERPRICED);

    [Inject] private IDebugConsole _console;
    [Inject] private IWorldModel _worldModel;
    /// <summary>
    /// Replaced on each TryToInit by the buttons found in the scene at that moment.
    /// </summary>
    [SerializeField] private IAPButton[] _buttons;

    private void Awake()
    {
        // If no console is injected, commands are never received and the miss is only logged.
        if (_console != null)
        {
            _console.OnCommand += OnConsoleCommand;
            return;
        }

        Debug.LogError("Cant find Console");
    }

    public override void Init()
    {
        ShopWindow.Opened += OnShopOpened;
        StartCoroutine(TryToInitRoutine());
    }

    private void OnDestroy()
    {
        // ShopWindow.Opened is static, so without this a destroyed instance would still be called
        // when the shop opens.
        ShopWindow.Opened -= OnShopOpened;
        if (_console != null) _console.OnCommand -= OnConsoleCommand;
    }

    // The purchase buttons are the open shop's: each time the shop opens they get the group's products.
    private void OnShopOpened(bool opened)
    {
        if (opened) TryToInit();
    }

    private void TryToInit()
    {
        // The group is drawn once and kept; the buttons found now are set to its products.
        _buttons = FindObjectsOfType<IAPButton>();
        InitGroup();
    }

    private IEnumerator TryToInitRoutine()
    {
        // The first button search waits one second after Init.
        yield return new WaitForSeconds(1f);

        TryToInit();
    }

    protected override bool CanActivateTest()
    {
        return true;
    }

    private void OnConsoleCommand(CommandModel cmd)
    {
        if (cmd.Name == "buy_coins")
        {
            foreach (IAPButton button in _buttons)
            {
                // Each matching button completes a test purchase with a new, empty Product.
                if (button.productId == cmd.GetString("0"))
                {
                    button.TestOnPurchaseComplete(new Product());
                }
            }
        }
    }

    protected override void OnInitCompleted(string group)
    {
        // A disabled test leaves every button's product unchanged.
        if (!IsEnabled)
        {
            return;
        }

        if (group == GROUP_NONE)
        {
            return;
        }

        if (group == GROUP_USUAL)
        {
            foreach (IAPButton button in _buttons)
            {
                // Only buttons whose current product in ITEMS_3 is a coin pack are switched; the
                // others keep their product.
                if (IAPProductTable.ITEMS_3[button.productId].packType == PackPurchaseType.Coins)
                {
                    button.SetProduct(IAPProductTable.ITEMS_3[nameof(IAPProductTable.COINS1_PRICED)]);
                }
            }
        }

        if (group == GROUP_EXPENSIVE)
        {
            foreach (IAPButton button in _buttons)
            {
                if (IAPProductTable.ITEMS_3[button.productId].packType == PackPurchaseType.Coins)
                {
                    button.SetProduct(IAPProductTable.ITEMS_3[nameof(IAPProductTable.COINS1_EXPENSIVE)]);
                }
            }
        }

        if (group == GROUP_OVERPRICED)
        {
            foreach (IAPButton button in _buttons)
            {
                if (IAPProductTable.ITEMS_3[button.productId].packType == PackPurchaseType.Coins)
                {
                    button.SetProduct(IAPProductTable.ITEMS_3[nameof(IAPProductTable.COINS1_OVERPRICED)]);
                }
            }
        }
    }
}
