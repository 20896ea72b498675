using System;
using UnityEngine;
using Zenject;

/// <summary>
/// The part of CarControl the UI and garage call: fuel, motor repair, wheel drive, suspension
/// settings, trailer prices, disks and money.
/// </summary>
public partial class CarControl
{
    /// <summary>
    /// Dead while the motor is broken or the tank is dry.
    /// </summary>
    public enum CarState
    {
        Alive,
        Dead
    }

    /// <summary>
    /// Off: no full drive bought; Parket: bought, driving the front axle; On: all wheels driven.
    /// </summary>
    public enum WheelModification
    {
        Off,
        Parket,
        On
    }

    /// <summary>
    /// The three disk models of one wheel.
    /// </summary>
    [Serializable]
    public class WheelModels
    {
        public GameObject diskModel;
        public GameObject DiskPolishingModel;
        public GameObject DiskTwoColorModel;
    }

    [Serializable]
    public class CarParams
    {
        /// <summary>
        /// Type of the trailer the car pulls, e.g. "TrailerOpen".
        /// </summary>
        public string prefabType;
    }

    [Inject]
    private ITruckerStats _stats;

    private const string FUEL_KEY = "_fuel";

    public CarState state;

    public WheelModification wheelModification;

    /// <summary>
    /// Suspension settings of the car, saved per car by the UI and applied to the wheel joints.
    /// </summary>
    public float CEBalance;
    public float RCBalance;
    public int Fcompress;
    public int Bcompress;
    public int Fdamper;
    public int Bdamper;
    public int wheelSusHigh;
    public int wheelSusLow;
    public float wheelDistance;
    public float BwheelSusLevel;
    public float FwheelSusLevel;
    public float wheelFreqESPS;
    public float wheelDampingRatioESPS;
    public float currentStablByGears;

    public float carMass;
    public float fuelTankVolume;
    public float estimateCurAccel;
    public float estimateFuelRate;

    /// <summary>
    /// Travel of the throttle pedal, 0 to 1.
    /// </summary>
    public float pressWay;

    public Wheel frontWSCol1;
    public WheelModels[] fourthWheelModels;
    public Wheel[] bodyWheels;
    public CarParams params1 = new CarParams();
    public int PriceOfTrailer;
    public int PriceOfTrailerCurrent;
    public bool heatControlCheat;

    private Vector3 defaultPlace;

    /// <summary>
    /// Engine turns from the driven wheels.
    /// </summary>
    public float curRpm => this.wheelControl ? Mathf.Abs(this.wheelControl.WheelRPMMidle()) : 0f;

    private void Awake()
    {
        this.defaultPlace = base.transform.position;
    }

    /// <summary>
    /// Puts the car back where it started, at rest.
    /// </summary>
    public void DefaultPlace()
    {
        base.transform.position = this.defaultPlace;
        this.curSpeed = 0f;
        this.curDrive = 0;
    }

    /// <summary>
    /// Burns this frame's fuel and gives back the power the engine can give: 0 once the tank is dry.
    /// </summary>
    public float Fuel(float power)
    {
        this.curFuel = Mathf.Max(0f, this.curFuel - this.carState.fuelConsumption * Time.deltaTime);
        if (this.curFuel > 0f)
            return power;
        this.state = CarState.Dead;
        return 0f;
    }

    /// <summary>
    /// true fills the tank, false drains it.
    /// </summary>
    public void Fuel(bool fill)
    {
        this.curFuel = fill ? this.fuelTankVolume : 0f;
        this.state = this.curFuel > 0f && !this.isMotorBroken ? CarState.Alive : CarState.Dead;
    }

    /// <summary>
    /// The motor runs again, cold; the panels that show a broken motor are repainted.
    /// </summary>
    public void MotorRepaire()
    {
        this.isMotorBroken = false;
        this._ui.heat = 0f;
        if (this.fire)
            this.fire.gameObject.SetActive(false);
        if (this.curFuel > 0f)
            this.state = CarState.Alive;
        this._subscriptionManager.Trigger(Evt.REPAINT_ADAPTABLES);
    }

    public void WheelDriveFull()
    {
        this.carState.fullWheelDrive = true;
        this.wheelControl.SetWheelMotor(2, this.wheelControl.speedRot, this.maxPower);
    }

    public void WheelDriveFwd()
    {
        this.carState.fullWheelDrive = false;
        this.wheelControl.SetWheelMotor(0, this.wheelControl.speedRot, this.maxPower);
    }

    /// <summary>
    /// Adds money (a negative amount charges it) to the player's balance and to the car's Stats,
    /// and shows it.
    /// </summary>
    public void Money(int money)
    {
        this._stats.Money += money;
        this._ui.Money(money);
    }
}
