/*
 * Drives the built scene through scripted commands and checks the cargo side of the game: tasks,
 * the crane, delivery to the smelter, factory building, import and export, the task timer and
 * jumping between maps. Each test calls TruckersScene.Build first and then reads state back
 * through scene.Get, the IWorldModel from the container, scene object lookups and UI labels. Play
 * runs command strings in the order given and returns text that the screen checks match against.
 * The smelter and panel lookups are done afresh after every build, so they hit the scene that was
 * built last.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// J13-J14: cargo tasks, the crane, delivery and factories, through the scene as the example builds it.
public class CargoTests : SceneTest
{
    /// <summary>
    /// Prefix of a command that sends OnTriggerEnter2D to the ore import's manipulator; the cargo
    /// name appended after it is the object that enters, and these tests treat that as delivering
    /// the cargo.
    /// </summary>
    const string Zone = "send Game/Import/OreImport/Manipulator OnTriggerEnter2D ";

    /// <summary>
    /// A property, not a field, so each read finds the smelter in the scene built last, including
    /// after the rebuild at the end of the factory test.
    /// </summary>
    static Factory Smelter => GameObject.Find("Factories/Smelter").GetComponent<Factory>();

    [Fact]
    public void TaskCargoIsLoadedByTheCraneDeliveredIntoTheFactoryAndPaid()
    {
        var scene = TruckersScene.Build();
        var cargo = scene.Get<CargoControl>();
        Play("UI.Play", "CargoControl.CreateNewTask 0");
        // Task 0 holds two limestone and one Log; the IDs are sorted so the check does not depend
        // on spawn order.
        Assert.Equal(new[] { "limestone", "limestone", "Log" }, cargo.CurrentTask.Cargos.Select(c => c.ID).OrderBy(n => n));
        Assert.Equal(3, cargo.CargoCount);
        Assert.Matches(@"Game/taskUpdateTimer: \d\d:\d\d:\d\d", Play("screen"));

        // Enabling the import button and sliding left sets the first crane motor to speed 2.
        Play("CraneUIController.EnableCraneImportButton", "Crane.CraneSlideLeftRight true");
        Assert.Equal(2f, scene.Get<Crane>().crane1.motor.motorSpeed);
        var picked = cargo.CurrentTask.Cargos[0];
        // Placing the first task cargo under the crane with the clamp open makes it Picked and
        // parents it under the object named "cargo"; closing the clamp in the next step drops it
        // back onto the map with no parent.
        Play($"place \"{picked.name}\" 100 5", "Crane.Clamp false");
        Assert.Equal(CargoStates.Picked, picked.State);
        Assert.Equal("cargo", picked.transform.parent.name);
        Play("Crane.Clamp true", "CraneUIController.DisableCraneImportButton");
        Assert.Equal(CargoStates.OnMap, picked.State);
        Assert.Null(picked.transform.parent);

        Play("CargoControl.OpenFactory Factories/Smelter", "CargoControl.ActivateImportFactory Game/Import/OreImport",
            "CraneUIController.EnableCraneOreImportButton", "CargoControl.ClaimTaskReward Canvas/FactoryPanel/taskReward");
        // The reward is claimed before anything reaches the smelter, so coins stay at 0: the
        // reward waits for the whole task.
        Assert.Equal(0, scene.Container.Resolve<IWorldModel>().Coins);
        // All three task cargos enter the zone and the reward is claimed again: the task count
        // falls from 3 to 0, the smelter counts 2 limestone, and 150 coins show in the money label
        // and on the reward text.
        Play(Zone + "limestone(Clone)", Zone + "limestone(Clone)", Zone + "Log(Clone)", "CargoControl.ClaimTaskReward Canvas/FactoryPanel/taskReward");
        Assert.Equal(0, cargo.CargoCount);
        Assert.Equal(2, Smelter.GetCargoCount("limestone"));
        Assert.Equal("150", Label("Canvas/moneyText").text);
        Assert.Contains("Canvas/FactoryPanel/taskReward/Text: +150", Play("screen"));
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void FactoryIsBuiltOnceItHoldsItsResourcesThenWorksAndExports()
    {
        var scene = TruckersScene.Build();
        string built = null;
        Action<string> onBuilt = id => built = id;
        CargoControl.FactoryBuilt += onBuilt;
        // Building with no resources inside leaves the smelter unbuilt, but opening it still
        // stores "2" as the last opened factory ID.
        Play("UI.Play", "CargoControl.OpenFactory Factories/Smelter", "CargoControl.BuildFactory Canvas/FactoryPanel/reward");
        Assert.False(Smelter.IsBuilt);
        Assert.Equal("2", FactoryPlayerPrefs.LastOpenedFactoryID);

        foreach (var (name, count) in new[] { ("limestone", 2), ("Log", 1), ("copper_ore", 2) })
            Smelter.AddCargos(name, count);
        Play("CargoControl.BuildFactory Canvas/FactoryPanel/reward");
        // The handler is removed before the asserts run, so a failing assert cannot leave it on
        // the static event for later tests.
        CargoControl.FactoryBuilt -= onBuilt;
        // The second build raises FactoryBuilt with the smelter's ID, uses up the limestone and
        // pays 50 coins, which the reward label shows as "50".
        Assert.Equal("2", built);
        Assert.True(Smelter.IsBuilt);
        Assert.Equal(0, Smelter.GetCargoCount("limestone"));
        Assert.Equal("50", Label("Canvas/FactoryPanel/reward").text);
        Assert.Equal(50, scene.Container.Resolve<IWorldModel>().Coins);

        // A built smelter takes copper ore and makes an ingot of each two.
        Play("CargoControl.CreateNewTask 1", "CargoControl.ActivateImportFactory Game/Import/OreImport", Zone + "copper_ore(Clone)");
        // Worked count: two copper ore were added before the build and one more is delivered, and
        // afterwards there is 1 ingot and 1 ore, which fits one pair turned into an ingot and one
        // ore left over.
        Assert.Equal(1, Smelter.GetCargoCount("ingot"));
        Assert.Equal(1, Smelter.GetCargoCount("copper_ore"));

        // The standard export line puts the ingot out on a carrier; the conveyor's factory counts it; it goes back.
        Play("CargoControl.ActivateExportFactory Game/Export/StandartExport", "set Canvas/FactoryPanel/export0 true", "wait 2.5");
        Assert.Equal(0, Smelter.GetCargoCount("ingot"));
        Play("send Game/Import/StandartImport OnTriggerEnter2D \"IE(Clone)\"");
        Assert.Equal("1", Label("Game/stats/standartPutIn/label").text);
        Play("CargoControl.ExportCargoBack");
        Assert.Equal(1, Smelter.GetCargoCount("ingot"));
        Assert.Equal("ingot 1", Label("Canvas/FactoryPanel/export0/Label").text);
        EngineLoop.ApplicationQuit();

        // Rebuilding after ApplicationQuit shows that the built state is kept across a restart.
        TruckersScene.Build();
        Assert.True(Smelter.IsBuilt);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void FactoriesTakeOnlyTheirCargoAndTheRewardWaitsForTheWholeTask()
    {
        var scene = TruckersScene.Build();
        var cargo = scene.Get<CargoControl>();
        Play("UI.Play", "CargoControl.CreateNewTask 1", "CargoControl.OpenFactory Factories/Smelter");
        // The smelter is not built here: copper ore is refused and limestone is taken.
        Play(Zone + "copper_ore(Clone)", Zone + "limestone(Clone)");
        Assert.Equal(0, Smelter.GetCargoCount("copper_ore"));
        Assert.Equal(1, Smelter.GetCargoCount("limestone"));
        Assert.True(Lookup("Game/mapDots/Smelter").activeSelf);
        // A claim with the task still open pays 0, and task 5 gives six cargos.
        Play("CargoControl.ClaimTaskReward Canvas/FactoryPanel/taskReward", "CargoControl.CreateNewTask 5");
        Assert.Equal(0, scene.Container.Resolve<IWorldModel>().Coins);
        Assert.Equal(6, cargo.CurrentTask.Cargos.Count);

        // The task updates at the end of the day it was given on: its cargo goes.
        PlayerPrefs.SetInt("TaskUpdateTimeYear", 2000);
        // With the stored year set far back, the 1.5 s wait reaches the task update: the cargo
        // list empties, the count is 0 and the timer label is blank.
        Play("wait 1.5");
        Assert.Empty(cargo.CurrentTask.Cargos);
        Assert.Equal(0, cargo.CargoCount);
        Assert.Equal("", Label("Game/taskUpdateTimer").text);
    }

    [Fact]
    public void JumpingToAFactoryTakesATokenAndTheCraneReturnsTheTutorialRoute()
    {
        var scene = TruckersScene.Build();
        var model = scene.Container.Resolve<IWorldModel>();
        // The route is set from NewFactory1 to Garage and its length checked as 12 km; the jump
        // without tokens leaves the map on Garage.
        Play("UI.Play", "CargoControl.AircraftPerception NewFactory1 Garage", "CargoControl.RoadLengthCheck", "CargoControl.JumpToFactory");
        Assert.Equal("12 km", Label("Game/jumpPanel/RoadCheckLength").text);
        Assert.Equal("Garage", model.CurWorldMapKey);
        model.AddJumpTokens(1);
        // With one token the jump spends it, moves to NewFactory1, sets factory "0" as current and
        // hides the jump panel.
        Play("CargoControl.JumpToFactory");
        Assert.Equal(0, model.JumpTokens);
        Assert.Equal("NewFactory1", model.CurWorldMapKey);
        Assert.Equal("0", scene.Get<CargoControl>().CurrentFactory.ID);
        Assert.False(Lookup("Game/jumpPanel").activeSelf);

        var crane = scene.Get<CraneUIController>();
        // With ContinueTutorial set, switching the auto crane off clears the flag and moves the
        // map to ReturnDot; the slider motor stays at speed 3 and its body is frozen on every
        // axis.
        crane.ContinueTutorial = true;
        crane.ReturnDot = "Crane";
        Play("CraneUIController.EnableAutoCraneControlButton", "AutoCraneControl.SlideLeftRight 1", "CraneUIController.DisableAutoCraneControlButton");
        Assert.Equal(3f, scene.Get<AutoCraneControl>().sliderJoint1.motor.motorSpeed);
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, scene.Get<AutoCraneControl>().slider1.GetComponent<Rigidbody2D>().constraints);
        Assert.False(crane.ContinueTutorial);
        Assert.Equal("Crane", model.CurWorldMapKey);
        Play("CargoControl.EnterGarage");
        Assert.Equal("Garage", model.CurWorldMapKey);
        Assert.Null(scene.Get<CargoControl>().CurrentFactory);
    }

    /// <summary>
    /// Finds the root object by the text before the first '/', then the rest through
    /// Transform.Find, which also reaches inactive children such as panels that GameObject.Find
    /// would skip; the path needs a '/' and an active root object.
    /// </summary>
    static GameObject Lookup(string path) => GameObject.Find(path.Split('/')[0]).transform.Find(path.Substring(path.IndexOf('/') + 1)).gameObject;
}
