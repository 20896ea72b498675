using UnityEngine;
using Zenject;

/// <summary>
/// Zenject installer holding scene references set in the Inspector; InstallBindings is where
/// container bindings are declared.
/// </summary>
public class TruckerInstaller : MonoInstaller
{
    [SerializeField]
    private TruckerStats _truckerStats;
    [SerializeField]
    private ABNTestManager _abnTests;
    [SerializeField]
    private Localization _localization;
    [SerializeField]
    private global::com.telrovex.debug.DebugConsole _console;
    [SerializeField]
    private Tutorial _tutorial;
    [SerializeField]
    private UI _ui;
    [SerializeField]
    private CrossThreadDispatcher _crossThreadDispatcher;
    [SerializeField]
    private AudioManager _audioManager;
    [SerializeField]
    private Canvas _balanceCanvas;
    [SerializeField]
    private CargoControl _cargoControl;
    [SerializeField]
    private MapZoom _mapZoom;
    [SerializeField]
    private GlobalMap _globalMap;
    [SerializeField]
    private RacingControl _racingControl;

    private IWorldModel _worldModel;
    private IBootstrapManager _bootstrap;
    
    /// <summary>
    /// Returns null here, so anything built from it gets no world model.
    /// </summary>
    private IWorldModel GenerateModel() => null;
    
    /// <summary>
    /// Declares no bindings, so nothing is registered with the container from this installer.
    /// </summary>
    public override void InstallBindings()
    {
    }
}
