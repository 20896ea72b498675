using System;
using System.Collections.Generic;
using System.Linq;
using com.telrovex.debug;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

/// <summary>
/// Map factory; injected console and zoom come from Zenject, cargo lists from the Inspector.
/// </summary>
public class Factory : MonoBehaviour
{
    [Inject] private IDebugConsole _console;
    [Inject] private IMapZoom _mapZoom;

    [SerializeField]
    private GameObject[] _helpButtons;
    public GameObject[] import;
    public GameObject[] export;
    public GameObject[] buildingImport;
    public GameObject[] buildingComponents;
    public Button buildButton;
    public GameObject buildPanel;
    /// <summary>
    /// Import prices used while running; ImportBuildingPrices holds those needed to build.
    /// </summary>
    public List<CargoImportPrice> ImportPrices;
    public List<CargoImportPrice> ImportBuildingPrices;
    /// <summary>
    /// Marks that both price lists were filled once, so they are not rebuilt.
    /// </summary>
    private bool arePriceListsSet;
    private string _factoryBuildKey;

    /// <summary>
    /// Returns null, so any key built from it is null.
    /// </summary>
    private string FactoryBuildKey => null;

    public void StartGame() { }

    private void OnEnable() { }

    private void OnDisable() { }

    public Dictionary<string, int> GetBuildImportResources() => null;

    public Dictionary<string, int> GetImportResources() => null;

    /// <summary>
    /// Shared body of the two public getters; the flag picks build-time or running imports.
    /// </summary>
    private Dictionary<string, int> GetImportResourcesInternal(bool useBuildResources) => null;

    /// <summary>
    /// Has no setter, so it stays false.
    /// </summary>
    public bool IsBuilt { get; }

    private void OnConsoleCommand(CommandModel cmd) { }

    public void AddCargos(string name, int quantity) { }


    private void GetImportPrices(List<CargoImportPrice> importPriceList, GameObject[] importCargos) { }

    /// <summary>
    /// IDs the factory is found by: its own and its world location's (empty means any).
    /// </summary>
    public string ID;
    public string LocationID;

    /// <summary>
    /// The minerals the factory holds, each with the amount of it that fills the factory.
    /// </summary>
    public Mineral[] Minerals = new Mineral[0];

    /// <summary>
    /// The minerals loaded right now; CheckFactoryLoad keeps it within Capacity and saves it as
    /// StoredMinerals.
    /// </summary>
    public int LoadedAmount { get; set; }

    public int Capacity => Minerals == null ? 0 : Minerals.Sum(m => m.amount);

    /// <summary>
    /// Minerals kept in the factory, saved in PlayerPrefs.
    /// </summary>
    public int StoredMinerals
    {
        get => PlayerPrefs.GetInt(StoredMineralsKey);
        set => PlayerPrefs.SetInt(StoredMineralsKey, Mathf.Max(0, value));
    }

    /// <summary>
    /// Set when filling has to stop: the factory is full or filling was given up.
    /// </summary>
    public bool StopFilling { get; set; }

    private string StoredMineralsKey => "StoredMinerals" + LocationID + "_" + ID;

    public void CheckFactoryLoad()
    {
        LoadedAmount = Mathf.Clamp(LoadedAmount, 0, Capacity);
        StoredMinerals = LoadedAmount;
        StopFilling = LoadedAmount >= Capacity;
    }

    [Serializable]
    public class Mineral
    {
        public int amount;
        public MineralData mineralData;
    }

    [Serializable]
    public class MineralData
    {
        public string cargoName;
        public Sprite iconCargo;
        /// <summary>
        /// Store product that sells this mineral.
        /// </summary>
        public string storeID;
        public int coinPrice;
    }
}
