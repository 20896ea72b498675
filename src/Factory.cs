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
    /// The PlayerPrefs key that IsBuilt is kept under; the cargo the factory holds is kept under it plus the cargo's name.
    /// </summary>
    private string FactoryBuildKey => _factoryBuildKey ??= "FactoryBuild" + LocationID + "_" + ID;

    /// <summary>
    /// Fills the price lists once, then shows the factory built or waiting to be built.
    /// </summary>
    public void StartGame()
    {
        if (!arePriceListsSet)
        {
            GetImportPrices(ImportPrices, import);
            GetImportPrices(ImportBuildingPrices, buildingImport);
            arePriceListsSet = true;
        }
        buildPanel.SetActive(!IsBuilt);
        foreach (var component in buildingComponents)
            component.SetActive(IsBuilt);
        foreach (var button in _helpButtons)
            button.SetActive(!IsBuilt);
    }

    private void OnEnable() => _console.OnCommand += OnConsoleCommand;

    private void OnDisable() => _console.OnCommand -= OnConsoleCommand;

    public Dictionary<string, int> GetBuildImportResources() => GetImportResourcesInternal(true);

    public Dictionary<string, int> GetImportResources() => GetImportResourcesInternal(false);

    /// <summary>
    /// Shared body of the two public getters; the flag picks build-time or running imports. Each cargo name
    /// maps to how many of it the list holds: what one round of work, or the building, takes.
    /// </summary>
    private Dictionary<string, int> GetImportResourcesInternal(bool useBuildResources) =>
        (useBuildResources ? buildingImport : import).GroupBy(c => c.name).ToDictionary(g => g.Key, g => g.Count());

    /// <summary>
    /// Kept in PlayerPrefs under FactoryBuildKey.
    /// </summary>
    public bool IsBuilt
    {
        get => PlayerPrefs.GetInt(FactoryBuildKey) == 1;
        set => PlayerPrefs.SetInt(FactoryBuildKey, value ? 1 : 0);
    }

    /// <summary>
    /// The console's "factory_cargo ID NAME COUNT" adds cargo to the factory with that ID; its input cell sends
    /// them as one argument.
    /// </summary>
    private void OnConsoleCommand(CommandModel cmd)
    {
        cmd = new CommandModel(cmd.Name, string.Join(" ", cmd.Parameters).Split(' ', StringSplitOptions.RemoveEmptyEntries));
        if (cmd.Name == "factory_cargo" && cmd.GetString("0") == ID)
            AddCargos(cmd.GetString("1"), cmd.GetInt("2"));
    }

    /// <summary>
    /// How many of the named cargo the factory holds.
    /// </summary>
    public int GetCargoCount(string name) => PlayerPrefs.GetInt(FactoryBuildKey + "_" + name);

    public void AddCargos(string name, int quantity) =>
        PlayerPrefs.SetInt(FactoryBuildKey + "_" + name, GetCargoCount(name) + quantity);

    /// <summary>
    /// One price a cargo name, from the cargo's CargoState.
    /// </summary>
    private void GetImportPrices(List<CargoImportPrice> importPriceList, GameObject[] importCargos)
    {
        foreach (var cargo in importCargos)
            if (cargo.GetComponent<CargoState>() is CargoState state && importPriceList.All(p => p.cargoName != cargo.name))
                importPriceList.Add(new CargoImportPrice { cargoName = cargo.name, cargoPrice = state.price });
    }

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
    /// The minerals loaded right now: those kept as StoredMinerals (a mining may add to them);
    /// CheckFactoryLoad keeps it within Capacity.
    /// </summary>
    public int LoadedAmount { get => StoredMinerals; set => StoredMinerals = value; }

    public int Capacity => Minerals == null ? 0 : Minerals.Sum(m => m.amount);

    /// <summary>
    /// Minerals kept in the factory, saved in PlayerPrefs.
    /// </summary>
    public int StoredMinerals
    {
        get => PlayerPrefs.GetInt(StoredMineralsKey);
        set => PlayerPrefs.SetInt(StoredMineralsKey, value);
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
