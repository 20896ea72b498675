using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;

/// <summary>
/// class manages of construction crane behaviour from UI
/// </summary>
public class CraneUIController : MonoBehaviour
{
    /// <summary>
    /// general UI
    /// </summary>
    [Inject]
    private UI _ui;
    /// <summary>
    /// truck params
    /// </summary>
    [Inject]
    private ITruckerStats _stats;
    /// <summary>
    /// Main
    /// </summary>
    [Inject]
    private IWorldModel _worldModel;
    /// <summary>
    /// Main
    /// </summary>
    [SerializeField]
    private Game game;
    /// <summary>
    /// Main
    /// </summary>
    [SerializeField]
    private CamControl camControl;
    /// <summary>
    /// main game UI, not a cran UI
    /// </summary>
    [SerializeField]
    private GameObject gameUI;
    /// <summary>
    /// crane view on map
    /// </summary>
    [SerializeField]
    private GameObject craneForCam;
    /// <summary>
    /// crane for ore truck view on map
    /// </summary>
    [SerializeField]
    private GameObject oreCraneForCam;
    /// <summary>
    /// autocrane view on map
    /// </summary>
    [SerializeField]
    private GameObject autoCraneForCam;
    /// <summary>
    /// max power button
    /// </summary>
    [SerializeField]
    private EventTrigger maxPower;
    /// <summary>
    /// crane import cube on map
    /// </summary>
    [SerializeField]
    private GameObject craneOreImport;
    /// <summary>
    /// import button
    /// </summary>
    [SerializeField]
    private GameObject enableCraneOreImport;
    /// <summary>
    /// pressed button
    /// </summary>
    [SerializeField]
    private GameObject disableCraneOreImport;
    /// <summary>
    /// crane UI
    /// </summary>
    [SerializeField]
    private GameObject craneUI;
    /// <summary>
    /// Manual crane control button
    /// </summary>
    [SerializeField]
    private GameObject enableCraneControl;
    /// <summary>
    /// Pressed manual crane control button
    /// </summary>
    [SerializeField]
    private GameObject disableCraneControl;
    /// <summary>
    /// Manual crane clamp open button open
    /// </summary>
    [SerializeField]
    private GameObject openClamp;
    /// <summary>
    /// Manual crane clamp open image
    /// </summary>
    [SerializeField]
    private GameObject closedClamp;
    /// <summary>
    /// Auto crane UI
    /// </summary>
    [SerializeField]
    private GameObject autoCraneUI;
    /// <summary>
    /// Auto crane 'disabled' button
    /// </summary>
    [SerializeField]
    private GameObject enableAutoCraneControl;
    /// <summary>
    /// Auto crane 'enabled' button
    /// </summary>
    [SerializeField]
    private GameObject disableAutoCraneControl;
    /// <summary>
    /// true if auto crane is enabled
    /// </summary>
    private bool _autoCraneEnabled;
    /// <summary>
    /// true if import crane is enabled
    /// </summary>
    private bool _craneOreEnabled;
    /// <summary>
    /// true if manual crane is enabled
    /// </summary>
    private bool _craneEnabled;

    /// <summary>
    /// Set by the map when the player arrives on the tutorial's route: the tutorial goes on at the
    /// crane, and ReturnDot is the dot to go back to afterwards.
    /// </summary>
    public bool ContinueTutorial { get; set; }

    public string ReturnDot { get; set; }

    /// <summary>
    /// click on Auto crane 'disabled' button
    /// </summary>
    public void EnableAutoCraneControlButton() => AutoCraneControlButton(true);

    /// <summary>
    /// click on Auto crane 'enabled' button
    /// </summary>
    public void DisableAutoCraneControlButton() => AutoCraneControlButton(false);

    /// <summary>
    /// click on import button to enable import crane
    /// </summary>
    public void EnableCraneOreImportButton() => CraneOreImportButton(true);

    /// <summary>
    /// Click on the pressed import button to turn the import crane off.
    /// </summary>
    public void DisableCraneOreImportButton() => CraneOreImportButton(false);

    /// <summary>
    /// Click on the manual crane button to turn manual control on.
    /// </summary>
    public void EnableCraneImportButton() => CraneImportButton(true);

    /// <summary>
    /// Click on the pressed manual crane button to turn manual control off.
    /// </summary>
    public void DisableCraneImportButton() => CraneImportButton(false);

    /// <summary>
    /// Shared handler for both import buttons; isEnable gives the target state.
    /// </summary>
    private void CraneOreImportButton(bool isEnable)
    {
        _craneOreEnabled = isEnable;
        craneOreImport.SetActive(isEnable);
        enableCraneOreImport.SetActive(!isEnable);
        disableCraneOreImport.SetActive(isEnable);
        SwitchControl(isEnable, oreCraneForCam, GameState.BoardingOre);
    }

    /// <summary>
    /// Shared handler for both manual crane buttons; isEnable gives the target state. The clamp starts open.
    /// </summary>
    private void CraneImportButton(bool isEnable)
    {
        _craneEnabled = isEnable;
        craneUI.SetActive(isEnable);
        enableCraneControl.SetActive(!isEnable);
        disableCraneControl.SetActive(isEnable);
        openClamp.SetActive(isEnable);
        closedClamp.SetActive(false);
        SwitchControl(isEnable, craneForCam, GameState.BoardingCrane);
    }

    /// <summary>
    /// Shared handler for both auto crane buttons; isEnable gives the target state.
    /// </summary>
    private void AutoCraneControlButton(bool isEnable)
    {
        _autoCraneEnabled = isEnable;
        autoCraneUI.SetActive(isEnable);
        enableAutoCraneControl.SetActive(!isEnable);
        disableAutoCraneControl.SetActive(isEnable);
        SwitchControl(isEnable, autoCraneForCam, GameState.BoardingCrane);
    }

    /// <summary>
    /// Control goes to a crane (the game UI and max power button hide, the camera follows the crane's
    /// view) or back to the car. Leaving a crane that the map's tutorial route led to returns to
    /// ReturnDot.
    /// </summary>
    private void SwitchControl(bool isEnable, GameObject forCam, GameState state)
    {
        gameUI.SetActive(!isEnable);
        maxPower.gameObject.SetActive(!isEnable);
        camControl.SetCamFollow(isEnable ? forCam : game.curCar, FindObjectOfType<Cinemachine.CinemachineVirtualCamera>().m_Lens.OrthographicSize);
        _worldModel.SwitchState(isEnable ? state : _worldModel.PreviousState);
        if (isEnable)
        {
            _stats.SwitchToCrane();
            return;
        }
        _stats.SwitchToCar();
        if (!ContinueTutorial)
            return;
        ContinueTutorial = false;
        if (!string.IsNullOrEmpty(ReturnDot))
            game.JumpToDot(ReturnDot);
    }
}
