// The Driving part of the scene: what each car's prefab holds for driving (its numbers, engine sound, the
// wheel the rev counter reads, the dump body with its joint, door joint, lights and cargo area), the
// dashboard's speed text, the gear slider's event, the motor repair panel, a gas station and a loose cargo;
// each trailer's mass limit, torques and the cargo place's own sprite (which its mass count leaves out).
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public sealed partial class TruckersScene
{
    partial void FitDriving(GameObject car, CarControl control)
    {
        var state = control.carState;
        state.maxSpeed = 120;
        state.maxFuel = state.fuelStandart = 100;
        state.fuelConsumption = 1;
        control.maxBoost = 800;
        control.speedAutoDrive = 700;
        control.powerAutoDrive = 1;
        control.carMass = 3000;
        control.wheelControl.backPower = 900;
        control.engineSound = Child(control, "engineSound").gameObject.AddComponent<AudioSource>();
        // The rev counter reads the motor's turns: the car has no front wheel sensor of its own.
        control.frontWSCol1 = control.wheelControl.wheelsJoints[0].GetComponent<Wheel>();
        control.frontWSCol1.enabled = false;

        var body = car.transform.Find("Body").GetComponent<BodyControl>();
        body.gameObject.AddComponent<Rigidbody2D>();
        body.mainBodyControl = true;
        body.maxMass = 1000;
        body.standardMassTorque = 1000000;
        body.overMassTorque = 200000;
        body.body = Child(body, "body").gameObject.AddComponent<HingeJoint2D>();
        body.body.useMotor = true;
        body.bodyDor = Child(body, "door").gameObject.AddComponent<HingeJoint2D>();
        body.lights = Child(body, "lights");
        var area = Child(body, "cargoArea").gameObject;
        area.tag = "TriggerForCargo";
        area.AddComponent<BoxCollider2D>().size = new Vector2(4, 2);
    }

    partial void BuildDriving(List<GameObject> roots)
    {
        Place(roots, "Canvas/motorRepairment", typeof(UIMotorRepairment));
        var station = Place(roots, "GasStation", typeof(GasStation)).GetComponent<GasStation>();
        station.gasButtons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var gas = station.gasButtons[i] = Place(roots, "GasStation/gas" + i);
            gas.AddComponent<Button>().onClick.AddListener(() => Get<CargoControl>().ByFuelGas(gas));
        }
        var cargo = Place(roots, "Cargo/resource_1");
        cargo.tag = "TriggerForCargo";
        cargo.AddComponent<Rigidbody2D>();
        cargo.AddComponent<BoxCollider2D>();
        cargo.AddComponent<CargoState>().weight = 600;
        cargo.transform.position = new Vector3(30, 0);
    }

    partial void FinishDriving()
    {
        var ui = Get<UI>();
        ui.gearSlider.maxValue = 6;
        ui.gearSlider.onValueChanged.AddListener(_ => ui.Gear(ui.gearSlider));
        Child(ui.speedometrArrow, "speedText").gameObject.AddComponent<Text>();
        ui.FuelPanel.SetActive(false);
        var repair = Get<UIMotorRepairment>();
        SetField(repair, "_roadMotorBrokenPanel", ui.motorBrokenPanel);
        SetField(repair, "_upgradeButtons", ui.upgradeButtons);
        SetField(repair, "motorRepairTimer", ui.motorRepairTimer);
        ui.trailerSlider.maxValue = 100;
        foreach (var trailer in Object.FindObjectsOfType<BodyControllForTrailer>(true))
        {
            trailer.GetComponent<TrailerState>().maxMass = 30;
            trailer.standardMassTorque = 1000;
            trailer.overMassTorque = 5000;
            Child(trailer.triggerForCargoParent, "sprite");
        }
    }
}
