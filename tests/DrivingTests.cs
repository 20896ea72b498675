/*
 * Checks the truck side of the built scene: gear, pedal and brake on the wheel joint motors, fuel
 * and refuelling, motor heat and repair, the dump body and its load, trailers, suspension and
 * wheel drive. Each test calls Build, which puts a new scene into _scene, so the Car, Joint and
 * Model helpers always read from the scene built last. Commands passed to Play run in order, and
 * waits advance the game clock, so an assert placed after a wait sees the state at that time.
 * Restarts go through EngineLoop.ApplicationQuit followed by another Build, which checks what is
 * kept between runs.
 */
using UnityEngine;
using Xunit;

// J4-J9: driving, fuel, the motor, the dump body and its load, suspension, through the scene as the example builds it.
public class DrivingTests : SceneTest
{
    TruckersScene _scene;
    /// <summary>
    /// Read on each access, so it follows _scene after every Build.
    /// </summary>
    CarControl Car => _scene.Get<CarControl>();
    /// <summary>
    /// Index 0 is the driven joint in these checks; index 1 only gets a motor once wheel drive is
    /// switched on.
    /// </summary>
    WheelJoint2D Joint(int i) => Car.wheelControl.wheelsJoints[i];
    IWorldModel Model => _scene.Container.Resolve<IWorldModel>();

    void Build() => _scene = TruckersScene.Build();

