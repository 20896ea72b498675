/*
 * Checks the garage through the built scene: upgrades with their price, cap and save per car,
 * paint and disks, tires bought with money or an ad, and switching, buying and restoring cars and
 * trailers. Start builds the scene, adds coins before play and enters the garage; Restart quits,
 * rebuilds and plays, so the asserts that follow it see only what was kept. Coins reads the
 * balance from the IWorldModel in the container. Each purchase test compares coins before and
 * after a purchase, along with the saved data or objects, so a purchase that is turned down shows
 * up as an unchanged balance.
 */
using UnityEngine;
using Xunit;

// J10-J12: upgrades, paint, disks and tires, cars and trailers, through the scene as the example builds it.
public class GarageTests : SceneTest
{
    /// <summary>
    /// Coins are added before UI.Play, so the garage opens with that balance already in place.
    /// </summary>
    static TruckersScene Start(int coins)
    {
        var scene = TruckersScene.Build();
        scene.Container.Resolve<IWorldModel>().AddCoins(coins);
        Play("UI.Play", "wait 0.1", "UI.EnterGarage");
        return scene;
    }

    static int Coins(TruckersScene scene) => scene.Container.Resolve<IWorldModel>().Coins;

    /// <summary>
    /// The scene is rebuilt but the garage is not entered; tests that need the upgrade labels call
    /// GetCurCarUpgradeLvls themselves.
    /// </summary>
    static TruckersScene Restart()
    {
        EngineLoop.ApplicationQuit();
        var scene = TruckersScene.Build();
        Play("UI.Play", "wait 0.1");
        return scene;
    }

