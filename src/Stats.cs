using System.Linq;
using UnityEngine;

/// <summary>
/// A car's own numbers: its money, tyre state and upgrade levels, and estimates made from them.
/// Each upgrade level adds 10% to what it improves: speed the top speed, engine power the boost,
/// fuel the tank.
/// </summary>
public class Stats : MonoBehaviour
{
    private const float LEVEL_BONUS = 0.1f;

    public int money;
    public WheelStats currentWheelStats = new WheelStats();
    private int _enginePowerLvl;
    private int _baseMaxSpeed = -1;
    private float _baseMaxBoost;

    /// <summary>
    /// The car's name, the prefix of its saved keys.
    /// </summary>
    public string GetName() => gameObject.name;

    public void AddMoney(int amount)
    {
        money += amount;
    }

    /// <summary>
    /// What the garage saved for this car comes back at its start: upgrades, paint, the bought disk
    /// on show, the next trailer's price, the wheel drive bought and the trailer.
    /// </summary>
    private void Start()
    {
        CarControl car = GetComponent<CarControl>();
        CarData data = new CarData(GetName());
        SetCarUpgrades(data);
        GetComponent<Renderer>().material.color = data.Color;
        GetComponent<CarColor>().SwitchColor(data.Color);
        int disk = SaveLoad.GetInt(GetName() + "Disk");
        if (SaveLoad.GetInt(GetName() + new[] { "Disc", "DiskPolish", "DiskTwoColor" }[disk]) == 1)
            foreach (CarControl.WheelModels models in car.fourthWheelModels)
            {
                models.diskModel.SetActive(disk == (int)DiskModel.Kind.DiskModel);
                models.DiskPolishingModel.SetActive(disk == (int)DiskModel.Kind.DiskPolishing);
                models.DiskTwoColorModel.SetActive(disk == (int)DiskModel.Kind.DiskTwoColor);
            }
        if (PlayerPrefs.HasKey(GetName() + "moneyTrailer"))
            car.PriceOfTrailerCurrent = SaveLoad.GetInt(GetName() + "moneyTrailer");
        if (SaveLoad.GetInt(GetName() + "wheelDrive") > 0)
            car.wheelModification = CarControl.WheelModification.Parket;
        // The trailer it pulled is hitched and shown in place of the one it was built with.
        string trailer = PlayerPrefs.GetString(GetName() + "prefabType", car.params1.prefabType);
        Trailer saved = FindObjectsOfType<Trailer>(true).FirstOrDefault(t => t.name == trailer);
        if (saved != null && trailer != car.params1.prefabType)
        {
            GetComponent<EnableObjectsWithTag>().EnableObjectsWithTagMethod(car.params1.prefabType);
            saved.gameObject.SetActive(true);
            car.params1.prefabType = trailer;
            GetComponent<ConnectorPointWheel>().connectorBody = saved.GetComponent<Rigidbody2D>();
        }
    }

    /// <summary>
    /// Applies the levels to the car, over the values it was built with.
    /// </summary>
    public void SetCarUpgrades(CarData data)
    {
        CarControl car = GetComponent<CarControl>();
        if (_baseMaxSpeed < 0)
        {
            _baseMaxSpeed = car.carState.maxSpeed;
            _baseMaxBoost = car.maxBoost;
        }
        _enginePowerLvl = data.EnginePowerLvl;
        car.carState.speedLvl = data.SpeedLvl;
        car.carState.torqueLvl = data.EnginePowerLvl;
        car.carState.fuelLvl = data.FuelLvl;
        car.carState.maxSpeed = Mathf.RoundToInt(_baseMaxSpeed * (1f + data.SpeedLvl * LEVEL_BONUS));
        car.maxBoost = _baseMaxBoost * (1f + data.EnginePowerLvl * LEVEL_BONUS);
        car.fuelTankVolume = car.carState.maxFuel * (1f + data.FuelLvl * LEVEL_BONUS);
    }

    /// <summary>
    /// Boost of the engine with its power upgrades over the car's mass.
    /// </summary>
    public float GetEstimateCurAccel(CarControl car)
    {
        return car.maxBoost / Mathf.Max(1f, car.carMass);
    }

    /// <summary>
    /// Fuel burnt a second: more engine power burns more.
    /// </summary>
    public float GetEstimateFuelRate(CarControl car)
    {
        return car.carState.fuelConsumption * (1f + _enginePowerLvl * LEVEL_BONUS);
    }
}
