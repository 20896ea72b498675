/*
 * Runs the house-building panel. A part's button adds that part to the shared stats' HouseParts,
 * and OpenHomeBuilding redraws the part models, stars and buttons from that list. The build check
 * reads the spawned cargo list, matching cargos by Unity object name. When the list reaches three
 * entries, the stats record the building and a revenue panel shows. GetRevenue pays that panel out
 * once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

public class HomeBuilding : MonoBehaviour
{
    [Inject] private ITruckerStats _stats;
    [Inject] private IWorldModel _worldModel;
    [Inject] private IAds _iAds;
    [Inject] private ICargosInGameProvider _cargosInGameProvider;

    /// <summary>
    /// These are the names Unity gives cloned cargo objects, so they match CargoInGame.name rather
    /// than the suffix-free IDs that HomeImport compares.
    /// </summary>
    private const string FOUNDATION = "foundation(Clone)";
    private const string WALL = "wall(Clone)";
    private const string ROOF = "roof(Clone)";
    private readonly string[] _buildingCargoIDs = new string[] { FOUNDATION, WALL, ROOF };

    public GameObject foundation;
    public GameObject wall;
    public GameObject roof;
    public GameObject Revenue;
    public GameObject reward;
    public HomeImport homeImport;

    public Image foundationStar;
    public Image wallStar;
    public Image roofStar;

    public Button foundationButton;
    public Button wallButton;
    public Button roofButton;

    /// <summary>
    /// Coins the built house pays once through GetRevenue.
    /// </summary>
    public int revenue;

    /// <summary>
    /// The cargos placed on this building.
    /// </summary>
    public CargoInGame[] CargoInGame => GetComponentsInChildren<CargoInGame>(true);

    private void Awake()
    {
        // Each lambda captures a constant, so each button stays bound to its own part. Registering
        // in Awake adds the listeners once rather than on every enable.
        foundationButton.onClick.AddListener(() => BuildPart(FOUNDATION));
        wallButton.onClick.AddListener(() => BuildPart(WALL));
        roofButton.onClick.AddListener(() => BuildPart(ROOF));
    }

    private void OnEnable()
    {
        OpenHomeBuilding();
    }

    /// <summary>
    /// A part's button builds it once its cargo is brought in at the house (on the map): HouseParts keeps
    /// it. The last part builds the house, and its revenue shows.
    /// </summary>
    private void BuildPart(string part)
    {
        // A click does nothing if the part is already recorded or if no cargo of that name is
        // lying on the map, so repeated clicks never add duplicates.
        if (_stats.HouseParts.Contains(part) || !_cargosInGameProvider.SpawnedCargos.Exists(c => c.name == part && c.State == CargoStates.OnMap))
            return;
        _stats.HouseParts.Add(part);
        OpenHomeBuilding();
        if (IsHouseBuilt())
        {
            // This runs only on the click that completes the set, because once all three parts are
            // recorded every later click returns early above.
            _stats.BuildingBuilt(name, revenue);
            Revenue.SetActive(true);
        }
    }

    private void OpenHomeBuilding()
    {
        wall.SetActive(_stats.HouseParts.Contains(WALL));
        foundation.SetActive(_stats.HouseParts.Contains(FOUNDATION));
        roof.SetActive(_stats.HouseParts.Contains(ROOF));

        wallStar.gameObject.SetActive(!_stats.HouseParts.Contains(WALL));
        foundationStar.gameObject.SetActive(!_stats.HouseParts.Contains(FOUNDATION));
        roofStar.gameObject.SetActive(!_stats.HouseParts.Contains(ROOF));

        wallButton.gameObject.SetActive(!_stats.HouseParts.Contains(WALL));
        foundationButton.gameObject.SetActive(!_stats.HouseParts.Contains(FOUNDATION));
        roofButton.gameObject.SetActive(!_stats.HouseParts.Contains(ROOF));

        reward.SetActive(false);
    }

    public bool IsHouseReadyToBuild()
    {
        // HomeImport work only at HomCity scene
        if (_worldModel.CurScene != Scenes.HomeCity)
        {
            return false;
        }

        // Building also needs at least two cargos listed for the home.
        return _stats.CargosForBuildHome.Length >= 2 && !IsHouseBuilt();
    }

    public bool IsHouseBuilt()
    {
        // This counts entries rather than checking names. With foundation and wall recorded the
        // count is 2, so the house is not built; adding the roof makes 3.
        return _stats.HouseParts.Count >= _buildingCargoIDs.Length;
    }

    public void GetRevenue()
    {
        // Coins are paid only while the panel is shown, and the panel is then hidden, so a second
        // call with no new build adds nothing.
        if (Revenue.activeSelf)
            _worldModel.AddCoins(revenue);
        Revenue.SetActive(false);
    }

    /// <summary>
    /// Returns the unrecorded parts in wall, foundation, roof order, using the clone-suffixed
    /// names. The list is empty once all three are recorded.
    /// </summary>
    public List<string> NesessaryParts()
    {
        List<string> parts = new List<string>();

        if (!_stats.HouseParts.Contains(WALL))
            parts.Add(WALL);

        if (!_stats.HouseParts.Contains(FOUNDATION))
            parts.Add(FOUNDATION);

        if (!_stats.HouseParts.Contains(ROOF))
            parts.Add(ROOF);

        return parts;
    }
}
