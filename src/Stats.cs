using UnityEngine;

/// <summary>
/// A car's own numbers: its money, tyre state and upgrade levels, and estimates made from them.
/// Each upgrade level adds 10% to what it improves.
/// </summary>
public class Stats : MonoBehaviour
{
    private const float LEVEL_BONUS = 0.1f;

    public int money;
    public WheelStats currentWheelStats = new WheelStats();
    private int _enginePowerLvl;

    /// <summary>
    /// The car's name, the prefix of its saved keys.
    /// </summary>
    public string GetName() => gameObject.name;

    public void AddMoney(int amount)
    {
        money += amount;
    }

    public void SetCarUpgrades(CarData data)
    {
        _enginePowerLvl = data.EnginePowerLvl;
    }

    /// <summary>
    /// Boost of the engine with its power upgrades over the car's mass.
    /// </summary>
    public float GetEstimateCurAccel(CarControl car)
    {
        return car.maxBoost * (1f + _enginePowerLvl * LEVEL_BONUS) / Mathf.Max(1f, car.carMass);
    }

    /// <summary>
    /// Fuel burnt a second: more engine power burns more.
    /// </summary>
    public float GetEstimateFuelRate(CarControl car)
    {
        return car.carState.fuelConsumption * (1f + _enginePowerLvl * LEVEL_BONUS);
    }
}
