using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A car's shop figures as configured.
/// </summary>
[Serializable]
public class ShopCarData
{
    public string _carId;
    public string _modelName;
    /// <summary>
    /// In-app product id, "prefix_icon..." : its second '_' part names the slot's icon.
    /// </summary>
    public string _purchaseID;
    public int _stars;
    public float _absoluteMaxSpeed;
    public float _acceleration;
    public float _control;
    public float _support;
    public float _shockResistance;
}

public interface ITruckerConfig
{
    ShopCarData GetCarConfig(string carId);

    /// <summary>
    /// Localization key of the model's display name.
    /// </summary>
    string CarModel2Name(string modelName);
}

/// <summary>
/// The cars' shop config, loaded from the resources config (RESOURCE, JSON array under "cars") when it ships.
/// </summary>
public class TruckerConfigHelper : ITruckerConfig
{
    public const string RESOURCE = "Data/shop_cars";

    private static TruckerConfigHelper _instance;

    [Serializable]
    private class Config
    {
        public List<ShopCarData> cars = new List<ShopCarData>();
    }

    private Config _config = new Config();

    public static ITruckerConfig ConfigHelper
    {
        get
        {
            if (_instance != null) return _instance;
            _instance = new TruckerConfigHelper();
            var asset = Resources.Load<TextAsset>(RESOURCE);
            if (asset != null) JsonUtility.FromJsonOverwrite(asset.text, _instance._config);
            return _instance;
        }
    }

    // A car without a config gets one that only names it.
    public ShopCarData GetCarConfig(string carId) =>
        _config.cars.FirstOrDefault(c => c._carId == carId) ?? new ShopCarData { _carId = carId, _modelName = carId };

    public string CarModel2Name(string modelName) => "car." + modelName;
}
