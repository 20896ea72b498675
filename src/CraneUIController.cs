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
    public void EnableAutoCraneControlButton()
    {
    }

    /// <summary>
    /// click on Auto crane 'enabled' button
    /// </summary>
    public void DisableAutoCraneControlButton()
    {
    }

    /// <summary>
    /// click on import button to enable import crane
    /// </summary>
    public void EnableCraneOreImportButton()
    {
    }

    /// <summary>
    /// Click on the pressed import button to turn the import crane off. Empty body, so
    /// _craneOreEnabled is unchanged.
    /// </summary>
    public void DisableCraneOreImportButton()
    {
    }

    /// <summary>
    /// Click on the manual crane button to turn manual control on. Empty body, so _craneEnabled is
    /// unchanged.
    /// </summary>
    public void EnableCraneImportButton()
    {
    }

    /// <summary>
    /// Click on the pressed manual crane button to turn manual control off. Empty body.
    /// </summary>
    public void DisableCraneImportButton()
    {
    }

    /// <summary>
    /// Shared handler for both import buttons; isEnable gives the target state. Empty body, so
    /// neither button's visibility changes.
    /// </summary>
    private void CraneOreImportButton(bool isEnable)
    {
    }

    /// <summary>
    /// Shared handler for both manual crane buttons; isEnable gives the target state. Empty body.
    /// </summary>
    private void CraneImportButton(bool isEnable)
    {
    }

    /// <summary>
    /// Shared handler for both auto crane buttons; isEnable gives the target state. Empty body, so
    /// _autoCraneEnabled stays false.
    /// </summary>
    private void AutoCraneControlButton(bool isEnable)
    {
    }
}