    [Fact]
    public void UpgradeIsPaidSavedUnderTheCarAndAppliedAgainAtTheNextStart()
    {
        var scene = Start(3000);
        int speed = scene.Get<CarControl>().carState.maxSpeed;
        // With 3000 coins, the speed upgrade costs 1000 (3000 → 2000) and the next price shows
        // 1250$. The Jeep's saved speed level becomes 1 and max speed becomes the base value times
        // 1.1, rounded.
        Play("UI.GetCurCarUpgradeLvls", "press Canvas/upgradeButtons/upgradeSpeed/price");
        Assert.Equal(2000, Coins(scene));
        Assert.Equal("1", Label("Canvas/upgradeButtons/upgradeSpeed").text);
        Assert.Equal("1250$", Label("Canvas/upgradeButtons/upgradeSpeed/price/Text").text);
        Assert.Equal(1, new CarData("Jeep").SpeedLvl);
        Assert.Equal(Mathf.RoundToInt(speed * 1.1f), scene.Get<CarControl>().carState.maxSpeed);

        scene = Restart();
        // The upgraded max speed is applied again from the saved level after a restart.
        Assert.Equal(Mathf.RoundToInt(speed * 1.1f), scene.Get<CarControl>().carState.maxSpeed);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void UpgradeStopsAtTheCapAlsoAfterARestart()
    {
        Start(100000);
        // Level 9 is saved before the labels load, so one purchase reaches level 10, which shows
        // MAX and disables the button.
        new CarData("Jeep").FuelLvl = 9;
        Play("UI.GetCurCarUpgradeLvls", "press Canvas/upgradeButtons/upgradeFuel/price");
        Assert.Equal("MAX", Label("Canvas/upgradeButtons/upgradeFuel").text);
        Assert.Contains("not interactable", Play("press Canvas/upgradeButtons/upgradeFuel/price"));

        Restart();
        Play("UI.GetCurCarUpgradeLvls");
        // After a restart the cap still holds: the price reads MAX, the button stays disabled and
        // the level stays at 10.
        Assert.Equal("MAX", Label("Canvas/upgradeButtons/upgradeFuel/price/Text").text);
        Assert.Contains("not interactable", Play("press Canvas/upgradeButtons/upgradeFuel/price"));
        Assert.Equal(10, new CarData("Jeep").FuelLvl);
    }

    [Fact]
    public void UpgradeButtonBuysNothingWithoutItsPrice()
    {
        var scene = Start(500);
        // 500 coins do not cover the speed price, so both the balance and the level stay
        // unchanged.
        Play("UI.GetCurCarUpgradeLvls", "press Canvas/upgradeButtons/upgradeSpeed/price");
        Assert.Equal(500, Coins(scene));
        Assert.Equal(0, new CarData("Jeep").SpeedLvl);
    }

    [Fact]
    public void PaintAndDisksBoughtComeBackAtTheNextStart()
    {
        var scene = Start(60000);
        // The red and green channels are set, then the paint is bought for 1500 and the polished
        // disks for 50000, leaving 8500 of the 60000.
        Play("set Canvas/colorR 0.25", "set Canvas/colorG 0.5", "UI.EnterAndExitColorMenu true", "UI.SwitchColor", "UI.ByColor",
            "UI.SwitchDisk Canvas/diskMenu/DiskPolishing", "UI.ByWheelAndDisk");
        Assert.Equal("1500$", Label("Canvas/colorPriceText").text);
        Assert.Equal(60000 - 1500 - 50000, Coins(scene));

        scene = Restart();
        var car = scene.Get<CarControl>();
        // After the restart, the paint is on both the material and the sprite, and the polished
        // disk model has replaced the plain one.
        Assert.Equal(new Color(0.25f, 0.5f, 0f), car.GetComponent<Renderer>().material.color);
        Assert.Equal(new Color(0.25f, 0.5f, 0f), car.GetComponent<SpriteRenderer>().color);
        Assert.True(car.fourthWheelModels[3].DiskPolishingModel.activeSelf);
        Assert.False(car.fourthWheelModels[3].diskModel.activeSelf);
        Play("UI.EnterAndExitWheelAndDiskMenu true");
        // The buy button stays hidden in the disk menu for disks already owned.
        Assert.False(scene.Get<UI>().wheelAndDiskByButton.activeSelf);
    }

    [Fact]
    public void TooLittleMoneyBuysNoPaintDisksTrailerOrCar()
    {
        var scene = Start(1000);
        // With 1000 coins none of the purchases go through: the balance is unchanged, the trailer
        // and the Gazon are not bought and the Jeep stays current.
        Play("UI.SwitchDisk Canvas/diskMenu/DiskTwoColor", "UI.ByColor", "UI.ByWheelAndDisk", "UI.SwitchTrailer false", "UI.ByCarAndTrailerConfirm false",
            "UI.SwitchCar false", "UI.ByCarAndTrailer true");
        Assert.Equal(1000, Coins(scene));
        Assert.False(scene.Container.Resolve<IWorldModel>().IsPurchased("TrailerPallets"));
        Assert.False(scene.Container.Resolve<IWorldModel>().IsPurchased("Gazon"));
        Assert.Same(scene.Get<Game>().carPlayer_JEEP, scene.Get<Game>().CurrentCar);

        scene = Restart();
        // After the restart the plain disks are back, so the browsed two-color disks were not
        // kept.
        Assert.True(scene.Get<CarControl>().fourthWheelModels[0].diskModel.activeSelf);
        Assert.False(scene.Get<CarControl>().fourthWheelModels[0].DiskTwoColorModel.activeSelf);
    }

    [Fact]
    public void TireBoughtWithMoneyOrAnAdIsFittedAndKept()
    {
        var scene = Start(4000);
        Play("WheelMenu.SelectTire Canvas/HomeMenu/WheelMenu/Tires/Mud");
        Assert.Equal("3000$", Label("Canvas/HomeMenu/WheelMenu/tireByConfirmPanel/MoneyCost").text);
        // Mud tires cost 3000 (4000 → 1000); selecting them again once owned costs nothing more.
        Play("WheelMenu.ByTire", "WheelMenu.SelectTire Canvas/HomeMenu/WheelMenu/Tires/Mud");
        Assert.Equal(1000, Coins(scene));

        Play("WheelMenu.SelectTire Canvas/HomeMenu/WheelMenu/Tires/Winter", "WheelMenu.ByTire", "wait 1");
        Assert.Equal(1000, Coins(scene));
        // Winter is paid for by an ad: the coins stay at 1000 and the tire is only granted when Ok
        // is pressed on the confirm panel after the wait.
        Assert.False(new GameData().Get("Winter"));
        Play("press Canvas/HomeMenu/WheelMenu/tireByConfirmPanel/Ok");
        Assert.True(new GameData().Get("Winter"));

        scene = Restart();
        var mud = GameObject.Find("Mud").GetComponent<TireFrictions>();
        // After the restart the wheels use the Mud tire sprite.
        Assert.Same(mud.tireSprite, scene.Get<CarControl>().bodyWheels[0].GetWheelAndDiskSprite(true));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void DiskAdGivesTheDisksOnceWatched()
    {
        Start(0);
        Play("UI.EnterAndExitWheelAndDiskMenu true", "press Canvas/BuyDiskForADS");
        // The disk flag is still 0 right after the press and becomes 1 only after the 1 s wait.
        Assert.Equal(0, SaveLoad.GetInt("JeepDiskTwoColor"));
        Play("wait 1");
        Assert.Equal(1, SaveLoad.GetInt("JeepDiskTwoColor"));
    }

    [Fact]
    public void BrowsedCarIsTheOneBoughtAndTheChosenCarComesBack()
    {
        var scene = Start(1100000);
        var game = scene.Get<Game>();
        // Browsing shows the Gazon and hides the Jeep, but the Jeep stays current and the buy
        // button shows.
        Play("UI.SwitchCar false");
        Assert.True(game.carPlayer_GAZON.gameObject.activeSelf);
        Assert.False(game.carPlayer_JEEP.gameObject.activeSelf);
        Assert.Same(game.carPlayer_JEEP, game.CurrentCar);
        Assert.True(scene.Get<UI>().carByButton.activeSelf);

        // Buying makes the browsed Gazon current, marks it purchased, records it as the last
        // chosen car and hides the buy button.
        Play("UI.ByCarAndTrailer true");
        Assert.Same(game.carPlayer_GAZON, game.CurrentCar);
        Assert.True(scene.Container.Resolve<IWorldModel>().IsPurchased("Gazon"));
        Assert.Equal("Gazon", scene.Get<UI>().LastSelectedObtainedCarID);
        Assert.False(scene.Get<UI>().carByButton.activeSelf);

        // Leaving the garage while an unowned Kamaz is shown brings back the current Gazon.
        Play("UI.SwitchCar Kamaz_new", "UI.exitGarage");
        Assert.Same(game.carPlayer_GAZON, game.CurrentCar);
        Assert.True(game.carPlayer_GAZON.gameObject.activeSelf);
        Assert.False(game.carPlayer_KAMAZ_new.gameObject.activeSelf);

        Play("UI.SwitchCar RAV4", "UI.SwitchCar URAL", "UI.SwitchCar true");
        // After these switches the Avanto is current and the URAL is hidden.
        Assert.Same(game.carPlayer_AVANTO, game.CurrentCar);
        Assert.False(game.carPlayer_URAL.gameObject.activeSelf);

        Play("UI.SwitchCar URAL");
        // A URAL chosen before the restart is current after it, and the Jeep stays hidden.
        scene = Restart();
        Assert.Equal("URAL", scene.Get<Game>().CurrentCar.name);
        Assert.False(scene.Get<Game>().carPlayer_JEEP.gameObject.activeSelf);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void LastCurrentCarComesBackButNotACarOnlyLookedAt()
    {
        Start(0);
        Play("UI.SwitchCar true", "UI.SwitchCar RAV4", "UI.exitGarage");
        var game = Restart().Get<Game>();
        // The Land Cruiser comes back after the restart, while the RAV4 that was only looked at
        // does not.
        Assert.Same(game.carPlayer_LAND_CRUISER, game.CurrentCar);
        Assert.False(game.carPlayer_TOYOTA_RAV4.gameObject.activeSelf);
        Assert.False(game.carPlayer_JEEP.gameObject.activeSelf);
    }

    [Fact]
    public void TrailerSwitchedWhileACarIsOnShowGoesToTheCurrentCar()
    {
        var game = Start(0).Get<Game>();
        // A trailer switched while the Avanto is on show is attached to the current Jeep.
        Play("UI.SwitchCar Avanto", "UI.SwitchTrailer true", "UI.exitGarage");
        Assert.Same(game.carPlayer_JEEP, game.CurrentCar);
        Assert.Equal("TrailerVoice", game.carPlayer_JEEP.params1.prefabType);
        Assert.False(game.carPlayer_AVANTO.gameObject.activeSelf);
    }

    [Fact]
    public void TrailersSwitchAndTheBrowsedOneIsBoughtAndAttached()
    {
        var scene = Start(6000);
        var game = scene.Get<Game>();
        var car = scene.Get<CarControl>();
        Play("UI.SwitchTrailer true");
        // One switch shows the TrailerVoice in place of the open trailer and sets it as the car's
        // prefab type.
        Assert.True(game.trailerVoice.activeSelf);
        Assert.False(game.trailerOpen.activeSelf);
        Assert.Equal("TrailerVoice", car.params1.prefabType);

        Play("UI.SwitchTrailer true", "UI.ByCarAndTrailerConfirm false", "UI.SelectTrailer");
        // The second switch browses the TrailerRef; buying it costs 5000 (6000 → 1000), attaches
        // it to the car's connector and shows the next trailer price, 10000.
        Assert.Equal(1000, Coins(scene));
        Assert.True(game.trailerRef.activeSelf);
        Assert.False(game.trailerVoice.activeSelf);
        Assert.Same(game.trailerRef, car.GetComponent<ConnectorPointWheel>().connectorBody.gameObject);
        Assert.Equal("10000", Label("Canvas/trailerByButton/price/Text").text);
        Assert.Contains("Canvas/trailerStats/TrailerRef: TrailerRef", Play("screen"));

        scene = Restart();
        // After the restart the TrailerRef is still purchased, attached and priced, and switching
        // back selects the TrailerVoice.
        Assert.True(scene.Container.Resolve<IWorldModel>().IsPurchased("TrailerRef"));
        Assert.Equal(10000, scene.Get<CarControl>().PriceOfTrailerCurrent);
        Assert.Equal("TrailerRef", scene.Get<CarControl>().params1.prefabType);
        Assert.True(scene.Get<Game>().trailerRef.activeSelf);
        Assert.False(scene.Get<Game>().trailerOpen.activeSelf);
        Play("UI.SwitchTrailer false");
        Assert.Equal("TrailerVoice", scene.Get<CarControl>().params1.prefabType);
        Assert.DoesNotContain("Exception", Log);
    }
}