    [Fact]
    public void GearAndPedalDriveTheWheelsAndTheDashboard()
    {
        Build();
        // With power on and full pedal, the first joint motor runs at speed 800 after half a
        // second.
        Play("UI.Play", "UI.PowerButton true", "UI.MaxPower true", "wait 0.5");
        Assert.Equal(800f, Joint(0).motor.motorSpeed);
        // A gear slider value of 2 shows as gear 3; at that gear only joint 0 is driven, at speed
        // 900 with torque 1000, the speedometer reads above zero and fuel falls below 100.
        Play("set gearSlider 2", "wait 0.5", "place Jeep 5 0", "wait 0.5");
        Assert.Equal(3, Car.curGear);
        Assert.Equal("3", Label("Canvas/gearText").text);
        Assert.True(Joint(0).useMotor);
        Assert.False(Joint(1).useMotor);
        Assert.Equal(900f, Joint(0).motor.motorSpeed);
        Assert.Equal(1000f, Joint(0).motor.maxMotorTorque);
        Assert.True(int.Parse(Label("Canvas/speedometrArrow/speedText").text) > 0);
        Assert.True(Car.CurFuel < 100f);

        // Turning on ABS and releasing the pedal sets breakDrive and reverses the motor to -900
        // with torque 100; after 8 s the drive is 0 and the motor stops.
        Play("UI.ABSControl true", "UI.MaxPower false", "wait 0.1");
        Assert.True(Car.breakDrive);
        Assert.Equal(-900f, Joint(0).motor.motorSpeed);
        Assert.Equal(100f, Joint(0).motor.maxMotorTorque);
        Play("wait 8");
        Assert.Equal(0, Car.curDrive);
        Assert.Equal(0f, Joint(0).motor.motorSpeed);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void AutomaticGearDrivesAtTheAutoSpeed()
    {
        Build();
        Car.engineSound = null; // a car prefab without an engine sound
        Play("UI.Play", "UI.AutoDriveBreakButton false", "UI.MaxPower true", "wait 0.5");
        // Releasing the auto brake puts the car in gear 7, shown as "A", and the motor runs at
        // 700.
        Assert.Equal(7, Car.curGear);
        Assert.Equal("A", Label("Canvas/gearText").text);
        Assert.Equal(700f, Joint(0).motor.motorSpeed);
        Assert.DoesNotContain("Exception", Log);
    }

    [Fact]
    public void DryTankShowsTheRefuelPanelAndCoinsFillIt()
    {
        Build();
        var ui = _scene.Get<UI>();
        // Half a unit of fuel runs out within the 2 s wait: the car becomes Dead, the fuel panel
        // opens and the motor stops.
        Car.CurFuel = 0.5f;
        Play("UI.Play", "UI.PowerButton true", "UI.MaxPower true", "wait 2");
        Assert.Equal(CarControl.CarState.Dead, Car.state);
        Assert.True(ui.FuelPanel.activeSelf);
        Assert.Equal(0f, Joint(0).motor.motorSpeed);

        // Buying fuel with no coins leaves the tank empty; with 100 coins the purchase costs 30
        // (100 → 70), fills the tank to 100, closes the panel and revives the car.
        Play("UI.MaxPower false", "CargoControl.ByFuel null");
        Assert.Equal(0f, Car.CurFuel);
        Model.AddCoins(100);
        Play("CargoControl.ByFuel null");
        Assert.Equal(70, Model.Coins);
        Assert.Equal(100f, Car.CurFuel);
        Assert.False(ui.FuelPanel.activeSelf);
        Assert.Equal(CarControl.CarState.Alive, Car.state);
    }

    [Fact]
    public void TankGrowsWithItsUpgradeAndRefillsByAdOrAtTheGasStation()
    {
        // Fuel level 2 is saved before Build, so the car starts with a tank of 120.
        PlayerPrefs.SetInt("JeepFuelLvl", 2);
        Build();
        Assert.Equal(120f, Car.fuelTankVolume, 3);
        Car.CurFuel = 1f;
        // The ad refill fills the tank to its full volume after the 1 s wait and logs
        // fuel_via_ads.
        Play("CargoControl.AdsFuel", "wait 1");
        Assert.Equal(Car.fuelTankVolume, Car.CurFuel);
        Assert.Contains("fuel_via_ads", Log);

        Car.CurFuel = 1f;
        Model.AddCoins(30);
        // At the gas station 30 coins buy a full tank (30 → 0); the tank level goes to 1, pump
        // gas1 hides and gas2 shows.
        Play("CargoControl.ByFuelGas GasStation/gas1");
        Assert.Equal(Car.fuelTankVolume, Car.CurFuel);
        Assert.Equal(0, Model.Coins);
        Assert.Equal(1, VarInfo.varinfo.gasTankLevel);
        var station = GameObject.Find("GasStation").transform;
        Assert.False(station.Find("gas1").gameObject.activeSelf);
        Assert.True(station.Find("gas2").gameObject.activeSelf);
    }

    [Fact]
    public void FullPowerOverheatsAndBreaksTheMotorAndMoneyRepairsIt()
    {
        Build();
        var ui = _scene.Get<UI>();
        // At full power for 31 s, heat reaches 1, the motor breaks, the lamp and the broken panel
        // show and the motor stops.
        Play("UI.Play", "UI.PowerButton true", "UI.MaxPower true", "wait 31");
        Assert.True(Car.isMotorBroken);
        Assert.Equal(1f, ui.heat);
        Assert.True(ui.heatLamp.enabled);
        Assert.True(ui.motorBrokenPanel.activeSelf);
        Assert.Equal(0f, Joint(0).motor.motorSpeed);

        // The first repair with no coins fails; after adding 150 the repair costs 100 (150 → 50)
        // and resets heat to 0.
        Play("UIMotorRepairment.OnRepairByMoney");
        Assert.True(Car.isMotorBroken);
        Model.AddCoins(150);
        Play("UIMotorRepairment.OnRepairByMoney");
        Assert.Equal(50, Model.Coins);
        Assert.False(Car.isMotorBroken);
        Assert.False(ui.motorBrokenPanel.activeSelf);
        Assert.Equal(0f, ui.heat);
    }

    [Fact]
    public void BrokenMotorIsRepairedByAnAdOrAfterTheGarageTimer()
    {
        Build();
        Car.isMotorBroken = true;
        // An ad repair takes effect after the 1 s wait and logs engine_repair_ad.
        Play("UIMotorRepairment.OnRepairByAds", "wait 1");
        Assert.False(Car.isMotorBroken);
        Assert.Contains("engine_repair_ad", Log);

        Car.isMotorBroken = true;
        // The garage timer reads 00:58 after 2 s, so it counts down a minute; the motor is still
        // broken then and repaired once the extra 62 s have passed.
        Play("UIMotorRepairment.OnRepairInGarage", "wait 2");
        Assert.Equal("00:58", Label("Canvas/motorRepairTimer").text);
        Assert.True(Car.isMotorBroken);
        Play("wait 62");
        Assert.False(Car.isMotorBroken);
    }

    [Fact]
    public void CargoInTheBodyShowsItsMassAndTheBodyTipsWithItsDoor()
    {
        Build();
        var ui = _scene.Get<UI>();
        var body = _scene.Get<BodyControl>();
        // A cargo of weight 600 in the body shows 3600 in the mass label, 600 more than the 3000
        // shown once the cargo is released below; the max label reads 1000, so no overload is
        // shown.
        Play("UI.Play", "send Jeep/Body OnTriggerEnter2D Jeep/Body/cargoArea", "place Cargo/resource_1 0 0", "wait 0.5");
        Assert.Equal(600, body.curMass);
        Assert.Equal("3600", Label("Canvas/curMass").text);
        Assert.Equal("1000", Label("Canvas/maxMass").text);
        Assert.False(ui.overMassOn.activeSelf);

        // Raising the body drives its motor at 1.5 with torque 1000000 and powers the door;
        // lowering it reverses the speed and turns the door motor off. LightOnOff switches the
        // lights off.
        Play("UI.BodyUp true", "Jeep/Body:BodyControl.LightOnOff");
        Assert.Equal(1.5f, body.body.motor.motorSpeed);
        Assert.Equal(1000000f, body.body.motor.maxMotorTorque);
        Assert.True(body.bodyDor.useMotor);
        Assert.False(body.lights.gameObject.activeSelf);
        Play("UI.BodyUp false");
        Assert.Equal(-1.5f, body.body.motor.motorSpeed);
        Assert.False(body.bodyDor.useMotor);
    }

    [Fact]
    public void CargoEnteringATrailerMovesIntoItAndSetsItsSliderAndTorque()
    {
        Build();
        var trailer = GameObject.Find("TrailerOpen").GetComponent<BodyControllForTrailer>();
        var cargo = GameObject.Find("Cargo/resource_1");
        // The cargo that enters is reparented under the trailer's cargo trigger, the trailer
        // slider goes to 10 and the motor torque to 1000.
        Play("send TrailerOpen OnTriggerEnter2D Cargo/resource_1");
        Assert.Same(trailer.triggerForCargoParent.transform, cargo.transform.parent);
        Assert.Equal(10f, _scene.Get<UI>().trailerSlider.value);
        Assert.Equal(1000f, trailer.jointMotor.maxMotorTorque);
        trailer.GetComponent<TrailerState>().maxMass = 5;
        // Torque follows maxMass on the next update: a maxMass of 5 gives 5000.
        Play("TrailerOpen:BodyControllForTrailer.CargoParentUpdate");
        Assert.Equal(5000f, trailer.jointMotor.maxMotorTorque);
    }

    [Fact]
    public void OverMassShowsAndClearsWithTheLoad()
    {
        Build();
        var ui = _scene.Get<UI>();
        var body = _scene.Get<BodyControl>();
        // A weight of 1200 is above the 1000 limit, so raising the body shows the overload and
        // sets the body torque to 200000.
        GameObject.Find("Cargo/resource_1").GetComponent<CargoState>().weight = 1200;
        Play("UI.Play", "send Jeep/Body OnTriggerEnter2D Jeep/Body/cargoArea", "place Cargo/resource_1 0 0", "wait 0.5", "UI.BodyUp true");
        Assert.True(ui.overMassOn.activeSelf);
        Assert.Equal(200000f, body.body.motor.maxMotorTorque);
        // Releasing the cargo constraints hides the overload, shows the normal indicator and drops
        // the label back to 3000.
        body.StaticCargo(RigidbodyConstraints2D.None);
        Assert.False(ui.overMassOn.activeSelf);
        Assert.True(ui.overMassOff.activeSelf);
        Assert.Equal("3000", Label("Canvas/curMass").text);
    }

    [Fact]
    public void LoadIsKeptForTheMapAndRestoredAfterARestart()
    {
        Build();
        Play("UI.Play", "send Jeep/Body OnTriggerEnter2D Jeep/Body/cargoArea", "place Cargo/resource_1 0 0", "wait 0.5");
        EngineLoop.ApplicationQuit();
        // The load is saved under the Garage map key on quit, and it is unchanged after a second
        // quit, so restoring it does not add it twice.
        Assert.Equal("resource_1:600;resource_1;", PlayerPrefs.GetString("cargos_for_scene_Garage"));

        Build();
        // After the restart the load is back: mass 600, the cargo marked as taken and the label at
        // 3600.
        Assert.Equal(600, _scene.Get<BodyControl>().curMass);
        Assert.True(GameObject.Find("Cargo/resource_1").GetComponent<CargoState>().isTaken);
        Assert.Equal("3600", Label("Canvas/curMass").text);
        EngineLoop.ApplicationQuit();
        Assert.Equal("resource_1:600;resource_1;", PlayerPrefs.GetString("cargos_for_scene_Garage"));
    }

    [Fact]
    public void SuspensionSettingsReachTheJointsAndWheelDriveIsBoughtPerCar()
    {
        Build();
        // After the standard and custom suspension settings, joint 0 has frequency 4, joint 3 has
        // angle 0.8, the rear slider is 0.8 and the damping value 4 is stored for the Jeep.
        Play("UI.Play", "UI.SetStandartSusSettings", "UI.SetSusSettings", "wait 1");
        Assert.Equal(4f, Joint(0).suspension.frequency);
        Assert.Equal(0.8f, Joint(3).suspension.angle);
        Assert.Equal(0.8f, _scene.Get<UI>().BwheelSusLevelSlider.value);
        Assert.Equal(4f, PlayerPrefs.GetFloat("JeepwheelDampingRatioESPS"));

        // Switching on full wheel drive buys it, stores the Jeep flag and powers joint 1;
        // switching it off stops joint 1 and leaves the Parket modification.
        Play("UI.SwitchWheelDriveFull true", "wait 0.1");
        Assert.True(Model.IsPurchased("jeep_wheel_drive"));
        Assert.Equal(1, PlayerPrefs.GetInt("JeepwheelDrive"));
        Assert.True(Joint(1).useMotor);
        Play("UI.SwitchWheelDriveFull false", "wait 0.1");
        Assert.False(Joint(1).useMotor);
        Assert.Equal(CarControl.WheelModification.Parket, Car.wheelModification);
    }

    [Fact]
    public void WheelDriveBoughtSwitchesAfterARestart()
    {
        Build();
        Play("UI.Play", "UI.SwitchWheelDriveFull true");
        EngineLoop.ApplicationQuit();
        Build();
        // Once bought, wheel drive switches on again after a restart.
        Play("UI.Play", "UI.SwitchWheelDriveFull true", "wait 0.1");
        Assert.True(Joint(1).useMotor);
    }
}
