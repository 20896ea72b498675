/*
 * Runs the promocode window, promo and pack windows, shop, console purchase and subscription
 * against a local HTTP server started for each test from a temp codes file, and against
 * StandInStore, whose sales the tests enable with GrantForTest. The constructor writes one code
 * line and points PROMOCODE_URI and SUBSCRIPTION_SERVER_URL at port 18080 through environment
 * variables. Dispose closes the server, then restores the console through the base class. Several
 * tests press an IAP button before granting, to show it pays nothing, then grant and press again.
 */
using System;
using System.IO;
using System.Net;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// J24-J26: promotions, promocodes and the subscription, through the scene as the example builds it; the promocode and
// subscription server is the stand-in program (stubs/PromoServer), started here on a port of its own.
public class PromoTests : SceneTest, IDisposable
{
    /// <summary>
    /// Ends in a slash so child paths join by plain concatenation.
    /// </summary>
    const string Window = "Canvas/PromocodeWindow/";
    /// <summary>
    /// xUnit makes a new instance for every test, so each test gets its own codes file and server.
    /// </summary>
    readonly string _codes = Path.GetTempFileName();
    readonly HttpListener _server;

    public PromoTests()
    {
        // The first test's results of 100 coins and 5 tokens, and the "used" it expects appended
        // to this line, tie the line to the GIFT code.
        File.WriteAllLines(_codes, new[] { "GIFT 5;jump_tokens;100;money" });
        _server = PromoServer.Start(_codes, "http://localhost:18080/");
        // A format string whose {0} and {1} fill the key and test query values.
        Environment.SetEnvironmentVariable("PROMOCODE_URI", "http://localhost:18080/?key={0}&test={1}");
        Environment.SetEnvironmentVariable("SUBSCRIPTION_SERVER_URL", "http://localhost:18080");
    }

    /// <summary>
    /// new hides SceneTest.Dispose, but the class lists IDisposable again, so xUnit's call reaches
    /// this method, which then restores Console.Out through the base.
    /// </summary>
    public new void Dispose()
    {
        _server.Close();
        base.Dispose();
    }

    /// <summary>
    /// Types the code, presses apply, waits a second for the reply, and returns the screen dump
    /// that callers search for messageText and counts.
    /// </summary>
    static string Apply(string code) => Play("set " + Window + "promocodeInput " + code, "press " + Window + "applyButton", "wait 1", "screen");

    [Fact]
    public void PromocodeAddsItsCoinsAndTokensOnceAndShowsThem()
    {
        var model = TruckersScene.Build().Container.Resolve<IWorldModel>();
        Play("UI.SetLanguage 0", "UI.ShowPromocodeWindow");
        var screen = Apply("GIFT");
        Assert.Equal((100, 5), (model.Coins, model.JumpTokens));
        Assert.Contains(Window + "PromocodeRewardWindow/coinsCount: 100", screen);
        Assert.Contains(Window + "PromocodeRewardWindow/tokensCount: 5", screen);
        Assert.Contains("GIFT 5;jump_tokens;100;money used", File.ReadAllText(_codes));

        // A repeat of GIFT shows the used message and changes neither coins nor tokens.
        Assert.Contains("messageText: This promo code has already been used", Apply("GIFT"));
        Assert.Equal((100, 5), (model.Coins, model.JumpTokens));
    }

    [Fact]
    public void UnknownCodeOrNoServerShowsItsMessageAndGivesNothing()
    {
        var model = TruckersScene.Build().Container.Resolve<IWorldModel>();
        Play("UI.SetLanguage 0", "UI.ShowPromocodeWindow");
        Assert.Contains("messageText: Wrong promo code", Apply("NOPE"));
        Play("wait 3");
        // The wait separates the two requests. Port 18081 has no server started here, which
        // produces the unavailable message.
        Environment.SetEnvironmentVariable("PROMOCODE_URI", "http://localhost:18081/?key={0}&test={1}");
        Assert.Contains("messageText: The server is unavailable", Apply("GIFT"));
        Assert.Equal((0, 0), (model.Coins, model.JumpTokens));
    }

    static (IWorldModel, TruckerStats) Build()
    {
        var scene = TruckersScene.Build();
        return (scene.Container.Resolve<IWorldModel>(), scene.Get<TruckerStats>());
    }

    [Fact]
    public void PromoAtStartOpensFromItsButtonAndABoughtOnePaysItsReward()
    {
        var (model, _) = Build();
        Play("wait 3", "press WindowManager/UI/PromoButton(Clone)", "wait 1");
        Assert.Equal("3000", Label("Canvas/PackWindow(Clone)/coinsCount").text);
        Play("press Canvas/PackWindow(Clone)/iapButton");
        Assert.Equal(0, model.Coins);
        // Without a grant, the press pays nothing.
        StandInStore.GrantForTest("PROMO1");
        // After the grant, collecting through RewardWindow pays 3000 coins and 5 tokens.
        Play("press Canvas/PackWindow(Clone)/iapButton", "RewardWindow.OnButtonGet");
        Assert.Equal((3000, 5), (model.Coins, model.JumpTokens));
    }

