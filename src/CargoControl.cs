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
    
    private readonly string _kmSuffix = " km";
    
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
    
    private readonly string _taskUpdateTimeMonth = "TaskUpdateTimeMonth";

    private readonly string _taskUpdateTimeYear = "TaskUpdateTimeYear";

    private readonly string _taskUpdateTime = "TaskUpdateTime";

    /// <summary>
    /// The running task's reward (0: no task) and how many of its cargos are still to be delivered.
    /// </summary>
    private int _taskReward;

    private int _taskLeft;

    private Coroutine _taskUpdater;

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
    
    private void Awake() {
        _nameToCargoMap = cargos.ToDictionary(c => c.name);
        CargosInGame = new List<GameObject>();
        _distanceData = GetComponent<DistanceData>();
        SellCargoInstantlyWindow.CargoSold += OnCargoSold;
    }
    
    public void GameStart() {
        _console.OnCommand += OnConsoleCommand;
        CheckFactoriesIndikator();
    }
    
    /// <summary>
    /// The console's "task N" gives task N.
    /// </summary>
    private void OnConsoleCommand(CommandModel cmd) {
        if (cmd.Name == "task")
            CreateNewTask(cmd.GetInt("0"));
    }

    /// <summary>
    /// Takes in the route picked on the map: the dot it leads to, the dot it starts from and, on
    /// arrival, the dot passed last. The factory at the target dot becomes the one to jump to.
    /// </summary>
    public void AircraftPerception(string target, string fromDot, string passedDot = null) {
        this.jumpFactory = this.factories.FirstOrDefault(f => f.LocationID == target || f.ID == target || f.name == target);
    }
    
    /// <summary>
    /// Kept only so existing callers still compile; it always returns null.
    /// </summary>
    [Obsolete("We don't want hard code region")]
    
    public string GetCargoDescription() {
        return null;
    }
    
    /// <summary>
    /// The cargos in the game now.
    /// </summary>
    public int CargoCount => CargosInGame.Count;
    
    /// <summary>
    /// Each factory's map dot (mapDots by the same index) shows while a cargo in the game is one that
    /// the factory takes: an import once built, a building resource before.
    /// </summary>
    public void CheckFactoriesIndikator() {
        for (int i = 0; i < factories.Length; i++) {
            var taken = factories[i].IsBuilt ? factories[i].import : factories[i].buildingImport;
            mapDots[i].SetActive(taken.Any(c => GetCargoInGameCount(c.name) > 0));
        }
    }
    
    /// <summary>
    /// Shows the time left until the task updates (the end of the day it was given on, kept in
    /// PlayerPrefs); then the task's cargos go and a new task may be taken.
    /// </summary>
    private IEnumerator TaskUpdater() {
        while (_taskReward > 0) {
            var given = new DateTime(PlayerPrefs.GetInt(_taskUpdateTimeYear), PlayerPrefs.GetInt(_taskUpdateTimeMonth), PlayerPrefs.GetInt(_taskUpdateTime));
            var left = given.AddDays(1) - _worldModel.TimeForAllData(TimeType.Game);
            if (left <= TimeSpan.Zero) {
                RemoveAllCargo();
                break;
            }
            taskUpdateTimer.text = left.ToString(@"hh\:mm\:ss");
            yield return new WaitForSeconds(1f);
        }
        taskUpdateTimer.text = string.Empty;
    }
    
    /// <summary>
    /// Gives task number taskCount in place of the running one: each cargo of the game comes as many
    /// times as its CargoState.taskCargoCount names for the task, at the crane; the task pays
    /// taskRewardCount of that number.
    /// </summary>
    public void CreateNewTask(int taskCount) {
        if (taskCount < 0 || taskCount >= taskRewardCount.Length)
            return;
        RemoveAllCargo();
        foreach (var prefab in NameToCargoMap.Values) {
            var counts = prefab.GetComponent<CargoState>().taskCargoCount;
            for (int i = 0; taskCount < counts.Length && i < counts[taskCount]; i++)
                CurrentTask.Cargos.Add(SpawnCargo(prefab, crane.transform.position).GetComponent<CargoInGame>());
        }
        _taskReward = taskRewardCount[taskCount];
        _taskLeft = CurrentTask.Cargos.Count;
        var now = _worldModel.TimeForAllData(TimeType.Game);
        PlayerPrefs.SetInt(_taskUpdateTime, now.Day);
        PlayerPrefs.SetInt(_taskUpdateTimeMonth, now.Month);
        PlayerPrefs.SetInt(_taskUpdateTimeYear, now.Year);
        if (_taskUpdater != null)
            StopCoroutine(_taskUpdater);
        _taskUpdater = StartCoroutine(TaskUpdater());
        OnInGameCargosChange?.Invoke();
        CheckFactoriesIndikator();
    }
    
    /// <summary>
    /// Once every cargo of the task is delivered into a factory, pays the task's reward into the coins
    /// and shows it on the first Text under rewards.
    /// </summary>
    public void ClaimTaskReward(GameObject rewards) {
        if (_taskReward == 0 || _taskLeft > 0)
            return;
        _worldModel.AddCoins(_taskReward);
        rewards.SetActive(true);
        rewards.GetComponentInChildren<Text>(true).text = "+" + _taskReward;
        _taskReward = 0;
    }
    
    private IEnumerator MarketSell() {
        return null;
    }
    
    private IEnumerator Mining() {
        return null;
    }
    
    /// <summary>
    /// Leaves the factory for the garage, unless the tutorial keeps the player in.
    /// </summary>
    public void EnterGarage() {
        if (!CanLeaveFactory())
            return;
        SetFactoryAfterOpenMap(null);
        FindObjectOfType<Game>().JumpToDot("Garage");
    }
    
    /// <summary>
    /// Every cargo in the game goes, and with it the task.
    /// </summary>
    public void RemoveAllCargo() {
        foreach (var cargo in CargosInGame.ToArray())
            RemoveCargo(cargo);
        CurrentTask.DropAllCargo();
        _taskReward = 0;
        OnInGameCargosChange?.Invoke();
        CheckFactoriesIndikator();
    }
    
    /// <summary>
    /// Leaves the current factory for the one picked on the map and opens it.
    /// </summary>
    public void ExitToJumpFactory() {
        if (jumpFactory == null || !CanLeaveFactory())
            return;
        FindObjectOfType<Game>().JumpToDot(jumpFactory.LocationID);
        OpenFactory(jumpFactory);
    }

    // The tutorial may keep the player in the current factory until its cargo is loaded (its restriction shows why).
    private bool CanLeaveFactory() => CurrentFactory == null || _tutorial.CanExitFactory(CurrentFactory.LocationID);

    /// <summary>
    /// Jumps to the factory picked on the map for one jump token; without one, the token offer opens and jumps after.
    /// </summary>
    public void JumpToFactory() {
        if (jumpFactory == null || !CanLeaveFactory())
            return;
        if (!_worldModel.TryToWithdrawJumpTokens(1)) {
            _promoManager.TryToWithdrawJumpTokens(1, JumpToFactory, ResourceWithdrawPlace.FastTravel);
            return;
        }
        jumpPanel.SetActive(false);
        ExitToJumpFactory();
    }
    
    /// <summary>
    /// Shows the road's length from where the player is to the factory picked on the map (DistanceData
    /// by dot names), on the jump panel.
    /// </summary>
    public void RoadLengthCheck() {
        var from = Array.IndexOf(_distanceData.names, _worldModel.CurWorldMapKey);
        var to = Array.IndexOf(_distanceData.names, jumpFactory?.LocationID);
        RoadCheckLength.text = (from < 0 || to < 0 ? 0 : _distanceData.distance[from, to]) + _kmSuffix;
        jumpPanel.SetActive(true);
    }
    
    /// <summary>
    /// Drives to the factory picked on the map: no token is paid (the drive itself is not simulated).
    /// </summary>
    public void StartRaceToFactory() {
        jumpPanel.SetActive(false);
        ExitToJumpFactory();
    }
    
    /// <summary>
    /// The export toggles (one per export cargo of the factory, the rest hidden) name each cargo
    /// with how many the factory holds.
    /// </summary>
    public void UpdateCargoNames(Factory factory) {
        for (int i = 0; i < exportToggles.Length; i++) {
            exportToggles[i].gameObject.SetActive(i < factory.export.Length);
            if (i < factory.export.Length)
                exportToggles[i].GetComponentInChildren<Text>(true).text = factory.export[i].name + " " + factory.GetCargoCount(factory.export[i].name);
        }
    }

    public void ResetResourcesColor() {
        foreach (var toggle in exportToggles)
            toggle.GetComponentInChildren<Text>(true).color = Color.white;
    }
    
    /// <summary>
    /// A built factory works: while it holds all that its imports list, it uses them up and gives one
    /// of each export.
    /// </summary>
    private void UpdateFactoryImport() {
        var factory = CurrentFactory;
        if (factory == null || !factory.IsBuilt || factory.import.Length == 0)
            return;
        var needed = factory.GetImportResources();
        while (needed.All(n => factory.GetCargoCount(n.Key) >= n.Value)) {
            foreach (var n in needed)
                factory.AddCargos(n.Key, -n.Value);
            foreach (var cargo in factory.export)
                factory.AddCargos(cargo.name, 1);
        }
    }
    
    /// <summary>
    /// The player opens a factory: it becomes the current one and the last opened (kept in
    /// FactoryPlayerPrefs), the game is in the factory, and what it needs for building is shown.
    /// </summary>
    public void OpenFactory(Factory factory) {
        SetFactoryAfterOpenMap(factory);
        FactoryPlayerPrefs.LastOpenedFactoryID = factory.ID;
        _worldModel.SwitchState(GameState.Factory);
        ShowWarehouseFillingButton(factory.Capacity > 0);
        if (!factory.IsBuilt)
            foreach (var need in factory.GetBuildImportResources())
                ShowResourcesForBuilding(need.Key, factory.GetCargoCount(need.Key), need.Value);
    }

    /// <summary>
    /// Builds the current factory once it holds all its building resources: they are used up, the
    /// factory is kept built, and their prices (ImportBuildingPrices) are paid as the reward shown on reward.
    /// </summary>
    public void BuildFactory(Text reward) {
        var factory = CurrentFactory;
        if (factory == null || factory.IsBuilt)
            return;
        var needed = factory.GetBuildImportResources();
        if (needed.Any(n => factory.GetCargoCount(n.Key) < n.Value))
            return;
        foreach (var n in needed)
            factory.AddCargos(n.Key, -n.Value);
        factory.IsBuilt = true;
        factory.StartGame();
        var money = factory.ImportBuildingPrices.Sum(p => p.cargoPrice * needed[p.cargoName]);
        _worldModel.AddCoins(money);
        reward.text = money.ToString();
        _stats.BuildingBuilt(factory.name, money);
        FactoryBuilt(factory.ID);
        CheckFactoriesIndikator();
    }

    /// <summary>
    /// A cargo comes into the current factory's import zone: the factory takes it when it is one of its
    /// imports (or, before it is built, of its building resources), and the cargo leaves the game.
    /// </summary>
    public void ImportCargo(Collider2D collision) {
        var cargo = collision.GetComponentInParent<CargoInGame>();
        var factory = CurrentFactory;
        if (cargo == null || factory == null)
            return;
        var building = !factory.IsBuilt;
        if (!(building ? factory.buildingImport : factory.import).Any(c => c.name == cargo.ID))
            return;
        factory.AddCargos(cargo.ID, 1);
        if (CurrentTask.Cargos.Contains(cargo))
            _taskLeft--;
        RemoveCargo(cargo.gameObject);
        if (building) {
            BuildingCargoAssigned(factory.ID, cargo.ID, factory.GetCargoCount(cargo.ID));
            ShowResourcesForBuilding(cargo.ID, factory.GetCargoCount(cargo.ID), factory.GetBuildImportResources()[cargo.ID]);
        } else {
            CargoImported(factory.ID, cargo.ID);
            UpdateFactoryImport();
        }
        UpdateCargoNames(factory);
        OnInGameCargosChange?.Invoke();
        CheckFactoriesIndikator();
    }

    /// <summary>
    /// A cargo of this name comes into the game at position, on the map.
    /// </summary>
    private GameObject SpawnCargo(GameObject prefab, Vector3 position) {
        var cargo = Instantiate(prefab);
        cargo.transform.position = position;
        var inGame = cargo.GetComponent<CargoInGame>();
        inGame.ID = prefab.name;
        inGame.State = CargoStates.OnMap;
        CargosInGame.Add(cargo);
        return cargo;
    }

    private void RemoveCargo(GameObject cargo) {
        CargosInGame.Remove(cargo);
        CurrentTask.Cargos.Remove(cargo.GetComponent<CargoInGame>());
        Destroy(cargo);
    }

    /// <summary>
    /// Returns the number of resources assigned to a building for the given cargo name, which is 0
    /// when none are assigned.
    /// </summary>
    public int GetAssignedResourcesCount(string cargoName) {
        return CurrentFactory == null || CurrentFactory.IsBuilt ? 0 : CurrentFactory.GetCargoCount(cargoName);
    }
    
    /// <summary>
    /// Fills the current car's tank, which also hides the refuel panel.
    /// </summary>
    public void GetCurCarFuel() {
        FindObjectOfType<UI>().ByFuel();
    }

    /// <summary>
    /// Fuel for a rewarded ad: the fuel button's reward fills the tank.
    /// </summary>
    public void AdsFuel() {
        FindObjectOfType<ADS>().ShowAd(RewardedAdsPlacement.FuelButton);
    }

    /// <summary>
    /// A full tank for the base fuel price in coins; short of coins, the coin offer opens and buys it after.
    /// </summary>
    public void ByFuel(GameObject byButton) {
        int price = LocalConfig.Load().bestawesomegame.BASE_FUEL_COINS_PRICE_JSON;
        if (_worldModel.TryToWithdrawCoins(price))
            this.GetCurCarFuel();
        else
            _promoManager.TryToWithdrawCoins(price, () => this.ByFuel(byButton), ResourceWithdrawPlace.BuyGas);
    }

    /// <summary>
    /// A gas station's tank, bought as ByFuel buys it: the station's level becomes this button's, and
    /// the buttons up to it hide.
    /// </summary>
    public void ByFuelGas(GameObject byButton) {
        int price = LocalConfig.Load().bestawesomegame.BASE_FUEL_COINS_PRICE_JSON;
        if (!_worldModel.TryToWithdrawCoins(price)) {
            _promoManager.TryToWithdrawCoins(price, () => this.ByFuelGas(byButton), ResourceWithdrawPlace.BuyGas);
            return;
        }
        this.GetCurCarFuel();
        GasStation station = byButton.GetComponentInParent<GasStation>();
        VarInfo.varinfo.gasTankLevel = Array.IndexOf(station.gasButtons, byButton);
        station.GasSet(VarInfo.varinfo.gasTankLevel);
    }

    public void CheckExportComponents(GameObject cargoExport) {

    }

    /// <summary>
    /// The current factory gives one of each export whose toggle is on and that it holds; the cargo
    /// comes out at the export factory that is active, on a conveyor carrier (IE) where that factory has one.
    /// </summary>
    public void Export() {
        var factory = CurrentFactory;
        var line = exportFactoryObject.FirstOrDefault(o => o.activeSelf);
        if (factory == null || line == null)
            return;
        for (int i = 0; i < exportToggles.Length && i < factory.export.Length; i++) {
            var cargo = factory.export[i];
            if (!exportToggles[i].isOn || factory.GetCargoCount(cargo.name) == 0)
                continue;
            factory.AddCargos(cargo.name, -1);
            var spawned = SpawnCargo(cargo, line.transform.position);
            var carrier = line.GetComponentInChildren<IE>(true);
            if (carrier == null)
                continue;
            var ie = Instantiate(carrier.gameObject, line.transform, false).GetComponent<IE>();
            ie.gameObject.SetActive(true);
            ie.rezhim = IE.Rezhim.cargo;
            ie.cargo = spawned;
            spawned.GetComponent<CargoItem>().IE = true;
        }
        UpdateCargoNames(factory);
        OnInGameCargosChange?.Invoke();
        CheckFactoriesIndikator();
    }
    
    /// <summary>
    /// The exported cargos still in the game (not of the task) go back into the current factory.
    /// </summary>
    public void ExportCargoBack() {
        var factory = CurrentFactory;
        if (factory == null)
            return;
        foreach (var cargo in CargosInGame.ToArray()) {
            var inGame = cargo.GetComponent<CargoInGame>();
            if (CurrentTask.Cargos.Contains(inGame) || factory.export.All(c => c.name != inGame.ID))
                continue;
            factory.AddCargos(inGame.ID, 1);
            RemoveCargo(cargo);
        }
        UpdateCargoNames(factory);
        OnInGameCargosChange?.Invoke();
        CheckFactoriesIndikator();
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

    /// <summary>
    /// While exporting, a toggle can be switched only when the factory holds its cargo; its name shows red
    /// when it does not.
    /// </summary>
    private IEnumerator ExportToggles() {
        while (true) {
            var factory = CurrentFactory;
            for (int i = 0; i < exportToggles.Length; i++) {
                var held = factory != null && i < factory.export.Length && factory.GetCargoCount(factory.export[i].name) > 0;
                exportToggles[i].interactable = held;
                exportToggles[i].GetComponentInChildren<Text>(true).color = held ? Color.white : Color.red;
            }
            yield return new WaitForSeconds(0.5f);
        }
    }
    
    /// <summary>
    /// Shows the export factory of this kind (the others and the import ones hidden): cargo goes out.
    /// </summary>
    public void ActivateExportFactory(ExportFactoryType exportFactoryType) {
        foreach (var factoryObject in exportFactoryObject)
            factoryObject.SetActive(factoryObject.GetComponent<ExportFactoryType>().exportFactoryType == exportFactoryType.exportFactoryType);
        foreach (var factoryObject in importFactoryObject)
            factoryObject.SetActive(false);
        _shipment = ShipmentType.EXPORT;
        IsExport = true;
        StartCoroutineToggles();
    }
    
    /// <summary>
    /// Shows the import factory of this kind (the others and the export ones hidden): cargo comes in.
    /// </summary>
    public void ActivateImportFactory(ImportFactoryType importFactoryType) {
        foreach (var factoryObject in importFactoryObject)
            factoryObject.SetActive(factoryObject.GetComponent<ImportFactoryType>().importFactoryType == importFactoryType.importFactoryType);
        foreach (var factoryObject in exportFactoryObject)
            factoryObject.SetActive(false);
        _shipment = ShipmentType.IMPORT;
        IsExport = false;
        StopCoroutineToggles();
        ResetResourcesColor();
    }

    /// <summary>
    /// The house parts that the home still needs (the cargos for building it) come onto the truck, to be
    /// brought in at the home's import.
    /// </summary>
    public void ActivateImportHome() {
        var parts = FindObjectOfType<HomeBuilding>().NesessaryParts();
        var truck = FindObjectOfType<Game>().curCar.transform.position;
        foreach (var part in parts.Select(p => p.Replace("(Clone)", "")).Where(p => GetCargoInGameCount(p) == 0))
            SpawnCargo(NameToCargoMap[part], truck).GetComponent<CargoInGame>().State = CargoStates.Picked;
        _stats.CargosForBuildHome = parts.ToArray();
        OnInGameCargosChange?.Invoke();
    }

    private void OnDestroy() => SellCargoInstantlyWindow.CargoSold -= OnCargoSold;

    /// <summary>
    /// Cargo sold at the home leaves the game: what lay on the home and what the sale dropped (the task's).
    /// </summary>
    private void OnCargoSold() {
        foreach (var cargo in CargosInGame.Where(c => c.GetComponent<CargoInGame>().State == CargoStates.None || c.GetComponentInParent<HomeBuilding>() != null).ToArray())
            RemoveCargo(cargo);
        _taskReward = 0;
        OnInGameCargosChange?.Invoke();
        CheckFactoriesIndikator();
    }
    
    /// <summary>
    /// Makes factory the current one (null: none); the import and export factories of the one before close.
    /// </summary>
    public void SetFactoryAfterOpenMap(Factory factory) {
        foreach (var factoryObject in exportFactoryObject.Concat(importFactoryObject))
            factoryObject.SetActive(false);
        StopCoroutineToggles();
        ResetResourcesColor();
        _shipment = ShipmentType.NONE;
        IsExport = false;
        this.curFactory = factory == null ? null : new CurFactory { factory = factory, building = Array.IndexOf(factories, factory) };
        if (factory != null)
            UpdateCargoNames(factory);
    }
    
    /// <summary>
    /// Counts the cargo objects currently in the game that have the given name; it returns 0 for a
    /// name that is not present.
    /// </summary>
    private int GetCargoInGameCount(string cargoName) {
        return CargosInGame.Count(c => c.GetComponent<CargoInGame>().ID == cargoName);
    }
    
    public System.Collections.Generic.List<UnityEngine.GameObject> CargosInGame {
        get;
        set;
    }
    
    public Dictionary<string, GameObject> NameToCargoMap => _nameToCargoMap;
    
    public List<CargoState> CargosTrailerState =>
        FindObjectsOfType<BodyControl>(true).Where(b => !b.mainBodyControl && b.Cargos != null).SelectMany(b => b.Cargos).ToList();

    public List<CargoInGame> SpawnedCargos => FindObjectsOfType<CargoInGame>(true).ToList();

    public CargoTask CurrentTask { get; } = new CargoTask();

    /// <summary>
    /// The import and building prices of every factory.
    /// </summary>
    public List<CargoImportPrice> CargoImportPrice =>
        this.factories.SelectMany(f => f.ImportPrices.Concat(f.ImportBuildingPrices)).ToList();

    public Mining Get(string id) {
        return this.mining.FirstOrDefault(m => m.ID == id);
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
        ServiceLocator.Container.Inject(added);
        this.mining = this.mining.Append(added).ToArray();
        return added;
    }

    public Factory Get(string locationId, string factoryId) {
        return this.factories.FirstOrDefault(f => f.ID == factoryId &&
                                                  (string.IsNullOrEmpty(f.LocationID) || f.LocationID == locationId));
    }

    public FactoryBuildings<T> FactoryOf<T>() where T : UnityEngine.Object {
        return new FactoryBuildings<T>(FindObjectsOfType<T>(true));
    }
    
    public void ClearCargos() {
        cargos = new GameObject[0];
        _nameToCargoMap.Clear();
    }
    
    public void AppendCargos(GameObject[] cargosToAppend) {
        cargos = cargos.Concat(cargosToAppend).ToArray();
        foreach (var cargo in cargosToAppend)
            _nameToCargoMap.Add(cargo.name, cargo);
    }
    
    private GameObject cargoExport;
    private bool check;
    private IEnumerator exportTogglesCoroutine;
}
