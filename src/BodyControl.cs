/*
 * Tracks the cargo a truck body carries, sums its weight against maxMass for the UI and the lift
 * torque, and drives the body and door hinge motors. Init registers SaveCargosModel with INeedSave
 * and decides whether cargo must be reloaded. OnEnable then runs LoadCargosModel once, which
 * rebuilds the cargo list from a PlayerPrefs string keyed by the current map. That string holds
 * name:weight pairs joined by '|', a ';', every cargo object name joined by '#', and a final ';'.
 * Two coroutines share the cargo list: one picks up loose cargo inside the cargo trigger, the
 * other briefly freezes carried cargo; a stop call ends each by bumping its run counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zenject;

public class BodyControl : MonoBehaviour
{
    [Inject] private ICargoControl _cargoControl;
    [Inject] private IWorldModel _worldModel;
    [Inject] private UI _ui;
    public HingeJoint2D body;
    public HingeJoint2D bodyDor;
    private JointMotor2D bodyMotor;
    private JointMotor2D bodyDorMotor;
    private bool bodyDorUseMotor;
    public ContactFilter2D filter;
    /// <summary>
    /// Cargo carried by this body and the list its weight is summed from; StaticCargo,
    /// LoadCargosModel and EasyTakeRevivalArea rewrite it. It is null until Init runs.
    /// </summary>
    private List<CargoState> _cargos;
    /// <summary>
    /// The first box collider tagged TriggerForCargo that this body entered. Loaded cargo is
    /// parented to it, and EasyTakeRevivalArea tests cargo positions against it.
    /// </summary>
    private BoxCollider2D triggerForCargoParent;
    private JointMotor2D jointMotor;
    /// <summary>
    /// Only a main body saves and loads cargo and writes the mass to the UI.
    /// </summary>
    public bool mainBodyControl;
    public int curMass;
    public int maxMass;
    public int standardMassTorque;
    public int overMassTorque;
    public bool overMass;
    public Transform lights;
    private bool _isInited;
    /// <summary>
    /// Saved cargo names that make LoadCargosModel mark a cargo as complex.
    /// </summary>
    private static string[] COMPLEX_CARGOS = new[] { "resource_20", "resource_21", "resource_22" };
    public List<CargoState> Cargos => _cargos;
    private bool _shouldReloadCargo;

    [SerializeField]
    bool _traktorTrailer = false; 

    /// <summary>
    /// Objects written to and restored from the save string. EasyTakeRevivalArea adds each object
    /// here only once, and RemoveCargoFromCarAndTrailers destroys them.
    /// </summary>
    public List<GameObject> cargosGameObjects = new List<GameObject>();

    /// <summary>
    /// Kind of load in the body, one of the CargoState constants (CargoState.Empty...).
    /// </summary>
    public int cargoState;
    /// <summary>
    /// Drag of the body's hand brake; 1 marks a fully loaded body.
    /// </summary>
    public float curHandBrakeHB2Drag;
    /// <summary>
    /// Set when the car pulls away forward, so FixAfterComeBack holds the cargo still once.
    /// </summary>
    public bool fixTimeAfterCameBack;
    public float fixTime = 1f;
    /// <summary>
    /// Run counters: each coroutine call takes a new number, and a stop call bumps the counter so
    /// the running loop sees a mismatch and ends.
    /// </summary>
    private int _fixRun;
    private int _revivalRun;
    /// <summary>
    /// Last state FreezeCargo applied, so repeating the same state does nothing.
    /// </summary>
    private bool _cargoFrozen;

    void Start()
    {
        if (!_isInited)
            Init();
    }

    private void Init()
    {
        _cargos = new List<CargoState>();

        INeedSave.AddToSaveList(SaveCargosModel);
        _isInited = true;
        InitUI();
        // Cargo is reloaded only when the map key changed since the last cargo map, or always for
        // a tractor trailer.
        _shouldReloadCargo = (_worldModel.CurCargoMapKey != _worldModel.LastCargoMapKey) || _traktorTrailer;
    }

    private void InitUI()
    {
        // A main body shows the trailer button unless the level is a tank. Any other body shows it
        // only when the cargo control holds trailer cargo states, and always sets the new-active
        // variant.
        if (mainBodyControl)
        {
            INeedSave.AddToSaveList(SaveCargosModel);
            if (!_worldModel.CurLevelConfig.isTank)
            {
                _ui.SetActiveButtonInTrailrt(true);
            }
            else
            {
                _ui.SetActiveButtonInTrailrt(false);
            }
        }
        else
        {
            if (_cargoControl.CargosTrailerState.Count > 0)
            {
                _ui.SetActiveButtonInTrailrt(true);
            }

            _ui.SetActiveButtonInTrailrtWithNewActive(true);
        }

        if (!_worldModel.CurLevelConfig.driverBehindTheWheel)
        {
            _ui.StopButton();
        }
    }

    public void LightOnOff()
    {
        lights.gameObject.SetActive(!lights.gameObject.activeSelf);
    }

    /// <summary>
    /// Detaches every listed cargo, gives its rigidbody the passed constraints, then empties the
    /// list. The mass is recomputed to 0.
    /// </summary>
    public void StaticCargo(RigidbodyConstraints2D rigidbodyConstraints2D)
    {
        // BUG-4176: remove the static cargo from the car as well
        foreach (CargoState cargo in _cargos)
        {
            cargo.transform.parent = null;
            cargo.isTaken = false;
            cargo.transform.GetComponent<Rigidbody2D>().constraints = rigidbodyConstraints2D;
        }

        _cargos.Clear();
        // The list is now empty, so curMass becomes 0 and overMass is true only when maxMass is 0
        // or below.
        CargoMassUpdate(false);
    }
    
    public void RemoveCargoFromCarAndTrailers()
    {
        // Releases every CargoState in the scene, not just this body's list, so cargo on trailers
        // is freed too. Only the objects in cargosGameObjects are destroyed.
        var stateObjects = FindObjectsOfType<CargoState>();
        foreach (CargoState cargo in stateObjects)
        {
            cargo.container = null;
            cargo.transform.parent = null;
            cargo.isTaken = false;
        }

        for (int i = 0; i < this.cargosGameObjects.Count; i++)
        {
            Destroy(cargosGameObjects[i]);
        }

        cargosGameObjects.Clear();
        // _cargos is cleared without CargoMassUpdate, so curMass keeps its last value until the
        // next update.
        _cargos.Clear();
    }

    public void SetActiveTrailerToUi()
    {
        // A main body with cargo shows both trailer buttons. An empty main body on a level with a
        // driver behind the wheel shows only the new-active one. Every other case hides the
        // trailer button.
        if (mainBodyControl)
        {
            if (_cargos.Count > 0)
            {
                _ui.SetActiveButtonInTrailrt(true);
                _ui.SetActiveButtonInTrailrtWithNewActive(true);

                return;
            }

            if (_worldModel.CurLevelConfig.driverBehindTheWheel)
            {
                _ui.SetActiveButtonInTrailrtWithNewActive(true);

                return;
            }
        }
        
        _ui.DeActiveButtonInTrailrt();
    }
    
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (mainBodyControl && !_worldModel.IsSandArea)
        {
            AudioPlayer.Instance.Play("show1_trigger_enter_tires");
        }

        if (collision.tag == "TriggerForCargo")
        {
            // Only the first cargo trigger is kept. A non-box collider casts to null, so the field
            // stays empty and a later trigger can still fill it.
            if (triggerForCargoParent == null)
            {
                triggerForCargoParent = collision as BoxCollider2D;
            }
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (mainBodyControl && !_worldModel.IsSandArea)
        {
            AudioPlayer.Instance.Play("show1_trigger_exit_tires");
        }
    }

    /// <summary>
    /// Sums the weight of live cargo that is marked taken. With clear set to true the sum is 0.
    /// overMass is set from maxMass on: 60 of 50 sets it, a later 20 clears it. The main body shows
    /// the mass, the limit and the over-mass in the UI.
    /// </summary>
    public void CargoMassUpdate(bool clear)
    {
        int totalMass = 0;

        if (!clear)
            foreach (var cargo in _cargos)
            {
                if (!cargo) continue;
                if (cargo.isTaken)
                {
                    var cs = cargo as CargoState;
                    if (cs)
                        totalMass += cs.weight;
                    else
                    {
                        var wcs = cargo as CargoStateForOpenCharge;
                        if (wcs)
                        {
                            totalMass += wcs.weight;
                        }
                    }
                }
            }

        this.curMass = totalMass;
        // Reaching the limit exactly counts as over mass: 50 of 50 sets overMass.
        overMass = totalMass >= maxMass;
        if (mainBodyControl)
        {
            _ui.SetCurMass();
            _ui.maxMass.text = maxMass.ToString();
            _ui.overMassOn.SetActive(overMass);
            _ui.overMassOff.SetActive(!overMass);
        }
    }
    public void BodyUpAndDown(bool Up)
    {             
        if (Up)
        {
            // Raising the body also drives the door open at a higher speed. Lowering reverses only
            // the body motor and stops driving the door. An over-mass load lifts with overMassTorque.
            body.motor = new JointMotor2D { motorSpeed = 1.5f, maxMotorTorque = overMass ? overMassTorque : standardMassTorque };
            bodyDor.motor = new JointMotor2D { motorSpeed = 7f, maxMotorTorque = 1000000 };
            bodyDorUseMotor = true;
        }
        else
        {
            body.motor = new JointMotor2D { motorSpeed = -1 * 1.5f, maxMotorTorque = overMass ? overMassTorque : standardMassTorque };
            bodyDorUseMotor = false;
        }
        // The door motor values from the last raise stay on the joint but are unused while
        // useMotor is false.
        bodyDor.useMotor = bodyDorUseMotor;
    }
    void OnEnable()
    {
        // Unity calls OnEnable before Start, so Init normally runs here and Start covers the other
        // case. Later enables of a main body register the save handler again.
        if (!_isInited)
            Init();
        else
        {
            if (mainBodyControl)
            {
                INeedSave.AddToSaveList(SaveCargosModel);
            }
        }

        // Loads at most once each time Init sets the flag.
        if (_shouldReloadCargo)
        {
            LoadCargosModel();
            _shouldReloadCargo = false;
        }
    }
    void OnDisable()
    {
        if (mainBodyControl)
        {
            // INeedSave is asked to save before the handler is removed, and the cargo is also
            // saved directly.
            INeedSave.AddToSaveForceBeforeRemoveHandler(SaveCargosModel);
            SaveCargosModel();
        }
    }

   
    /// <summary>
    /// Saves when the app loses focus; regaining focus does nothing.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        if (mainBodyControl)
        {
            if (!hasFocus)
            {
                this.SaveCargosModel();
            }
        }
    }
    private void SaveCargosModel()
    {
        Debug.Log($"{mainBodyControl} Try to save cargoStates");
        // Other bodies return after the first log line and write nothing.
        if (mainBodyControl == false) return;
        Debug.Log($"try to save cargoStates {cargosGameObjects.Count}");

        string save = string.Empty;
        // Pairs are written only for objects that have a CargoState, while the name list below
        // includes every object, so the two lists can differ in length. For example, objects A
        // weighing 30 and B weighing 10 give "A:30|B:10;A#B;".
        for (int i = 0; i < cargosGameObjects.Count; i++)
        {
            var cargoState = cargosGameObjects[i].GetComponent<CargoState>();
            if (cargoState != null)
            {
                save += cargosGameObjects[i].name + ":" + cargoState.weight + "|";
            }
        }

        // The trailing separator is trimmed. An empty list saves ";;".
        if (save.EndsWith("|"))
            save = save.Substring(0, save.Length - 1);

        save += ";";

        for (int i = 0; i < cargosGameObjects.Count; i++)
        {
            save += cargosGameObjects[i].name + "#";
        }
        
        if (save.EndsWith("#"))
            save = save.Substring(0, save.Length - 1);

        save += ";";
        
        Debug.Log($"TEST_PLAYER_PREFS {save}");
        // The key is per map, see SavedCargoKey.
        PlayerPrefs.SetString(this.SavedCargoKey, save);
    }

    private void LoadCargosModel() 
    {
        // A tractor trailer never restores saved cargo and releases whatever it holds instead.
        if (_traktorTrailer)
        {
            StaticCargo(RigidbodyConstraints2D.None);
            return;
        }

        // Nothing is loaded while objects are already listed, or on a body that is not the main
        // one.
        if(cargosGameObjects.Count > 0)
            return;
        if(!mainBodyControl)  return;

        string save = PlayerPrefs.GetString(this.SavedCargoKey, string.Empty);
        Debug.Log($"TEST_PLAYER_PREFS_Load {save}");

        // With no save for this map, any held cargo is released.
        if (string.IsNullOrEmpty(save))
        {
            StaticCargo(RigidbodyConstraints2D.None);
            return;
        }
        
        // Split always returns an array, so this only checks for at least one ';'. For ";;" the
        // first section is empty, so no cargo is added and cargosGameObjects is cleared.
        if (save.Split(';') != null && save.Split(';').Length >= 2)
        {
            Debug.Log("Load save");
            // Mass is updated before the list is rebuilt, after each added cargo, and once at the
            // end.
            CargoMassUpdate(false);
            for (int i = 0; i < cargosGameObjects.Count; i++)
            {
                Destroy(cargosGameObjects[i]);
            }

            _cargos.Clear();


            string[] splitSave;
            
                splitSave = save.Split(';');
            
                // The first section holds name:weight pairs; the second holds object names used to
                // find each scene object.
                string[] cargos = splitSave[0].Split('|');
            string[] allCargoNames= null;
            
            if(splitSave.Length > 1)
                allCargoNames = splitSave[1].Split('#');
          
            if (cargos.Length > 0 && cargos[0] != string.Empty)
                for (int i = 0; i < cargos.Length; i++)
                {
                    if (cargos[i] == string.Empty)
                        continue;
                    
                    GameObject cargoStateObject = null;
                    // The i-th pair is matched with the i-th name. The object is found by name
                    // among all CargoState objects, inactive ones included, and the pair is
                    // skipped when none matches.
                    if(allCargoNames != null)
                        if (this.GetCargoObject(allCargoNames[i], out cargoStateObject) == false) 
                            continue;

                    cargoStateObject.SetActive(true);
                    
                    var cargoState = cargoStateObject.GetComponent<CargoState>();
                    if (cargoState != null)
                    {
                        string cargo = cargos[i];
                        string[] keyAndWeight = cargo.Split(':');
                        // The weight is the text after ':'. int.Parse throws on a non-number,
                        // which ends the rest of the load.
                        cargoState.weight = int.Parse(keyAndWeight[1]);
                        

                        bool isComplex = COMPLEX_CARGOS.Any(x => x == keyAndWeight[0]);
                        cargoState.asComplex(isComplex);
                        
                        if (_cargos != null)
                        {
                            CargoMassUpdate(false);

                            // With a known cargo trigger, the cargo is placed at the trigger box
                            // centre (position plus offset, z kept) and parented to it. Without
                            // one it is only marked taken and listed.
                            if(triggerForCargoParent)
                                cargoState.container = triggerForCargoParent.gameObject;
                            if(triggerForCargoParent)
                                cargoState.transform.position = new Vector3(triggerForCargoParent.transform.position.x + triggerForCargoParent.offset.x, triggerForCargoParent.transform.position.y + triggerForCargoParent.offset.y, triggerForCargoParent.transform.position.z);
                            if(triggerForCargoParent)
                                cargoState.transform.parent = triggerForCargoParent.transform;

                                cargoState.isTaken = true;
                            
                            if(triggerForCargoParent)
                                triggerForCargoParent.gameObject.SetActive(true);
                            this._cargos.Add(cargoState);
                            this.cargosGameObjects.Add(cargoStateObject);
                                
                            if(mainBodyControl && cargoState != null){
                                while (cargoState.inWater) 
                                    cargoState.inWater = false;
                            }
                        }
                    }
                }
            else 
                cargosGameObjects.Clear();

            // The final update covers the case where no pair was added.
            CargoMassUpdate(false);
        }
        else
            StaticCargo(RigidbodyConstraints2D.None);
    }

    /// <summary>
    /// While the car is driven, loose cargo lying in the body's cargo area is taken on board.
    /// Runs until StopRevivalAreaCoroutine.
    /// </summary>
    public IEnumerator EasyTakeRevivalArea()
    {
        // The loop runs until StopRevivalAreaCoroutine or a newer call changes _revivalRun.
        int run = ++_revivalRun;
        while (run == _revivalRun)
        {
            if (triggerForCargoParent && _cargos != null)
            {
                foreach (CargoState cargo in FindObjectsOfType<CargoState>())
                {
                    // Cargo already taken, or whose pivot lies outside the trigger box, is
                    // skipped. A cargo picked up here is marked taken, so later frames skip it.
                    if (cargo.isTaken || !triggerForCargoParent.OverlapPoint(cargo.transform.position))
                        continue;
                    cargo.container = triggerForCargoParent.gameObject;
                    cargo.transform.parent = triggerForCargoParent.transform;
                    cargo.isTaken = true;
                    _cargos.Add(cargo);
                    // Keeps the save list free of duplicate objects.
                    if (!cargosGameObjects.Contains(cargo.gameObject))
                        cargosGameObjects.Add(cargo.gameObject);
                    CargoMassUpdate(false);
                }
            }
            // Scans once per frame.
            yield return null;
        }
    }

    public void StopRevivalAreaCoroutine()
    {
        _revivalRun++;
    }

    /// <summary>
    /// After the car pulls away forward, holds the carried cargo still for fixTime seconds so it
    /// does not slide off. Stopped early by StopFixAfterComeBackCoroutine.
    /// </summary>
    public IEnumerator FixAfterComeBack()
    {
        int run = ++_fixRun;
        if (!fixTimeAfterCameBack)
            yield break;
        // The flag is consumed, so the hold happens once per pull-away.
        fixTimeAfterCameBack = false;
        FreezeCargo(true);
        // Counts frame time up to fixTime; 1 second at 60 fps is about 60 frames. A stop call or a
        // newer run ends the wait early.
        for (float time = 0f; time < fixTime && run == _fixRun; time += Time.deltaTime)
            yield return null;
        // Only the run that is still current unfreezes; a stop call has already unfrozen.
        if (run == _fixRun)
            FreezeCargo(false);
    }

    public void StopFixAfterComeBackCoroutine()
    {
        _fixRun++;
        FreezeCargo(false);
    }

    private void FreezeCargo(bool freeze)
    {
        // Repeating the current state returns at once. Unfreezing sets None, which drops any other
        // constraints a cargo had.
        if (_cargos == null || _cargoFrozen == freeze)
            return;
        _cargoFrozen = freeze;
        foreach (CargoState cargo in _cargos)
        {
            Rigidbody2D body = cargo ? cargo.GetComponent<Rigidbody2D>() : null;
            if (body)
                body.constraints = freeze ? RigidbodyConstraints2D.FreezeAll : RigidbodyConstraints2D.None;
        }
    }

    private bool GetCargoObject(string cargoName, out GameObject result)
    {
        // Inactive objects are searched too. With duplicate names, the first one found is used.
        var allCargoStates = FindObjectsOfType<CargoState>(true);
        result = Array.Find(allCargoStates, s => s.transform.name == cargoName)?.gameObject;
        return result != null;
    }
    

    private string SavedCargoKey
    {
        get
        {
            // The key follows the current map of the current world map. A tractor trailer uses a
            // double underscore, so for map key m1 the keys are cargos_for_scene_m1 and
            // cargos_for_scene__m1.
            var worldMap = _worldModel.WorldMaps[_worldModel.CurWorldMapKey];
            var map = worldMap.maps[worldMap.currentMapIndex];
            if(_traktorTrailer)
            {
                return "cargos_for_scene__" + map.key;
            }
            return "cargos_for_scene_" + map.key;
        }
    }
}
