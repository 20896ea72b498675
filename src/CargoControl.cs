using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using com.telrovex.debug;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class CargoControl : MonoBehaviour, ICargoControl, ICargosInGameProvider, IFactoryProvider {
    /// <summary>
    /// NONE means neither loading nor unloading is active; EXPORT and IMPORT select the direction
    /// cargo moves at a factory.
    /// </summary>
    public enum ShipmentType {
        NONE,
        EXPORT,
        IMPORT
    }
    
    /// <summary>
    /// Read-only to other classes; only this controller assigns the backing field, and since it is
    /// static it is shared by every instance.
    /// </summary>
    public static CargoControl.ShipmentType SHIPMENT {
        get => _shipment;
    }
    
    public Factory CurrentFactory {
        // Yields null when no factory is currently selected, so callers have to handle null rather
        // than relying on an empty factory.
        get => this.curFactory != null ? this.curFactory.factory : null;
    }
    
    /// <summary>
    /// Static events start with an empty delegate, so they can be invoked without a null check even
    /// when nothing is subscribed.
    /// </summary>
    public static System.Action<string, string, int> BuildingCargoAssigned = delegate { };
    
    private static CargoControl.ShipmentType _shipment;

    public static System.Action<string> FactoryBuilt = delegate { };

    public static System.Action<string, string> CargoImported = delegate { };

    public static System.Action<bool> ShowWarehouseFillingButton = delegate { };

    public static System.Action<string, int, int> ShowResourcesForBuilding = delegate { };

    [Inject]
    private ITruckerStats _stats;

    [Inject]
    private IWorldModel _worldModel;

    [Inject]
    private IDebugConsole _console;

    [Inject]
    private ITutorial _tutorial;

    [Inject]
    private ILocalizationProvider _localization;

    [Inject]
    private IPromoManager _promoManager;

    [Inject]
    private IAds _iAds;

    [Inject]
    private ISubscriptionManager _subscriptionManager;
    
    /// <summary>
    /// Selling money is multiplied by this value for subscribers, e.g. a sale of 100 pays 150.
    /// </summary>
    private const float SUBSCRIPTION_SELLING_MONEY_MULTIPLIER = 1.5f;
    
    /// <summary>
    /// Tutorial step keys; they have to match the names the tutorial system uses, or those steps
    /// never trigger.
    /// </summary>
    private const string FURNITURE_TUTOR = "furnitureLearning";

    private const string FURNITURE_LEARNING_TUTOR = "furnitureLearningContinue";

    private void OnEnable() => GlobalMap.TryToStartGlobalMapTutorial += StartFurnitureTutorial;

    private void OnDisable() => GlobalMap.TryToStartGlobalMapTutorial -= StartFurnitureTutorial;

    // The map's tutorial route starts the furniture lessons, at the dot the map stands on.
    private void StartFurnitureTutorial() {
        var map = FindObjectOfType<GlobalMap>();
        var route = _worldModel.GetWorldProperty().Tutorial.GlobalMapTutorial;
        if (route == "TUTOR_FURNITURE_LEARNING")
            _tutorial.StartSegment(FURNITURE_TUTOR, map.curDot, map);
        else if (route == "TUTOR_FURNITURE_LEARNING_CONTINUE")
            _tutorial.StartSegment(FURNITURE_LEARNING_TUTOR, map.curDot, map);
    }
    
    private readonly string _kmSuffix;
    
    private Factory factory;
    
    private Factory jumpFactory;
    
    public GameObject[] cargos;

    public Toggle[] exportToggles;

    public GameObject[] exportFactoryObject;

    public GameObject[] importFactoryObject;

    public GameObject jumpPanel;

    public Text RoadCheckLength;

    public event System.Action OnInGameCargosChange;
     
    public GameObject crane;
    
    public Text taskUpdateTimer;
    
    public Mining[] mining;

    public Market[] markets;
    
    public Factory[] factories;

    public GameObject[] mapDots;

    public bool IsExport
    {
        get;
        private set;
    }
    
    public int[] taskRewardCount;

    public BonusPanel bonusPanel;

    public GameObject autoCrane;

    /// <summary>
    /// When on, factories on the conveyor take the standard cargo brought to them by themselves.
    /// </summary>
    public bool openAutoTakeCargo;

    public StatManager statManager;

    /// <summary>
    /// Objects carrying the Stat components that delivery statistics are counted on.
    /// </summary>
    public GameObject[] statForChecking;

    /// <summary>
    /// Objects carrying the DoRespect components that praise the player.
    /// </summary>
    public GameObject[] respect;

    /// <summary>
    /// Description tiers of a cargo amount, in rising count order.
    /// </summary>
    public InfoCount[] infoCounts;

    [Serializable]
    public class InfoCount
    {
        public int count;
        public string description;
    }
    
    private CurFactory curFactory;
    
    public Nika nika;

    private DistanceData _distanceData;
    
    private Dictionary<string, GameObject> _nameToCargoMap;
    
    private readonly string _taskUpdateTimeMonth;

    private readonly string _taskUpdateTimeYear;

    private readonly string _taskUpdateTime;
    
    
    private void Awake() {
    }
    
    public void GameStart() {
    }
    
    private void OnConsoleCommand(CommandModel cmd) {
    }

    /// <summary>
    /// Takes in the route picked on the map: the dot it leads to, the dot it starts from and, on
    /// arrival, the dot passed last. The factory at the target dot becomes the one to jump to.
    /// </summary>
    public void AircraftPerception(string target, string fromDot, string passedDot = null) {
        this.jumpFactory = this.factories?.FirstOrDefault(f => f != null && (f.ID == target || f.name == target));
    }
    
    /// <summary>
    /// Kept only so existing callers still compile; it always returns null.
    /// </summary>
    [Obsolete("We don't want hard code region")]
    
    public string GetCargoDescription() {
        return null;
    }
    
    public int CargoCount {
        get;
    }
    
    public void CheckFactoriesIndikator() {
    }
    
    private IEnumerator TaskUpdater() {
        return null;
    }
    
    public void CreateNewTask(int taskCount) {
    }
    
    public void ClaimTaskReward(GameObject rewards) {
    }
    
    private IEnumerator MarketSell() {
        return null;
    }
    
    private IEnumerator Mining() {
        return null;
    }
    
    public void EnterGarage() {
    }
    
    public void RemoveAllCargo() {
    }
    
    public void ExitToJumpFactory() {
    }

    public void JumpToFactory() {
    }
    
    public void RoadLengthCheck() {
    }
    
    public void StartRaceToFactory() {
    }
    
    public void UpdateCargoNames(Factory factory) {
    }

    public void ResetResourcesColor() {
    }
    
    private void UpdateFactoryImport() {
    }
    
    public void OpenFactory(Factory factory) {
    }

    public void BuildFactory(Text reward) {
    }

    public void ImportCargo(Collider2D collision) {
    }

    /// <summary>
    /// Returns the number of resources assigned to a building for the given cargo name, which is 0
    /// when none are assigned.
    /// </summary>
    public int GetAssignedResourcesCount(string cargoName) {
        return 0;
    }
    
    public void GetCurCarFuel() {
    }

    public void AdsFuel() {

    }

    public void ByFuel(GameObject byButton) {

    }

    public void ByFuelGas(GameObject byButton) {

    }

    public void CheckExportComponents(GameObject cargoExport) {

    }

    public void Export() {

    }
    
    public void ExportCargoBack() {
    }

    public void StartCoroutineToggles() {
        // Stops any earlier toggle coroutine first, so repeated calls never leave two
        // ExportToggles loops running at once.
        this.StopCoroutineToggles();
        // The enumerator is kept in a field because StopCoroutine needs the same instance that was
        // passed to StartCoroutine to stop it.
        this.exportTogglesCoroutine = this.ExportToggles();
        this.StartCoroutine(this.exportTogglesCoroutine);
    }

    public void StopCoroutineToggles() {
        // Null before the first StartCoroutineToggles call; the field is not cleared after
        // stopping, so a later stop may target an already finished coroutine.
        if (this.exportTogglesCoroutine != null) {
            this.StopCoroutine(this.exportTogglesCoroutine);
        }
    }

    private IEnumerator ExportToggles() {
        return null;
    }
    
    public void ActivateExportFactory(ExportFactoryType exportFactoryType) {

    }
    
    public void ActivateImportFactory(ImportFactoryType importFactoryType) {
    }

    public void ActivateImportHome() {
    }
    
    public void SetFactoryAfterOpenMap(Factory factory) {
    }
    
    /// <summary>
    /// Counts the cargo objects currently in the game that have the given name; it returns 0 for a
    /// name that is not present.
    /// </summary>
    private int GetCargoInGameCount(string cargoName) {
        return 0;
    }
    
    public System.Collections.Generic.List<UnityEngine.GameObject> CargosInGame {
        get;
        set;
    }
    
    public Dictionary<string, GameObject> NameToCargoMap {
        get;
    }
    
    public List<CargoState> CargosTrailerState =>
        FindObjectsOfType<BodyControl>(true).Where(b => !b.mainBodyControl && b.Cargos != null).SelectMany(b => b.Cargos).ToList();

    public List<CargoInGame> SpawnedCargos => FindObjectsOfType<CargoInGame>(true).ToList();

    public CargoTask CurrentTask { get; } = new CargoTask();

    /// <summary>
    /// The import and building prices of every factory.
    /// </summary>
    public List<CargoImportPrice> CargoImportPrice =>
        (this.factories ?? new Factory[0]).Where(f => f != null)
            .SelectMany(f => (f.ImportPrices ?? new List<CargoImportPrice>()).Concat(f.ImportBuildingPrices ?? new List<CargoImportPrice>()))
            .ToList();

    public Mining Get(string id) {
        return this.mining?.FirstOrDefault(m => m != null && m.ID == id);
    }

    /// <summary>
    /// The new mining is a data holder under this object, inactive until something enables it.
    /// </summary>
    public Mining Add(string id, string name) {
        var go = new GameObject(name);
        go.SetActive(false);
        go.transform.SetParent(this.transform, false);
        var added = go.AddComponent<Mining>();
        added.ID = id;
        ServiceLocator.Container?.Inject(added);
        this.mining = (this.mining ?? new Mining[0]).Append(added).ToArray();
        return added;
    }

    public Factory Get(string locationId, string factoryId) {
        return this.factories?.FirstOrDefault(f => f != null && f.ID == factoryId &&
                                                   (string.IsNullOrEmpty(f.LocationID) || f.LocationID == locationId));
    }

    public FactoryBuildings<T> FactoryOf<T>() where T : UnityEngine.Object {
        return new FactoryBuildings<T>(FindObjectsOfType<T>(true));
    }
    
    public void ClearCargos() {
    }
    
    public void AppendCargos(GameObject[] cargosToAppend) {
    }
    
    private GameObject cargoExport;
    private bool check;
    private IEnumerator exportTogglesCoroutine;
}
