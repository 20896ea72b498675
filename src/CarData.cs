using UnityEngine;

/// <summary>
/// Upgrade levels, money and colour of one car, kept in PlayerPrefs under the car's name, so each
/// change is saved at once.
/// </summary>
public class CarData
{
    public string CarName { get; }

    // The paint, saved by UI.ByColor under the car's name.
    public Color Color { get => SaveLoad.GetColor(CarName + "Color", Color.white); set => SaveLoad.SetColor(CarName + "Color", value); }

    public CarData(string carName)
    {
        CarName = carName;
    }

    private int Get(string field) => PlayerPrefs.GetInt(CarName + field, 0);

    private void Set(string field, int value) => PlayerPrefs.SetInt(CarName + field, value);

    public int SpeedLvl { get => Get("SpeedLvl"); set => Set("SpeedLvl", value); }
    public int EnginePowerLvl { get => Get("EnginePowerLvl"); set => Set("EnginePowerLvl", value); }
    public int PickLvl { get => Get("PickLvl"); set => Set("PickLvl", value); }
    public int RecoveryLvl { get => Get("RecoveryLvl"); set => Set("RecoveryLvl", value); }
    public int TireGripLvl { get => Get("TireGripLvl"); set => Set("TireGripLvl", value); }
    public int QualitySuspensionLvl { get => Get("QualitySuspensionLvl"); set => Set("QualitySuspensionLvl", value); }
    public int DampingLvl { get => Get("DampingLvl"); set => Set("DampingLvl", value); }
    public int SuspensionTravelLvl { get => Get("SuspensionTravelLvl"); set => Set("SuspensionTravelLvl", value); }
    public int FuelLvl { get => Get("FuelLvl"); set => Set("FuelLvl", value); }
    public int Money { get => Get("Money"); set => Set("Money", value); }

    // The level of one of the nine upgrades (upgradeSpeed .. upgradeFuel).
    public int Lvl(Game.Upgrade upgrade) => Get(upgrade.ToString().Substring("upgrade".Length) + "Lvl");
}
