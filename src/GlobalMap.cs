/*
 * Runs the world map screen. GameStart wires the landmark buttons, global messages and console
 * commands, then switches road objects on and off, moves the map holder and the Cinemachine
 * camera, and writes the chosen route back to the world model. The route lives in
 * GlobalMap.FullRoadName, a dash-separated string read here by position: parts 0-1 name the road
 * and parts 2-3 are its endpoint dots. _curRoadName, _tempFullRoad and curDot mirror that string.
 * RoadControll selects a road and stores the route, and closing the map through
 * MapOpenAndClosed(false) resolves the destination dot, rewrites the route, informs CargoControl
 * and rechecks the tutorial. GameStart must run first, because it fills _game, _cargoControl,
 * _cameraControl, _cinemaCam and buttonArrow, which most methods use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cinemachine;
using com.telrovex.debug;
using com.dalrenia.utils;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;
using Object = UnityEngine.Object;

public partial class GlobalMap : MonoBehaviour, IFactoryObj
{
    /// <summary>
    /// Invoked only from the delayed check in TryToStartTutorial, and only once no dialog panel is
    /// showing, MapControll is not jumping and the balloon MessageArrow is hidden.
    /// </summary>
    public static System.Action TryToStartGlobalMapTutorial;

    /// <summary>
    /// These keys are written into Tutorial.GlobalMapTutorial by the tutorial message cases. The
    /// TUTORIAL_LEARNING_FACTORY1 case strips "_SECOND" from TUTOR_BUY_CAR_SECOND, which gives
    /// "TUTOR_BUY_CAR".
    /// </summary>
    private static string TUTOR_BUY_CAR_SECOND = "TUTOR_BUY_CAR_SECOND";
    private static string TUTOR_FURNITURE_LEARNING = "TUTOR_FURNITURE_LEARNING";
    private static string TUTOR_FURNITURE_LEARNING_CONTINUE = "TUTOR_FURNITURE_LEARNING_CONTINUE";
    public static string TUTOR_BRICKYARD_LEARNING = "TUTOR_BRICKYARD_LEARNING";

    public GameObject map;
    /// <summary>
    /// Children are looked up by name: roads as "start-end" objects and dots by dot name, some of
    /// them through its first child.
    /// </summary>
    public GameObject roads;

    private string curDotSave;
    /// <summary>
    /// Order matters: Dot.GetCost prices a dot by its index in this array.
    /// </summary>
    public GameObject[] factoryObj;

    [Inject] private ITruckerStats _stats;
    [Inject] private IWorldModel _worldModel;
    [Inject] private ITutorial _tutorial;
    [Inject] private IFactoryProvider _factoryProvider;
    [Inject] private IGlobalMessages _globalMessages;
    [Inject] private UI _ui;
    [Inject] private IAds _iAds;
    [Inject] private IDebugConsole _console;

    [SerializeField] private TutorialGarageHelper _tutorialGarageHelper;

    [SerializeField] private CraneUIController _craneUIController;
    [SerializeField] private GameObject _mainMenuUi;
    [SerializeField] private GameObject _gameUi;
    [SerializeField] private GameObject _mapCurDot;
    [SerializeField] private ReviewPanel _reviewPanel;

    public GameObject openMapButton;
    public GameObject directAnim;
    public HomeImport[] homeImport;
    public GameObject startCollider;
    public BoxCollider camCollider;
    public Slider roadPathLength;
    public Nika nika;

    private Game _game;
    private CargoControl _cargoControl;
    private CamControl _cameraControl;
    private CinemachineVirtualCamera _cinemaCam;

    /// <summary>
    /// Filled in GameStart with every Button under the parent, not only arrows. MapControllArrow
    /// sorts them by interactable.
    /// </summary>
    private List<Button> buttonArrow;
    /// <summary>
    /// Dot to come back to. Navigation and TUTOR_BACK_TO_SCRAPYARD set it, closing the map and
    /// TryToShowBonusPanel read it, and each of Navigation and the close clears it again.
    /// </summary>
    private string _returnDot;
    /// <summary>
    /// Invoked by the dot buttons wired in SetupMapButtonAction and in the MAP message.
    /// </summary>
    private Action _mapButtonAction;
    /// <summary>
    /// Name of the road object last activated. Closing the map hides the child with this name.
    /// </summary>
    private string _curRoadName;
    /// <summary>
    /// FullRoadName split on '-', captured before RoadControll writes a new route. CHECK_MAP_ROAD
    /// rebuilds the route from parts 2 and 3.
    /// </summary>
    private string[] _tempFullRoad;

    /// <summary>
    /// Starts as the player's dot, but closing the map overwrites it with the destination dot.
    /// </summary>
    public string curDot { get; set; }
    public GameObject[] FactoryObj => factoryObj;

    public void GameStart()
    {
        _game = FindObjectOfType<Game>();
        _cargoControl = FindObjectOfType<CargoControl>();
        _cameraControl = FindObjectOfType<CamControl>();
        _cinemaCam = FindObjectOfType<CinemachineVirtualCamera>();

        // Buttons are collected once, so buttons created later are never animated by
        // MapControllArrow.
        buttonArrow = transform.parent.GetComponentsInChildren<Button>().ToList();
        var landmarks = transform.parent.GetComponentsInChildren<Landmark>();
        foreach (var item in landmarks)
            item.GetComponent<Button>().onClick.AddListener(() => ShowMapByButton());
        _gameUi.GetComponent<Button>().onClick.AddListener(() => MapOpenAndClosed(false));
        _mapCurDot.GetComponent<Button>().onClick.AddListener(() => JumpToCurDot());
        _globalMessages.OnMessage += OnGlobalMessage;
        _console.OnCommand += OnConsoleCommand;
        // The map starts at the player's location, on the saved route.
        curDot = _worldModel.CurWorldMapKey;
        // The saved route needs at least two dash parts. For example, "A-B-C-D" gives _curRoadName
        // "A-B".
        _tempFullRoad = _worldModel.GetWorldProperty().GlobalMap.FullRoadName.Split('-');
        _curRoadName = _tempFullRoad[0] + "-" + _tempFullRoad[1];
        TryToStartTutorial();
    }

    // Подъём автопилота
    public void MapControllArrow(GameObject arrow)
    {
        // With a null arrow the first branch is taken for every button, and each one plays
        // "ArrowUp".
        foreach (var item in buttonArrow)
        {
            var animator = item.GetComponent<Animator>();
            // Interactable buttons are raised or lowered by checking the arrow's comma list.
            // Non-interactable ones simply follow their fullRoadNames entry.
            if (item.interactable || arrow == null)
            {
                var animatorCondition = false;

                //Опускаем автопилот
                if (arrow == null)
                {
                    animator.Play("ArrowUp");
                    continue;
                }

                // For each route name: a name equal to this button is skipped unless it is the
                // stored route. A name already in the button's fullRoadNames entry, or
                // "AlwaysDown", stops the loop. Any other name marks the button for raising, and
                // the mark stays set even if a later name stops the loop.
                foreach (var fullArrowRoadName in arrow.GetComponent<ArrowRoad>().fullArrowRoadName.Split(','))
                {
                    if (_worldModel.GetWorldProperty().GlobalMap.FullRoadName != fullArrowRoadName &&
                        item.name == fullArrowRoadName)
                        continue;
                    // Contains is a substring test on the comma-separated entry, and an entry is
                    // needed for each button name reached.
                    if (_worldModel.GetWorldProperty().GlobalMap.fullRoadNames[item.name]
                        .Contains(fullArrowRoadName))
                        break;
                    if (fullArrowRoadName == "AlwaysDown")
                        break;
                    animatorCondition = true;
                }

                // The button of the current dot is always raised.
                if (curDot != item.name)
                    animator.Play(animatorCondition ? "ArrowUp" : "ArrowDown");
                else
                    animator.Play("ArrowUp");
            }
            else
            {
                // Each name issues its own Play, so the last name in the list makes the final
                // request.
                foreach (var fullArrowRoadName in arrow.GetComponent<ArrowRoad>().fullArrowRoadName.Split(','))
                {
                    animator.Play(_worldModel.GetWorldProperty().GlobalMap.fullRoadNames[item.name]
                        .Contains(fullArrowRoadName)
                        ? "ArrowUp"
                        : "ArrowDown");
                }
            }
        }
    }

    /// <summary>
    /// Hides every child of roads and shows only the given transform. RoadControll passes a road's
    /// parent here.
    /// </summary>
    public void SetBackground(Transform road)
    {
        foreach (Transform item in roads.GetChildren())
            item.gameObject.SetActive(false);

        road.gameObject.SetActive(true);
    }

    public void ShowMap()
    {
        map.SetActive(true);
        _mainMenuUi.SetActive(false);
        _gameUi.SetActive(true);
        // These are the same collider values the close branch of MapOpenAndClosed uses when no
        // dialog panel is showing.
        camCollider.size = new Vector3(480, 287, 1);
        camCollider.center = new Vector3(0.5f, 1.5f);
        roadPathLength.gameObject.SetActive(false);
    }

    public void DirectRoadAnimEnabled(bool on)
    {
        directAnim.SetActive(on);
    }

    public void DirectFactoryAnimEnabled(bool on)
    {
        // Rebind resets the animator before the parameters are set, so the ride starts with zero
        // motion at normal speed.
        var animator = nika.anim;
        animator.enabled = on;

        if (on)
        {
            animator.Rebind();
            animator.SetFloat("MotionX", 0f);
            animator.SetFloat("MotionZ", 0f);
            animator.SetFloat("playSpeed", 1f);
            animator.SetBool("ride", true);
        }
    }

    public void RacingActivate(GameObject road)
    {
        // Includes inactive objects, so every RuleTile under roads except the chosen road ends up
        // hidden.
        foreach (var obj in roads.GetComponentsInChildren<RuleTile>(true))
        {
            if (obj.gameObject == road)
                continue;
            obj.gameObject.SetActive(false);
        }

        startCollider.transform.position = new Vector3(-133.36f, 104.947f, 5f);

        if (!road.activeSelf)
        {
            road.SetActive(true);
            DirectRoadAnimEnabled(false);
        }

        // Needs an object tagged Player with at least two nested children. The camera follows that
        // grandchild at orthographic size 30.
        _cinemaCam.Follow = GameObject.FindWithTag("Player").transform.GetChild(0).GetChild(0);
        _cinemaCam.m_Lens.OrthographicSize = 30f;
    }

    public void MapControllDot(GameObject dot)
    {
        // The dot's converted name must appear in LandMarks. Its index selects the entries in
        // VisitedLandMarks and AvailableLandMarks.
        var dotName = ControllName(dot.name, false);
        var index = Array.IndexOf(_worldModel.GetWorldProperty().LandMarks, dotName);
        var newAlpha = 255;

        // Visited dots stay fully opaque (255). Available but unvisited dots become invisible (0).
        // All others are drawn at 128/255, about half alpha, with their child buttons hidden and
        // wired to Game.Bonus.
        if (_worldModel.GetWorldProperty().VisitedLandMarks[index] == 255)
        {
        }
        else if (_worldModel.GetWorldProperty().AvailableLandMarks[index] == 255)
            newAlpha = 0;
        else
        {
            var buttons = dot.GetComponentsInChildren(typeof(Transform)).Where(o => o.name != dot.name).ToArray();
            foreach (var item in buttons)
            {
                item.GetComponent<Button>()
                    .onClick.AddListener(delegate { transform.root.GetComponent<Game>().Bonus(dot.name); });
                item.gameObject.SetActive(false);
            }

            newAlpha = 128;
        }

        foreach (var item in dot.GetComponentsInChildren<Image>())
            item.color = new Color(1, 1, 1, newAlpha / 255f);
    }

    /// <summary>
    /// Подключаем выбранный нами участок дороги
    /// </summary>
    public void RoadControll(string roadName, bool needSendStats = true)
    {
        // True when the candidate's first two parts match the stored route's first two parts in
        // either order. For example, "A-B" matches a stored "B-A-…".
        bool FullRoadInWorldModel(string fullRoadCheck)
        {
            var globalMap = _worldModel.GetWorldProperty().GlobalMap;
            var siblings = fullRoadCheck.Split('-');
            var slicedRoad = globalMap.FullRoadName.Split('-');

            if ((siblings[0] == slicedRoad[0] && siblings[1] == slicedRoad[1]) ||
                (siblings[0] == slicedRoad[1] && siblings[1] == slicedRoad[0]))
                return true;


            return false;
        }

        // Searches only direct children of roads, accepting the exact name or its reversed form.
        GameObject TryGetRoadByFullName(string fullroadName)
        {
            for (var i = 0; i < roads.transform.childCount; i++)
            {
                var road = roads.transform.GetChild(i);
                if ((road.name == fullroadName) || (road.name == ReverseNameRoad(fullroadName)))
                    return road.gameObject;
            }

            return null;
        }

        var globalMap = _worldModel.GetWorldProperty().GlobalMap;

        print(_curRoadName + " cur : " + roadName);
        // When the road is already the stored one, nothing changes.
        if (FullRoadInWorldModel(roadName))
        {
            return;
        }

        var road = TryGetRoadByFullName(roadName);
        if (road != null)
        {
            print("Set road active by name : " + road.name);
            
            // Records the found object's name, which may be the reversed form of roadName.
            _curRoadName = road.name;
            var fullroadName = FullRoad(roadName);
            
            // Keeps the route as it was before this change, for CHECK_MAP_ROAD to use later.
            var arrFullRoad = globalMap.FullRoadName.Split('-');
            _tempFullRoad = arrFullRoad;
            foreach (Transform item in roads.transform)
                item.gameObject.SetActive(false);
            if (!road.activeSelf)
            {
                road.SetActive(true);
                DirectRoadAnimEnabled(false);
            }

            // cargoControl 
            {
                // Runs only when Nika is in the scene. It shows the start-end road, moves Nika's
                // parent onto the end dot and reparents CargoTransform there with a fixed offset,
                // rotation and scale.
                if (FindObjectOfType<Nika>() != null)
                {
                    var start = fullroadName.Split('-')[0];
                    var end = fullroadName.Split('-')[1];
                    print("CargoTransform set Parent start-end : " + start + " / " + end);
                    var trans = FindObjectOfType<Nika>().transform.parent;
                    foreach (Transform item in roads.transform)
                        item.gameObject.SetActive(false);

                    roads.transform.Find(start + "-" + end).gameObject.SetActive(true);
                    trans.localPosition = roads.transform.Find(end).localPosition;
                    var cargoTransform = GameObject.Find("CargoTransform").transform;
                    cargoTransform.parent = trans;
                    cargoTransform.localPosition = new Vector3(-0.2f, 0.06f, 0.2f);
                    cargoTransform.localEulerAngles = new Vector3(33f, -12, 45f);
                    cargoTransform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
                    DirectRoadAnimEnabled(false);
                }
            }

            // curDot is recomputed from the model only after the new route is stored.
            globalMap.FullRoadName = fullroadName;
            print("GlobalMap currentFullRoadName : " + globalMap.FullRoadName);
            curDot = globalMap.GetCurrentDot(_stats, _worldModel);

            // Racing starts when a Player exists and curDot is an endpoint of roadName or lists
            // it, or whenever UserOnRoad is positive. Tutorial messages set it to 45. It is zeroed
            // so the next call is not forced.
            if (((curDot == roadName.Split('-')[0] || curDot == roadName.Split('-')[1] ||
                 globalMap.fullRoadNames[curDot].Contains(roadName)) && (GameObject.FindGameObjectWithTag("Player") != null)) || (globalMap.UserOnRoad > 0))
            {
                globalMap.UserOnRoad = 0;
                RacingActivate(road);
            }
            else if (GameObject.FindGameObjectWithTag("Player") != null)
                road.GetComponent<Animator>().enabled = false;

            SetBackground(road.transform.parent);

            // Continues only while the stored route still equals the one just written.
            if (_worldModel.GetWorldProperty().GlobalMap.FullRoadName != fullroadName)
                return;

            // Without a Player, the map holder is parked at the current dot.
            if (!GameObject.FindGameObjectWithTag("Player"))
            {
                var dotSave = "";
                var dotSetPath = ControllName(curDot);
                // If curDot's name sits at the end of the route, the first part is used instead.
                // For example, with "A-B-C-D" and curDot "D", IndexOf gives 6, which equals 7 - 1,
                // so dotSave becomes "A".
                if (globalMap.FullRoadName.IndexOf(dotSetPath) ==
                    globalMap.FullRoadName.Length - dotSetPath.Length)
                {
                    dotSave = globalMap.FullRoadName.Split('-')[0];
                    dotSetPath = ControllName(dotSave);
                }

                var dotEnt = roads.transform.GetChild(0).Find(dotSetPath);
                if (dotEnt != null)
                {
                    GetComponent<MapControll>().holder.transform.localPosition =
                        dotEnt.localPosition + new Vector3(0, 0, -52f);
                }

                //Если приехали в гараж, и в лендмарках чекнута опция "В гараже"
                var paths = _worldModel.GetWorldProperty().GlobalMap.FullRoadName.Split('-');
                // The garage auto-jump applies only when the route's first two parts equal the
                // Garage entry of fullRoadNames.
                if ($"{paths[0]}-{paths[1]}" != _worldModel.GetWorldProperty().GlobalMap.fullRoadNames["Garage"]) return;
                // Part 2 is compared when standing in the Garage, otherwise part 3. The jump needs
                // that part to equal dotSave, which stays empty unless the end-match branch ran,
                // and the garage flag for it must be unchecked.
                var indexOfGarage = curDot == "Garage" ? 2 : 3;
                if (paths[indexOfGarage] != dotSave ||
                    _worldModel.GetWorldProperty().GlobalMap.Garage.GetCheckToBool(dotSave)) return;
                JumpToDot(ControllName(dotSave));
            }
            else
            {
                // With a Player, the camera is reset and then centered on the road's own object.
                StartCoroutine(ResetCamPosition());
                SetCamToCenterDot(roadName);
            }
        }
    }

    public void JumpToCurDot()
    {
        // Closing resolves the destination from curDot, so this leaves the map toward the current
        // target.
        MapOpenAndClosed(false);
    }

    public void EnterGarage()
    {
        // Inside the garage scene the game jumps to the Garage dot; otherwise it enters the garage
        // through Game.
        var garageController = FindObjectOfType<GarageController>();
        if (garageController != null)
        {
            _game.onJumpToDot("Garage");
            return;
        }

        _game.onGarage();
    }

    public void JumpToDot(string dotName)
    {
        _game.GetComponent<Game>().JumpToDot(dotName);
    }

    public void Openmap(bool open)
    {
        MapOpenAndClosed(open);
    }

    public void MapOpenAndClosed(bool open, bool needSendStats = true)
    {
        // These steps run for both opening and closing.
        map.SetActive(open);
        roadPathLength.gameObject.SetActive(true);

        if (GameObject.Find("Game/BalloonSystem") != null)
            GameObject.Find("Game/BalloonSystem").GetComponent<MessageSystem>().isPointed = false;

        _game.MapActive(open);
        _cameraControl.Reset();
        SwitchOnPlayerController();

        if (open)
        {
            // Дефолтную камеру
            Camera.main.cullingMask = -1;
            // A mask of -1 renders every layer.
            var cameraHelper = FindObjectOfType<GameCameraHelper>();
            if (cameraHelper != null)
                cameraHelper.EnableCamera(false);

            openMapButton.SetActive(false);
            DirectRoadAnimEnabled(true);

            print("Call Map event ");
            // MAP_UI_SHOWED is posted on every open. MAP_OPENED is skipped when needSendStats is
            // false, as TUTORIAL_BACK_TO_GARAGE does.
            _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED, _worldModel.GetWorldProperty().GlobalMap.FullRoadName);

            GameObject.FindGameObjectWithTag("Player")?.GetComponentInChildren<NavArrow>(true).gameObject
                .SetActive(false);

            if (needSendStats)
                _stats.PostEvent(TruckerStatKeys.MAP_OPENED, _worldModel.GetWorldProperty().GlobalMap.FullRoadName);
            curDot = _worldModel.GetWorldProperty().GlobalMap.GetCurrentDot(_stats, _worldModel);
            // Each open moves the holder a further 52 units back in z from wherever it is.
            gameObject.GetComponent<MapControll>().holder.transform.localPosition =
                gameObject.GetComponent<MapControll>().holder.transform.localPosition + new Vector3(0, 0, -52f);
            DirectFactoryAnimEnabled(false);

            // While a dialog panel shows, the collider shrinks and road buttons are disabled. The
            // close branch enables them again.
            if (ShowDialogHelper.IsPanelShowingNow)
            {
                camCollider.size = new Vector3(2f, 1, 1f);
                camCollider.center = new Vector3(0.5f, 1.5f);

                var buttons = roads.GetComponentsInChildren<Button>();

                if (buttons != null)
                    foreach (var btn in buttons)
                        btn.enabled = false;
            }
            else
            {
                camCollider.size = new Vector3(380, 200, 1);
                camCollider.center = new Vector3(0, 0);
            }
        }
        else
        {
            // Убираем дефолтную камеру
            Camera.main.cullingMask = -33;
            if (FindObjectOfType<GameCameraHelper>() != null)
                FindObjectOfType<GameCameraHelper>().EnableCamera(true);

            map.SetActive(false);

            // The route must have at least four parts here.
            var paths = _worldModel.GetWorldProperty().GlobalMap.FullRoadName.Split('-');

            //Назывение цели
            var target = paths[2] == curDot ? paths[3] : paths[2];

            var findHomeImport = homeImport.FirstOrDefault(m => m.playerDot == ControllName(curDot));
            var findNext = findHomeImport?.path.FirstOrDefault(m => m.target == ControllName(target));

            // True only when a homeImport entry exists for the dot and its isGossip is false. A
            // missing entry gives false.
            var isHaveTutorial = findHomeImport?.isGossip == false;

            // Buy-car tutorial stages, or standing at the Crane, force a Crane-to-Garage or
            // Garage-to-Crane leg and count as a tutorial.
            if (_worldModel.GetWorldProperty().Tutorial.GlobalMapTutorial == "TUTOR_BUY_CAR" ||
                _worldModel.GetWorldProperty().Tutorial.GlobalMapTutorial == "TUTOR_BUY_CAR_READY" ||
                curDot == "Crane")
            {
                target = curDot == "Crane" ? ControllName("Garage") : ControllName("Crane");
                findNext = curDot == "Crane"
                    ? findNext = findHomeImport?.path.FirstOrDefault(m => m.target == ControllName("Garage"))
                    : findNext = findHomeImport?.path.FirstOrDefault(m => m.target == ControllName("Crane"));

                isHaveTutorial = true;
            }

            var magicDestinationDotName = paths[2] == curDot ? paths[3] : paths[2];
            // Outside a tutorial, a route touching the Crane targets the Crane. Being at the
            // Garage targets the Garage. Both use raw names here, not ControllName.
            if (isHaveTutorial == false && (curDot == "Crane" || magicDestinationDotName == "Crane"))
            {
                target = "Crane";
                findNext = findHomeImport?.path.FirstOrDefault(m => m.target == ControllName("Crane"));
            }
            else if (isHaveTutorial == false && curDot == "Garage")
            {
                target = "Garage";
                findNext = findHomeImport?.path.FirstOrDefault(m => m.target == ControllName("Garage"));
            }

            // From here on, curDot is the destination dot.
            curDot = target;
            var direct = findNext is {direct: true};

            //Расчет куда должен прийти выбранный маршрут по направлению движения машины
            _worldModel.GetWorldProperty().GlobalMap.FullRoadName = FullRoad(paths[0] + "-" + paths[1], curDot);

            // The crane UI continues its tutorial only for a non-direct path to the target that is
            // not the return dot. It receives _returnDot just before that is cleared.
            if (findNext != null && findNext.target != _returnDot && findNext.direct == false &&
                findNext.target == target)
            {
                _craneUIController.ContinueTutorial = true;
                _craneUIController.ReturnDot = _returnDot;
            }

            _returnDot = "";

            _cargoControl.AircraftPerception(target, curDot, curDot);
            // Hides the road recorded as current, found by recursive name search.
            roads.GetChildRecursive(_curRoadName).gameObject.SetActive(false);
            // paths still holds the route read before it was rewritten. If its part 2-3 road does
            // not exist, the holder moves to the new route's first dot and the camera is reset.
            var randomRoad = roads.transform.Find(paths[2] + "-" + paths[3]);
            if (randomRoad == null)
            {
                var dotEnt = roads.transform.GetChild(0).Find(_worldModel.GetWorldProperty().GlobalMap.FullRoadName
                    .Split('-')[0]);
                gameObject.GetComponent<MapControll>().holder.transform.localPosition =
                    dotEnt.localPosition + new Vector3(0, 0, -52f);
                StartCoroutine(ResetCamPosition());
            }

            SetCamToCenterDot();

            // The main camera's collider gets fixed values, separate from camCollider.
            var boxCollider = Camera.main.GetComponent<BoxCollider>();
            boxCollider.center = new Vector3(0, 0, 100);
            boxCollider.size = new Vector3(500, 293, 50f);

            if (ShowDialogHelper.IsPanelShowingNow)
            {
                camCollider.size = new Vector3(2f, 1, 1f);
                camCollider.center = new Vector3(0.5f, 1.5f);
            }
            else
            {
                camCollider.size = new Vector3(480, 287, 1);
                camCollider.center = new Vector3(0.5f, 1.5f);
                var buttons = roads.GetComponentsInChildren<Button>();

                if (buttons != null)
                    foreach (var btn in buttons)
                        btn.enabled = true;
            }

            // Posted with the route as rewritten above.
            _stats.PostEvent(TruckerStatKeys.MAP_CLOSED, _worldModel.GetWorldProperty().GlobalMap.FullRoadName);

            _tutorial.ContinueToBranch("CLOSE_GLOBAL_MAP");
            TryToStartTutorial();
            {
                // Without a Player, the old route's road animation is enabled, or restarted from
                // normalized time 0 if it was already running.
                if (GameObject.FindWithTag("Player") == null && randomRoad != null)
                    if (!randomRoad.GetComponent<Animator>().enabled)
                        randomRoad.GetComponent<Animator>().enabled = true;
                    else
                        randomRoad.GetComponent<Animator>().Play(randomRoad.GetComponent<Animator>()
                            .GetCurrentAnimatorStateInfo(0).nameHash, 0, 0);
                // A destination ending in Factory1 or Factory2 jumps straight to that dot and
                // starts Nika's ride. Any other destination shows the player's nav arrow.
                if (curDot.EndsWith("Factory1") || curDot.EndsWith("Factory2"))
                {
                    _game.JumpToDot(ControllName(curDot));
                    DirectFactoryAnimEnabled(true);
                }
                else
                {
                    GameObject.FindGameObjectWithTag("Player")?.GetComponentInChildren<NavArrow>(true).gameObject
                        .SetActive(true);
                }
            }
        }

        gameObject.GetComponent<MapControll>().SwitchMouseState(true);
    }

    private IEnumerator ResetCamPosition()
    {
        // The bonus panel is shown first. After 0.1 s the camera stops following and is set to the
        // origin.
        TryToShowBonusPanel();

        yield return new WaitForSeconds(.1f);

        _cinemaCam.Follow = null;
        _cinemaCam.transform.position = Vector3.zero;
        yield return null;
    }

    public int Navigation(string targetDot, bool check)
    {
        var paths = _worldModel.GetWorldProperty().GlobalMap.FullRoadName.Split('-');
        // Target is part 3, unless the player stands on part 2. For example, with "A-B-C-D" and
        // curDot "C", the target stays "C" and _returnDot becomes "D".
        var target = paths[3];

        if (paths[2] == curDot)
        {
            target = paths[2];
            _returnDot = paths[3];
        }

        // Expects a homeImport entry for curDot that has a path to the target.
        var findHomeImport = homeImport.FirstOrDefault(m => m.playerDot == curDot);
        var findNext = findHomeImport.path.Find(m => m.target == target);

        print("curDot : " + curDot + " / target : " + target);
        var next = target;
        if (findNext.target == targetDot)
        {
            if (findNext.direct)
                next = findNext.path;
            else
                next = curDot;
        }

        curDot = target;
        // _returnDot only matters when check is false, because OpenRoad closes the map and reads
        // it before it is cleared below.
        if (!check)
            OpenRoad();
        _returnDot = "";
        // Returns 1 when part 2 of the route is now the current dot, otherwise 0.
        return paths[2] == curDot ? 1 : 0;
    }


    public void RoadsOff()
    {
        roads.SetActive(false);
    }

    /// <summary>
    /// Активируем дороги указанные нам в полном названии маршрута
    /// </summary>
    public void BuildRoad(string fullRoad)
    {
        var globalMap = _worldModel.GetWorldProperty().GlobalMap;
        // Captures the current route parts even when RoadControll returns early for an already
        // stored road.
        var arrFullRoad = globalMap.FullRoadName.Split('-');
        _tempFullRoad = arrFullRoad;

        RoadControll(fullRoad);
    }

    /// <summary>
    /// Перевод каморы в состояние "едем по дороге"
    /// </summary>
    public void OpenRoad()
    {
        print("Call Open Road bool in GlobalMap ");
        _cameraControl.Reset();
        var globalMap = _worldModel.GetWorldProperty().GlobalMap;
        // curDot is refreshed from the model so that closing the map resolves the destination from
        // the player's real dot.
        curDot = globalMap.GetCurrentDot(_stats, _worldModel);
        DirectRoadAnimEnabled(false);
        DirectFactoryAnimEnabled(false);

        var start = curDot;
        var end = globalMap.FullRoadName.Split('-')[3];
        if (end == curDot)
        {
            start = end;
            end = curDot;
        }

        MapOpenAndClosed(false);
    }

    public GameObject[] GetFactoryObj()
    {
        return factoryObj;
    }

    private void SetupMapButtonAction(Action mapButtonAction, string dot)
    {
        _mapButtonAction = mapButtonAction;
        // Every listener on the dot's buttons is dropped. The first button then shows the bonus
        // panel, and the rest run the stored action, so the dot needs at least one button.
        var dotButtons = roads.transform.Find(dot).gameObject.GetComponentsInChildren<Button>();
        foreach (var dotButton in dotButtons)
            dotButton.onClick.RemoveAllListeners();

        dotButtons.First().onClick.AddListener(TryToShowBonusPanel);
        dotButtons.Where(button => button != dotButtons.First()).ToList().ForEach(button =>
            button.onClick.AddListener(() => _mapButtonAction?.Invoke()));
    }

    private void ShowMapByButton()
    {
        _cameraControl.Reset();
        roadPathLength.gameObject.SetActive(true);

        // The clicked button's name is used as the dot name for CargoControl and
        // SetupMapButtonAction.
        var buttonName = EventSystem.current.currentSelectedGameObject.name;
        print("clicked - " + EventSystem.current.currentSelectedGameObject.name);
        foreach (Transform item in roads.transform)
            item.gameObject.SetActive(false);

        CameraTweenMoving();

        _cargoControl.AircraftPerception(buttonName, curDot);
        print("Call perce ShowMap ");
        SetupMapButtonAction(OpenMapByAction, buttonName);
    }

    private void TryToShowBonusPanel()
    {
        print("Call Bonus panel by GlobalMap event ");
        _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED, _worldModel.GetWorldProperty().GlobalMap.FullRoadName,
            TruckerStatKeys.MAP_UI_PARAMS_BONUS);
        // _returnDot may be empty here, since Navigation and closing the map both clear it.
        _game.Bonus(_returnDot);
    }

    private void OpenMapByAction()
    {
        // The stat is posted after closing, so it carries the route rewritten by the close.
        MapOpenAndClosed(false);
        _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED, _worldModel.GetWorldProperty().GlobalMap.FullRoadName,
            TruckerStatKeys.MAP_UI_PARAMS_AUTOCLOSED);
    }

    private void SetCamToCenterDot(string anotherDot = "")
    {
        StartCoroutine(SetCamToCenterDotWithDelay(anotherDot));
    }

    private void TryToStartTutorial()
    {
        // Checks run 0.25 s later. While a dialog panel shows, the next check is queued 0.1 s
        // ahead and then waits its own 0.25 s, so checks repeat every 0.35 s.
        Delay.RunAfterDelay(0.25f, () =>
        {
            var tutorial = _worldModel.GetWorldProperty().Tutorial;
            var cachedTutorial = tutorial.GlobalMapTutorial;

            if (ShowDialogHelper.IsPanelShowingNow)
            {
                Delay.RunAfterDelay(0.1f, TryToStartTutorial);
                return;
            }

            if (!FindObjectOfType<MapControll>()._isJumping && GameObject.Find("Game/BalloonSystem").transform
                    .GetChildRecursive("MessageArrow").gameObject.activeSelf == false)
                TryToStartGlobalMapTutorial?.Invoke();

            // Whatever the tutorial handlers set, the stage read before the invoke is written
            // back.
            tutorial.GlobalMapTutorial = cachedTutorial;
        });
    }
    
    private void OnGlobalMessage(CommandModel msg)
        {
    
            switch (msg.Name) {
                case GlobalMessages.GOTO:
                    _tutorialGarageHelper.SkipDialogsIfNeed();

                    // GARAGE, CRANE and FACTORY only set curDot. Because parameter 0 is then not
                    // "OPEN", they fall through to opening the map.
                    if (msg.Parameters[0] == "GARAGE") curDot = "Garage";
                    if (msg.Parameters[0] == "CRANE") curDot = "Crane";
                    if (msg.Parameters[0] == "FACTORY") curDot = "NewFactory1";
                    if (msg.Parameters[0] == "ADD_ROAD") {
                        var parts = msg.Parameters[1];
                        RoadControll(parts);
                        var paths = parts.Split('-');
                        // The entries are copied with ToList so writing fullRoadNames inside the
                        // loop does not change the collection being enumerated. break leaves only
                        // the inner loop.
                        foreach (var item in _worldModel.GetWorldProperty().GlobalMap.fullRoadNames.ToList())
                            foreach (var variable in item.Value.Split(','))
                                if (variable == parts) {
                                    _worldModel.GetWorldProperty().GlobalMap.fullRoadNames[paths[0]] =
                                        ControllName(paths[1]);
                                    _worldModel.GetWorldProperty().GlobalMap.fullRoadNames[paths[1]] =
                                        ControllName(paths[0]);
                                    break;
                                }

                        // ADD_ROAD raises the arrows for the new road and returns before the OPEN
                        // check.
                        MapControllArrow(FindObjectsOfType<ArrowRoad>(true).Where(m => m.name == parts).First()
                            .gameObject);
                        return;
                    }

                    if (msg.Parameters[0] == "OPEN")
                        Invoke("OpenRoad", 0.5f);
                    else
                        MapOpenAndClosed(true);
                    break;
                case GlobalMessages.DEBUG_RESPONSE:
                    MapOpenAndClosed(false);
                    break;
                case GlobalMessages.MAP:
                    var mapButtonObjs = new List<Button>();
                    foreach (var dot in roads.GetComponent<NameParts>().GetNames) {
                        // Includes inactive buttons. Only the first button of each named dot is
                        // cleared, shown and wired to _mapButtonAction.
                        var dotInRoad = roads.transform.Find(dot).gameObject.GetComponentsInChildren<Button>(true);
                        if (dotInRoad != null) {
                            mapButtonObjs.Add(dotInRoad[0]);
                            dotInRoad[0].onClick.RemoveAllListeners();
                            dotInRoad[0].gameObject.SetActive(true);
                        }
                    }
    
                    mapButtonObjs.ForEach(obj =>
                        obj.onClick.AddListener(() => _mapButtonAction?.Invoke()));
                    break;
                case GlobalMessages.CHECK_MAP_ROAD:
                    // Rebuilds the route from the saved parts. For example, ["A","B","C","D"]
                    // gives road "C-D" and FullRoad("C-D","D").
                    var roadName = _tempFullRoad[2] + "-" + _tempFullRoad[3];
                    if (_curRoadName.Trim(' ') != roadName)
                        _curRoadName = _tempFullRoad[2] + "-" + _tempFullRoad[3];
    
                    _worldModel.GetWorldProperty().GlobalMap.FullRoadName = FullRoad(roadName, _tempFullRoad[3]);
                    // The route is already written before this early return, which happens when
                    // the game UI is hidden and parameters were sent.
                    if (!_gameUi.activeSelf && msg.Parameters.Length > 0) return;

                    if (FindObjectOfType<GarageController>() != null)
                        roads.transform.Find(_tempFullRoad[2]).gameObject.SetActive(true);

                    var findRoad = roads.transform.Find(roadName);
                    findRoad.gameObject.SetActive(true);
                    findRoad.GetComponent<Animator>().enabled = true;
                    // Play with normalized time 0 restarts the road's current state from its
                    // beginning.
                    findRoad.GetComponent<Animator>().Play(findRoad.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0)
                        .nameHash, 0, 0);

                    findRoad.gameObject.SetActive(true);
                    if (findRoad.GetComponent<Animator>())
                        findRoad.GetComponent<Animator>().enabled = true;

                    CameraTweenMoving();

                    if (GameObject.Find("Nika") != null)
                        GameObject.Find("Nika").transform.parent.parent =
                            roads.GetChildRecursive(roadName).parent.parent;
                    if (GameObject.Find("CargoTransform") != null)
                        GameObject.Find("CargoTransform").transform.parent =
                            roads.GetChildRecursive(roadName).parent.parent;

                    curDot = _tempFullRoad[3];
                    SetCamToCenterDot();
                    // This handler does nothing for CARGO_AUDIO.
                    _globalMessages.SendMessage(GlobalMessages.CARGO_AUDIO, null);
                    break;
                case GlobalMessages.CARGO_AUDIO:
                    break;
                case GlobalMessages.ROAD_JUMP_TO_DOT:
                    // Parameter 0 is an index into NameParts' names, and parameter 1 equal to
                    // "MAP" keeps the direct-road animation off.
                    var roadDot = roads.transform.Find(roads.GetComponent<NameParts>().GetNames[Convert.ToInt32(msg.Parameters[0])]);
                    roadDot.gameObject.SetActive(true);
                    roadDot.GetComponent<Animator>().enabled = false;
    
                    if (FindObjectOfType<ArrowRoad>(true) != null)
                        MapControllArrow(FindObjectsOfType<ArrowRoad>(true).Where(m => m.name == roads.transform.Find(roads.GetComponent<NameParts>().GetNames[Convert.ToInt32(msg.Parameters[0])]).name).First().gameObject);
    
                    RacingActivate(roadDot.gameObject);
                    if (msg.Parameters[1] != "MAP" && ShowDialogHelper.IsPanelShowingNow == false)
                        DirectRoadAnimEnabled(true);
                    break;
                case GlobalMessages.TUTORIAL_BUY_CAR_PATH:
                    // UserOnRoad 45 makes the next RoadControll start racing and zeroes it.
                    _worldModel.GetWorldProperty().GlobalMap.UserOnRoad = 45;
                    print("triggered " + TruckerStatKeys.MAP_UI_SHOWED);
                    _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED,
                        _worldModel.GetWorldProperty().GlobalMap.FullRoadName);
                    var homePath = _worldModel.GetWorldProperty().GlobalMap.fullRoadNames["Home"];
                    var findHomePath = homeImport.First(import => import.playerDot == ControllName("Home"));
                    // Path entries targeting ControllName("") are removed before the path toward
                    // the Crane is looked up, and that path's road is then selected.
                    findHomePath.path.RemoveAll(import => import.target == ControllName(""));

                    var nextRoad = findHomePath.path.First(import => import.target == ControllName("Crane"));

                    RoadControll(nextRoad.path);
    
                    MapOpenAndClosed(true);
    
                    _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED,
                        _worldModel.GetWorldProperty().GlobalMap.FullRoadName, TruckerStatKeys.MAP_UI_PARAMS_TUTORIAL);
    
                    _worldModel.GetWorldProperty().Tutorial.GlobalMapTutorial = TUTOR_BUY_CAR_SECOND;
                    break;
                case GlobalMessages.TUTORIAL_BUY_PART_PATH:
                    _worldModel.GetWorldProperty().GlobalMap.UserOnRoad = 45;

                    print("triggered " + TruckerStatKeys.MAP_UI_SHOWED);
                    _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED,
                        _worldModel.GetWorldProperty().GlobalMap.FullRoadName);

                    // Defaults to Garage-Crane. BackToTakeATruck switches to Garage-NewFactory2,
                    // and HelpPartInCrane overrides both with Garage-NewFactory1.
                    var roadPath = "Garage-Crane";
                    if (_worldModel.GetWorldProperty().GlobalMap.BackToTakeATruck)
                        roadPath = "Garage-NewFactory2";

                    if (_worldModel.GetWorldProperty().GlobalMap.HelpPartInCrane)
                        roadPath = "Garage-NewFactory1";

                    RoadControll(roadPath);
                    _ui.NavArrow(true);

                    // OpenRoad closes the map straight away toward the chosen road.
                    OpenRoad();
                    _worldModel.GetWorldProperty().Tutorial.GlobalMapTutorial = TUTOR_BUY_CAR_SECOND;
                    break;
                case GlobalMessages.TUTORIAL_BACK_TO_GARAGE:
                    _worldModel.GetWorldProperty().GlobalMap.UserOnRoad = 45;

                    // Opens after 0.5 s without posting MAP_OPENED.
                    Delay.RunAfterDelay(0.5f, () => MapOpenAndClosed(true, false));

                    _worldModel.GetWorldProperty().Tutorial.GlobalMapTutorial = TUTOR_FURNITURE_LEARNING_CONTINUE;
                    break;
                case GlobalMessages.ENABLE_MAP:
                    _mainMenuUi.SetActive(false);
                    _gameUi.SetActive(true);
                    FindObjectOfType<MapControll>().canDrag = true;
                    // Only a first parameter "tutorial" forces racing on the next road selection.
                    if (msg.Parameters.Length > 0 && msg.Parameters[0] == "tutorial")
                        _worldModel.GetWorldProperty().GlobalMap.UserOnRoad = 45;
    
                    Openmap(true);
                    break;
                case GlobalMessages.TUTORIAL_LEARNING_FURNITURE:
                    _worldModel.GetWorldProperty().GlobalMap.UserOnRoad = 45;
                    _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED,
                        _worldModel.GetWorldProperty().GlobalMap.FullRoadName);
                    // Uses the second comma entry of the Garage route list. The Factory1 case
                    // below uses the fourth, so that list needs at least four entries.
                    var modelGarage = _worldModel.GetWorldProperty().GlobalMap.fullRoadNames["Garage"];
                    RoadControll(modelGarage.Split(',')[1]);
                    Openmap(true);
    
                    MapControllArrow(FindObjectsOfType<ArrowRoad>(true)
                        .Where(m => m.name == roads.transform.Find(modelGarage.Split(',')[1]).name).First().gameObject);
                    _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED,
                        _worldModel.GetWorldProperty().GlobalMap.FullRoadName, TruckerStatKeys.MAP_UI_PARAMS_PURCHASING);
    
                    _worldModel.GetWorldProperty().Tutorial.GlobalMapTutorial = TUTOR_FURNITURE_LEARNING;

                    break;
                case GlobalMessages.TUTORIAL_LEARNING_BRICKYARD:
                    _worldModel.GetWorldProperty().GlobalMap.UserOnRoad = 45;
                    _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED,
                        _worldModel.GetWorldProperty().GlobalMap.FullRoadName);
                    var modelGarageBrick = _worldModel.GetWorldProperty().GlobalMap.fullRoadNames["Garage"];
                    RoadControll(modelGarageBrick.Split(',')[1]);
                    Openmap(true);
                    MapControllArrow(FindObjectsOfType<ArrowRoad>(true)
                        .Where(m => m.name == roads.transform.Find(modelGarageBrick.Split(',')[1]).name).First().gameObject);
                    _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED,
                        _worldModel.GetWorldProperty().GlobalMap.FullRoadName, TruckerStatKeys.MAP_UI_PARAMS_PURCHASING);

                    _worldModel.GetWorldProperty().Tutorial.GlobalMapTutorial = TUTOR_BRICKYARD_LEARNING;
                    break;
                case GlobalMessages.TUTORIAL_LEARNING_FACTORY1:
                    _worldModel.GetWorldProperty().GlobalMap.UserOnRoad = 45;
                    _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED,
                        _worldModel.GetWorldProperty().GlobalMap.FullRoadName);
                    var modelNewFactory = _worldModel.GetWorldProperty().GlobalMap.fullRoadNames["Garage"];
                    RoadControll(modelNewFactory.Split(',')[3]);
                    Openmap(true);
    
                    MapControllArrow(FindObjectsOfType<ArrowRoad>(true)
                        .Where(m => m.name == roads.transform.Find(modelNewFactory.Split(',')[3]).name).First().gameObject);
                    _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED,
                        _worldModel.GetWorldProperty().GlobalMap.FullRoadName, TruckerStatKeys.MAP_UI_PARAMS_PURCHASING);
    
                    _worldModel.GetWorldProperty().Tutorial.GlobalMapTutorial =
                        GlobalMap.TUTOR_BUY_CAR_SECOND.Replace("_SECOND", string.Empty);
                    // This case also sets ShinyPartCount to 1 alongside the tutorial stage.
                    _worldModel.GetWorldProperty().GlobalMap.ShinyPartCount = 1;
                    break;
                case GlobalMessages.TUTOR_HELP_CRANE:
                    _worldModel.GetWorldProperty().GlobalMap.UserOnRoad = 45;
    
                    // The Crane entry is used whole as a road name, so it must name a single road
                    // object.
                    RoadControll(_worldModel.GetWorldProperty().GlobalMap.fullRoadNames["Crane"]);
                    Openmap(true);
                    MapControllArrow(FindObjectsOfType<ArrowRoad>(true).Where(m =>
                        m.name == roads.transform.Find(_worldModel.GetWorldProperty().GlobalMap.fullRoadNames["Crane"])
                            .name).First().gameObject);
    
                    break;
                case GlobalMessages.TUTOR_BACK_TO_SCRAPYARD:
                    var modelPath = _worldModel.GetWorldProperty().GlobalMap.fullRoadNames["Garage"];
                    RoadControll(modelPath.Split(',')[1]);
                    MapOpenAndClosed(true);
                    _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED,
                        _worldModel.GetWorldProperty().GlobalMap.FullRoadName, TruckerStatKeys.MAP_UI_PARAMS_TUTORIAL);
                    var capo = GameObject.Find("CraneCapo/CapoPivot/capo_with_grab_palete(Clone)/palete/Tween");
                    if (capo)
                        Destroy(capo);
    
                    // With the Garage-to-Crane path removed and _returnDot set to "Crane", the
                    // next close routes differently from the Garage.
                    homeImport.Where(p => p.playerDot == ControllName("Garage")).First().path
                        .RemoveAll(t => t.target == ControllName("Crane"));
                    _returnDot = "Crane";
    
                    MapControllArrow(FindObjectsOfType<ArrowRoad>(true)
                        .Where(m => m.name == roads.transform.Find(modelPath.Split(',')[1]).name).First().gameObject);
                    break;
                case GlobalMessages.TUTOR_RESTORE_CRANE:
                    var modelRestore = _worldModel.GetWorldProperty().GlobalMap.fullRoadNames["Garage"];
                    RoadControll(modelRestore.Split(',')[0]);
                    MapOpenAndClosed(true);
                    _stats.PostEvent(TruckerStatKeys.MAP_UI_SHOWED,
                        _worldModel.GetWorldProperty().GlobalMap.FullRoadName, TruckerStatKeys.MAP_UI_PARAMS_TUTORIAL);
                    MapControllArrow(FindObjectsOfType<ArrowRoad>(true).Where(m =>
                            m.name == roads.transform.Find(modelRestore.Split(',')[0]).name).First()
                        .gameObject);
    
                    break;
                case GlobalMessages.TUTOR_CRANE_TO_FACTORY:
                    var areModelPath = _worldModel.GetWorldProperty().GlobalMap.fullRoadNames["Garage"];
                    RoadControll(areModelPath.Split(',')[2]);
                    // Resets the stored "PanelHasShown" flag in PlayerPrefs to false.
                    PlayerPrefsX.SetBool("PanelHasShown", false);
                    StartCoroutine(SetCamToCenterDotWithDelay());
    
                    homeImport.Where(p => p.playerDot == ControllName("Garage")).First().path
                        .RemoveAll(t => t.target == ControllName("Crane"));
                    // The Crane path is replaced by a direct path to
                    // ControllName("Crane,Factory2") through the second Garage entry.
                    homeImport.Where(p => p.playerDot == ControllName("Garage")).First().path
                        .Add(new HomeImport.Path(ControllName("Crane,Factory2"), areModelPath.Split(',')[1], true));
    
                    OpenRoad();
    
                    // Hiding MessageArrow is one of the conditions TryToStartTutorial checks
                    // before it fires.
                    GameObject.Find("Game/BalloonSystem").transform.GetChildRecursive("MessageArrow").gameObject
                        .SetActive(false);

                    _worldModel.GetWorldProperty().Tutorial.GlobalMapTutorial = TUTOR_BUY_CAR_SECOND;
                    break;
                case GlobalMessages.TRACK_GLOBAL_MAP:
                    if (ShowDialogHelper.IsPanelShowingNow)
                        break;
                    // Enum.Parse throws for a name that is not a GameState member.
                    var state = Enum.Parse<GameState>(msg.Parameters[0]);
                    TrackGlobalMap(state);
                    break;

        }
    }

    private void OnConsoleCommand(CommandModel cmd) {
        // Both "m" and "map" open the map through the same ENABLE_MAP message the game uses.
        if (cmd.Name is "m" or "map") _globalMessages.SendMessage(GlobalMessages.ENABLE_MAP, null);
    }

    private IEnumerator SetCamToCenterDotWithDelay(string anotherDot = "")
    {
        yield return new WaitForSeconds(0.1f);

        // The camera is placed at a fixed height. The holder target sits 53 units back in z, or at
        // the named road under "Roads/" when one is given.
        Camera.main.transform.position = Vector3.up * -1.6735f;
        var mapControll = gameObject.GetComponent<MapControll>();
        var holderPosition = mapControll.holder.transform.position + new Vector3(0f, 0f, -53f);
        if (anotherDot != "")
        {
            var pathStringPosition = mapControll.gameObject.transform.Find("Roads/" + anotherDot);
            holderPosition = pathStringPosition.position + new Vector3(0f, -0.02f, -53f);
        }

        mapControll.HolderTween.SetValue(holderPosition, new Vector3(0f, -0.6f, -53f));
        mapControll.HolderTween.From();

        yield return null;
    }

    private void TrackGlobalMap(GameState gameState)
    {
        // Posts one event, "open" for StartGame and "close" otherwise, joining six values with
        // "||". For example, "3||1||2||0||4||1".
        _stats.PostEvent(
            TruckerStatKeys.GLOBAL_MAP_SESSION,
            gameState == GameState.StartGame ? TruckerStatKeys.GLOBAL_MAP_OPEN : TruckerStatKeys.GLOBAL_MAP_CLOSE,
            _stats.GetData(TruckerStatKeys.CRAFTED_TRUCKS) + "||" +
            _stats.GetData(TruckerStatKeys.WORKSHOP_PURCHASED) + "||" +
            _stats.GetData(TruckerStatKeys.WORKSHOP_ATTEMPTS) + "||" +
            _stats.GetData(TruckerStatKeys.CRANE_PURCHASED) + "||" +
            _worldModel.GetWorldProperty().GlobalMap.FactoryLandMarkCount[0] + "||" +
            _worldModel.GetWorldProperty().GlobalMap.FactoryLandMarkCount[1]
            , false);
    }
}