    [Fact]
    public void TheConsolesBuyCoinsPaysNothingThatTheStoreDidNotSell()
    {
        var (model, _) = Build();
        Play("wait 3", "press WindowManager/UI/PromoButton(Clone)", "wait 1", "UI.ShowShopWindow", "wait 1");
        Play("ConsoleActivator.PressCell 0", "ConsoleActivator.PressCell 8", "ConsoleActivator.PressCell 4", "ConsoleActivator.PressCell 2", "wait 0.1");
        Play("set buy_coins PROMO1", "press buy_coins", "wait 1", "RewardWindow.OnButtonGet");
        // The console's buy_coins with PROMO1 logs "no store" and pays nothing, even after the
        // reward button.
        Assert.Contains("Purchase of PROMO1 failed: no store", Log);
        Assert.Equal((0, 0), (model.Coins, model.JumpTokens));
    }

    [Fact]
    public void ShortCoinsOfferTheirPurchaseAndARefusedPromoOffersThePackPaidOnce()
    {
        var (model, stats) = Build();
        Play("CargoControl.ByFuel null");
        Assert.Equal("30", Label("Canvas/BuyGas/countField").text);
        StandInStore.GrantForTest("money30");
        Play("press Canvas/BuyGas/iapButton");
        Assert.Null(GameObject.Find("Canvas/BuyGas"));
        // ByFuel null asks for 30. The granted money30 purchase closes BuyGas and counts the 30
        // coins as both earned and spent, leaving 0.
        Assert.Equal((0, 30, 30), (model.Coins, stats.GetData(TruckerStats.MoneyEarned), stats.GetData(TruckerStats.MoneySpent)));
        // Pressing the pack window's Background refuses the promo and brings up the PACK1 pack.
        Play("wait 3", "press WindowManager/UI/PromoButton(Clone)", "press Canvas/PackWindow(Clone)/Background", "wait 1");
        Assert.Equal("PACK1 PACK1", Label("Canvas/PackWindow(Clone)/header").text);
        StandInStore.GrantForTest("PACK1");
        Play("press Canvas/PackWindow(Clone)/iapButton", "wait 2", "RewardWindow.OnButtonGet");
        // After two seconds and the reward button, PACK1 pays 10000 coins and 20 tokens.
        Assert.Equal((10000, 20), (model.Coins, model.JumpTokens));
    }

    [Fact]
    public void AJumpWithoutATokenOffersTokensAtTheirPriceAndAPaidOfferJumps()
    {
        var (model, _) = Build();
        Play("wait 1", "CargoControl.AircraftPerception NewFactory1 Garage", "CargoControl.JumpToFactory");
        // A jump with no token opens FastTravel at 30. After the jump_tokens grant, pressing buy
        // lands at NewFactory1 with 0 tokens.
        Assert.Equal("30", Label("Canvas/FastTravel/price").text);
        StandInStore.GrantForTest("jump_tokens");
        Play("press Canvas/FastTravel/iapButton");
        Assert.Equal(("NewFactory1", 0), (model.CurWorldMapKey, model.JumpTokens));
    }

    [Fact]
    public void ThePriceGroupReachesTheShopsCoinPackWithACoinOfferOpen()
    {
        // The group is written before Build, so the scene reads it at start and the shop's COINS1
        // shows $1.99. The ungranted money30 purchase is logged as failed.
        PlayerPrefs.SetString("abn_test_group_PurchasesABNTest", nameof(PricingTests.EXPENSIVE));
        Build();
        Play("CargoControl.ByFuel null", "UI.ShowShopWindow", "wait 1", "press Canvas/BuyGas/iapButton");
        Assert.Equal("$1.99", Label("Canvas/ShopWindow/content/Money/COINS1/currencyText").text);
        Assert.Contains("Purchase of money30 failed", Log);
    }

    [Fact]
    public void BoughtSubscriptionTurnsActiveOnFocusAndPaysItsBonusOnce()
    {
        var (model, stats) = Build();
        var subscription = UnityEngine.Object.FindObjectOfType<SubscriptionManager>();
        Play("wait 3", "UI.ShowShopWindow", "press Canvas/ShopWindow/_packSection", "wait 1", "press Canvas/ShopWindow/content/Sale/SUB1/buyButton");
        // A press before the grant leaves the subscription inactive.
        Assert.False(subscription.IsSubscriptionActive());
        StandInStore.GrantForTest("SUB1");
        // The focus message and a second's wait turn the subscription active. Its bonus is 1000
        // coins and 10 main jump tokens, while JumpTokens stays 0.
        Play("press Canvas/ShopWindow/content/Sale/SUB1/buyButton", "send * OnApplicationFocus false", "wait 1");
        Assert.True(subscription.IsSubscriptionActive());
        Assert.Equal((1000, 0, 10), (model.Coins, model.JumpTokens, stats.MainJumpTokens));
        Assert.Equal("10", Label("Canvas/jumpTokenText").text);
        Assert.Contains("SubscriptionManager - Date = ", UnityEngine.Object.FindObjectOfType<com.telrovex.debug.DebugConsole>().GetActualLog());
        // A further check and focus leave the totals unchanged, so the bonus is paid once.
        Play("SubscriptionManager.CheckSubscriptions", "send * OnApplicationFocus false");
        Assert.Equal((1000, 10), (model.Coins, stats.MainJumpTokens));
    }
}
