/*
 * Checks the economy side of the built scene: minings filling the warehouse and their upgrades,
 * the warehouse fill window and reward hint, the market with its once-per-period sale, the instant
 * sale of cargo brought home, and the house built from delivered parts. Each test builds the
 * scene, plays commands and reads coins, tokens and stats from the container along with labels
 * found in the scene. Some tests quit and rebuild to show which state survives a restart. Static
 * events are subscribed only around the commands that raise them.
 */
using System.Linq;
using EvbeVel.Settings;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J15-J18: minings and the warehouse, the market, the instant sale and the home, through the scene as the example
// builds it.
public class EconomyTests : SceneTest
{
    /// <summary>
    /// Sets the route from NewFactory1 to Garage, which the warehouse window test needs before the
    /// race to the factory starts.
    /// </summary>
    const string ToWarehouse = "CargoControl.AircraftPerception NewFactory1 Garage";

    /// <summary>
    /// Uses Transform.Find below the root so that inactive children such as buttons and pop-ups can
    /// still be found; the path needs a '/' and an active root.
    /// </summary>
    static GameObject Find(string path) => GameObject.Find(path.Split('/')[0]).transform.Find(path.Substring(path.IndexOf('/') + 1)).gameObject;

    [Fact]
    public void MiningFillsTheWarehouseStoreAndUpgradesForCoins()
    {
        var scene = TruckersScene.Build();
        var model = scene.Container.Resolve<IWorldModel>();
        // After 11 s the first mining shows 40 and the warehouse holds 40, and its speed upgrade
        // cannot be pressed without coins.
        Play("UI.Play", "wait 11");
        Assert.EndsWith(" 40", Label("Minings/Mine0/txtIronValue").text);
        Assert.Equal(40, GameObject.Find("Factories/Warehouse").GetComponent<Factory>().StoredMinerals);
        Assert.False(Find("Minings/Mine0/speedUpgrade").GetComponent<Button>().interactable);

        model.AddCoins(230);
        // Of 230 coins, the two pressed upgrades take 220 and leave 10, so the direct speed
        // upgrade after them is logged as failed at price 250.
        Play("wait 0.1", "press Minings/Mine0/speedUpgrade", "press Minings/Mine0/capacityUpgrade", "Minings/Mine0:Mining.UpgradeSpeed");
        Assert.Equal(10, model.Coins);
        // The capacity upgrade raises only Mine0's storage to 150; Mine1 stays at 100.
        Assert.Equal("150", Label("Minings/Mine0/storageMax").text);
        Assert.Equal("100", Label("Minings/Mine1/storageMax").text);
        Assert.False(Find("Minings/Mine0/capacityUpgrade").GetComponent<Button>().interactable);
        Play("wait 5");
        // The faster speed brings Mine0 to 80 within 5 more seconds.
        Assert.EndsWith(" 80", Label("Minings/Mine0/txtIronValue").text);
        Assert.Contains("mining_upgrade_speed price=250, location=0, success=False", Log);

        // The levels are kept per mining.
        EngineLoop.ApplicationQuit();
        // The rebuild shows that each mining keeps its own level.
        TruckersScene.Build();
        Assert.Equal("150", Label("Minings/Mine0/storageMax").text);
        Assert.Equal("100", Label("Minings/Mine1/storageMax").text);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void WarehouseWindowFillsForItsTokensAndTheRewardFillsTheHint()
    {
        var scene = TruckersScene.Build();
        var model = scene.Container.Resolve<IWorldModel>();
        var warehouse = GameObject.Find("Factories/Warehouse").GetComponent<Factory>();
        // By 16 s the warehouse has 60 minerals, and the window offers a fill for 1 token, listing
        // a cargo of 50.
        Play("UI.Play", "wait 16", ToWarehouse, "CargoControl.StartRaceToFactory", "UI.ShowWarehouseFillingWindow", "wait 0.1");
        var screen = Play("screen");
        Assert.Contains("WarehouseFillingWindow/fillButtonText: Fill up for 1", screen);
        Assert.Contains("cargoIconPrefab(Clone)/label: 50", screen);

        // Too few tokens close the window unfilled; with them, the fill takes its tokens.
        Play("WarehouseFillingWindow.OnFillWarehouseButtonClick", "wait 0.1");
        Assert.Null(GameObject.Find("Canvas/WarehouseFillingWindow"));
        Assert.Equal(60, warehouse.StoredMinerals);
        model.AddJumpTokens(3);
        Play("UI.ShowWarehouseFillingWindow", "wait 0.1", "WarehouseFillingWindow.OnFillWarehouseButtonClick");
        // With 3 tokens the fill spends 1 (3 → 2) and brings the store to 100.
        Assert.Equal(2, model.JumpTokens);
        Assert.Equal(100, warehouse.StoredMinerals);

        // The reward fills the mining's store; the hint shows it full and fades in.
        warehouse.StoredMinerals = 0;
        PlayerPrefs.SetInt("Factory Click Counter", 1);
        // With the store empty and the click counter at 1, the check keeps the pop-up hidden.
        Play("WarehouseAvaliableChecker.IsWarehouseFull");
        Assert.False(Find("Canvas/warehouseChecker/popUp").activeSelf);
        Play("WarehouseReward.GetReward", "WarehouseAvaliableChecker.IsWarehouseFull", "wait 0.5");
        Assert.Equal(100, warehouse.StoredMinerals);
        // Half a second after the reward fills the store, the pop-up alpha is part-way up, which
        // shows it fading in.
        Assert.InRange(Find("Canvas/warehouseChecker/popUp").GetComponent<CanvasGroup>().alpha, 0.3f, 0.7f);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void MarketSellsEachSlotOncePerPeriodAndPaysTheProceeds()
    {
        var scene = TruckersScene.Build();
        Play("UI.Play", "set Canvas/Market/slot0/slider 400", "set Canvas/Market/slot1/slider 100", "Market.Sell", "Market.Sell");
        // Slot 0 at 400 yields 480 and slot 1 at 100 yields 240; the second Sell adds nothing, so
        // proceeds are 720.
        Assert.Equal(480 + 240, scene.Get<Market>().Proceeds);

        // The last sale times are read back after a restart.
        EngineLoop.ApplicationQuit();
        scene = TruckersScene.Build();
        Play("UI.Play", "set Canvas/Market/slot0/slider 400", "Market.Sell", "Market.ClaimReward");
        // After the restart, selling slot 0 again within its period adds nothing, so the claim
        // pays the 720 carried over and resets the proceeds and label to 0.
        Assert.Equal(720, scene.Container.Resolve<IWorldModel>().Coins);
        Assert.Equal(0, scene.Get<Market>().Proceeds);
        Assert.Equal("0", Label("Canvas/Market/proceeds").text);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void CargoBroughtHomeIsSoldInstantlyAtItsImportPrices()
    {
        var scene = TruckersScene.Build();
        var sold = 0;
        System.Action onSold = () => sold++;
        // The handler is removed before the asserts, so a failing check cannot leave it on the
        // static event.
        SellCargoInstantlyWindow.CargoSold += onSold;
        // The Log cargo of task 0 is placed near the home and imported, so the home holds exactly
        // one cargo.
        Play("UI.Play", "CargoControl.CreateNewTask 0", "place \"Log(Clone)\" 500 0", "Home/import:HomeImport.ImportHome", "wait 0.2");
        Assert.Single(scene.Get<HomeBuilding>().CargoInGame);
        Play("UI.ShowSellCargoInstantlyindow", "wait 0.1");
        SellCargoInstantlyWindow.CargoSold -= onSold;
        // Opening the window sells at once: the event fires one time, 20 coins are paid, the cargo
        // and task lists empty and the window closes.
        Assert.Equal(1, sold);
        Assert.Equal(20, scene.Container.Resolve<IWorldModel>().Coins);
        Assert.Equal(0, scene.Get<CargoControl>().CargoCount);
        Assert.Empty(scene.Get<CargoControl>().CurrentTask.Cargos);
        Assert.Null(GameObject.Find("Canvas/SellCargoInstantlyWindow"));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void OnTheFirstSaleTheWindowWaitsForTheClick()
    {
        var scene = TruckersScene.Build();
        // With this flag saved, opening the window neither sells nor shows a total until the sell
        // button is clicked; the click pays 20 and closes the window.
        Variable.Int(Keys.FIRST_ORDER_SHOP_ENTRANCE, 1, Variable.Action.Save);
        Play("UI.Play", "CargoControl.CreateNewTask 1", "place \"Log(Clone)\" 500 0", "Home/import:HomeImport.ImportHome", "wait 0.2",
            "UI.ShowSellCargoInstantlyindow", "wait 0.1");
        Assert.Equal(0, scene.Container.Resolve<IWorldModel>().Coins);
        Assert.Equal("", Label("Canvas/SellCargoInstantlyWindow/totalSellPriceText").text);
        Play("SellCargoInstantlyWindow.OnSellInstantlyButtonClick", "wait 0.1");
        Assert.Equal(20, scene.Container.Resolve<IWorldModel>().Coins);
        Assert.Null(GameObject.Find("Canvas/SellCargoInstantlyWindow"));
    }

    [Fact]
    public void HousePartsAreBroughtInBuiltAndTheHousePaysItsRevenue()
    {
        var scene = TruckersScene.Build();
        var stats = scene.Container.Resolve<ITruckerStats>();
        var home = scene.Get<HomeBuilding>();
        Play("UI.Play", "CargoControl.ActivateImportHome");
        // Activating the home import lists wall, foundation and roof as needed, and every spawned
        // cargo starts out Picked.
        Assert.Equal(new[] { "wall(Clone)", "foundation(Clone)", "roof(Clone)" }, stats.CargosForBuildHome);
        Assert.All(scene.Get<CargoControl>().SpawnedCargos, c => Assert.Equal(CargoStates.Picked, c.State));

        // A part is built only once its cargo is brought in.
        Play("press Home/wallButton");
        // Pressing a part's button before its cargo is imported builds nothing.
        Assert.Empty(stats.HouseParts);
        Play("place \"wall(Clone)\" 500 0", "Home/import:HomeImport.ImportHome", "wait 0.2");
        Assert.True(Find("Home/import/wall").activeSelf);
        Assert.False(Find("Home/import/shadowWall").activeSelf);
        Play("press Home/wallButton");
        // After import the wall model shows and its shadow hides; the press builds it, hides the
        // button and leaves foundation and roof still needed.
        Assert.Equal(new[] { "wall(Clone)" }, stats.HouseParts);
        Assert.True(home.wall.activeSelf);
        Assert.False(home.wallButton.gameObject.activeSelf);
        Assert.Equal(new[] { "foundation(Clone)", "roof(Clone)" }, home.NesessaryParts());

        Play("place \"roof(Clone)\" 500 0", "place \"foundation(Clone)\" 501 0", "Home/import:HomeImport.ImportHome", "wait 0.2",
            "press Home/roofButton", "press Home/foundationButton", "Home:HomeBuilding.GetRevenue", "Home:HomeBuilding.GetRevenue");
        // With all three parts built, the two revenue calls add 300 coins in total and log the
        // building reward of 300.
        Assert.True(home.IsHouseBuilt());
        Assert.Contains("building_built name=Home, reward=300", Log);
        Assert.Equal(300, scene.Container.Resolve<IWorldModel>().Coins);

        EngineLoop.ApplicationQuit();
        scene = TruckersScene.Build();
        // After a restart the roof is still shown and all 3 parts are kept.
        Assert.True(scene.Get<HomeBuilding>().roof.activeSelf);
        Assert.Equal(3, scene.Container.Resolve<ITruckerStats>().HouseParts.Count);
        Assert.DoesNotContain("Exception", Log);
    }
}
