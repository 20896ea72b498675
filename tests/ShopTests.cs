/*
 * Drives a freshly built scene through Play commands and checks rewarded ads and the shop. Each
 * test calls Build, opens windows or presses object paths, advances with wait, and then asserts on
 * the world model's coins and jump tokens, on the Log text, and on UI labels and active flags.
 * Build pins one PlayerPrefs entry first, so every test starts with the same pricing group. Tests
 * about limits that must survive a restart call EngineLoop.ApplicationQuit and then Build again.
 * The second scene is then checked against what the first one left behind.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// J22-J23: rewarded ads and the shop, through the scene as the example builds it.
public class ShopTests : SceneTest
{
    /// <summary>
    /// All paths begin with "Canvas/". Watch and Offer are built from these prefixes, so a button
    /// and its sibling labels share one base.
    /// </summary>
    const string Shop = "Canvas/ShopWindow/", Watch = Shop + "adRewardedVideoSlot/myPurchaseTSwitch", Offer = "Canvas/Warehouse_0/GetForRewarded/";

    /// <summary>
    /// The PlayerPrefs group is written before TruckersScene.Build so it is already present while
    /// the scene builds. Each call returns the model from the new scene's own container.
    /// </summary>
    static IWorldModel Build()
    {
        PlayerPrefs.SetString("abn_test_group_PurchasesABNTest", nameof(PricingTests.NONE));
        return TruckersScene.Build().Container.Resolve<IWorldModel>();
    }

    /// <summary>
    /// Substring(7) drops the seven characters of "Canvas/", so every path passed in must start
    /// with it. Transform.Find also reaches inactive children, which GameObject.Find does not, so
    /// activeSelf can be asserted false.
    /// </summary>
    static GameObject Find(string path) => GameObject.Find("Canvas").transform.Find(path.Substring(7)).gameObject;

    [Fact]
    public void ShopTokensAdGrantsItsTokensOnTheFrameLoopOnceADay()
    {
        var model = Build();
        Assert.Contains("test=True", Log);
        Play("UI.ShowShopWindow", "press " + Watch);
        // Right after the press the count is still 0; the token only arrives after wait 1.
        Assert.Equal(0, model.JumpTokens);
        Play("wait 1");
        Assert.Equal(1, model.JumpTokens);
        // Once the ad is watched, the watch switch hides and the wait label starts with "24:",
        // matching the once-a-day limit.
        Assert.False(Find(Watch).activeSelf);
        Assert.StartsWith("24:", Label(Shop + "adRewardedVideoSlot/waitPurchaseTSwitch/text").text);

        // After a quit and rebuild the switch is still hidden, so the daily limit is kept across a
        // restart.
        EngineLoop.ApplicationQuit();
        Build();
        Play("UI.ShowShopWindow", "wait 1");
        Assert.False(Find(Watch).activeSelf);
    }

    [Fact]
    public void ClosedOrUnavailableAdGrantsNothingAndTellsWhy()
    {
        var model = Build();
        // AppodealAd.Close ends the ad before it rewards, so the log records a cancel and the
        // count stays 0.
        Play("UI.ShowShopWindow", "press " + Watch, "AppodealAd.Close", "wait 1");
        Assert.Contains("AdsShopTokens cancelled", Log);
        Assert.Equal(0, model.JumpTokens);

        // Reachability is forced off only for the ShowAd command. The finally block restores LAN
        // reachability even if Play throws, so later tests do not run offline.
        Application.internetReachability = NetworkReachability.NotReachable;
        try { Play("ADS.ShowAd AdsShopTokens"); }
        finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
        // The connection message appears at once and is gone after wait 3. The watch switch stays
        // active, leaving the ad available.
        Assert.Contains("Check your internet connection", Play("screen"));
        Play("wait 3");
        Assert.DoesNotContain("Check your internet connection", Play("screen"));
        Assert.Equal(0, model.JumpTokens);
        Assert.True(Find(Watch).activeSelf);
    }

    [Fact]
    public void RewardedOfferShowsAdsFromItsButtonUpToItsCapThenCountsDown()
    {
        Build();
        Play("wait 1");
        // After the first wait nothing has logged EarnReward, so the offer grants nothing on its
        // own.
        Assert.DoesNotContain("EarnReward", Log);
        // Three press-and-wait rounds reach the cap. The counter reads 3/3, the button stops being
        // interactable, and the timer shows two digit pairs split by a colon.
        for (int i = 0; i < 3; i++)
            Play("press " + Offer + "getForRewadedBtn", "wait 1");
        Assert.Equal("3/3", Label(Offer + "counterText").text);
        Assert.False(Find(Offer + "getForRewadedBtn").GetComponent<Button>().interactable);
        Assert.Matches(@"^\d\d:\d\d$", Label(Offer + "timerText").text);
    }

    [Fact]
    public void ShopOpensOnASectionWithSlotsOfTheProductListAndTheStoresPrices()
    {
        Build();
        Play("UI.ShowShopWindow", "wait 1");
        // The shop opens on the money section. COINS1 shows its header and the $0.99 store price,
        // TOKENS1 a reward of 10, and the Cars content is hidden.
        Assert.True(Find(Shop + "_moneySection").GetComponent<Toggle>().isOn);
        Assert.Equal("Bag of coins", Label(Shop + "content/Money/COINS1/headerLabel").text);
        Assert.Equal("$0.99", Label(Shop + "content/Money/COINS1/currencyText").text);
        Assert.Equal("10", Label(Shop + "content/Money/TOKENS1/rewardText").text);
        Assert.False(Find(Shop + "content/Cars").activeSelf);

        // The car section press switches ShopWindow.ActiveSection, both toggles and both content
        // panels together, with no exception logged.
        Play("press " + Shop + "_carSection", "wait 1");
        Assert.Equal(ShopManager.Section.Cars, ShopWindow.ActiveSection);
        Assert.False(Find(Shop + "_moneySection").GetComponent<Toggle>().isOn);
        Assert.True(Find(Shop + "content/Cars").activeSelf);
        Assert.False(Find(Shop + "content/Money").activeSelf);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void OnlyAPaidPurchaseGrantsItsCoinsOrCar()
    {
        var model = Build();
        // Without a grant from StandInStore the buy fails and adds no coins.
        Play("UI.ShowShopWindow", "wait 1", "press " + Shop + "content/Money/COINS1/buy");
        Assert.Contains("Purchase of COINS1 failed", Log);
        Assert.Equal(0, model.Coins);

        // After one grant, the next press adds 5000 coins and the press after it adds nothing, so
        // one grant pays for one purchase.
        StandInStore.GrantForTest("COINS1");
        Play("press " + Shop + "content/Money/COINS1/buy");
        Assert.Equal(5000, model.Coins);
        Play("press " + Shop + "content/Money/COINS1/buy");
        Assert.Equal(5000, model.Coins);

        // Buying the car marks PATRIOT as purchased and shows the bought mark on both the car slot
        // and the Sale PACK1 slot.
        StandInStore.GrantForTest("CAR_PATRIOT");
        Play("press " + Shop + "_carSection", "wait 1", "press " + Shop + "content/Cars/CAR_PATRIOT/buyButon");
        Assert.True(model.IsPurchased("PATRIOT"));
        Assert.True(Find(Shop + "content/Cars/CAR_PATRIOT/boughtObj").activeSelf);
        Assert.True(Find(Shop + "content/Sale/PACK1/boughtObj").activeSelf);
    }

    [Fact]
    public void ARefusedResourceOfferClosesAndBuysNothing()
    {
        var model = Build();
        // ByFuel opens the BuyGas offer, whose IAP button fails without a grant. Pressing the
        // background logs the cancel with loc=BuyGas, and the window is then no longer found as an
        // active object.
        Play("CargoControl.ByFuel null", "press Canvas/BuyGas/iapButton");
        Assert.Contains("Purchase of money30 failed", Log);
        Play("press Canvas/BuyGas/Background");
        Assert.Contains("m_offer_fuel_cancelled loc=BuyGas", Log);
        Assert.Null(GameObject.Find("Canvas/BuyGas"));
        Assert.Equal(0, model.Coins);
    }
}
