using System.Collections.Generic;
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
}
