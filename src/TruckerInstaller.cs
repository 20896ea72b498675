/*
 * A Zenject MonoInstaller that fills the scene's dependency container. Zenject calls
 * InstallBindings while the context installs. That method puts the container in ServiceLocator,
 * installs the signal bus, and binds the scene objects assigned in the Inspector. It also loads or
 * creates the world model from the serialized stats, then binds components found in the hierarchy
 * and classes the container builds itself. Components with [Inject] fields, such as DiscountTimer
 * and Factory, receive these single instances.
 */
using com.dalrenia.utils;
using UnityEngine;
using Zenject;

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
    /// The world model loaded from its save, or a new one on a first start.
    /// </summary>
    private IWorldModel GenerateModel() => (IWorldModel)WorldModel.Load(_truckerStats) ?? new WorldModel(_truckerStats);
    
    /// <summary>
    /// Binds every injected service: the scene's components from the references above, the rest as
    /// single instances.
    /// </summary>
    public override void InstallBindings()
    {
        // The container goes into the static before any binding is added, so code that is not
        // built by injection can resolve services through it.
        ServiceLocator.Container = Container;
        // This must come before DeclareSignal, because declaring a signal needs the installed
        // signal bus.
        SignalBusInstaller.Install(Container);
        Container.DeclareSignal<CargoUpdated>();

        // BindInterfacesAndSelfTo registers the instance under its concrete type and every
        // interface it has, so an injected ITruckerStats field gets this object.
        Container.BindInterfacesAndSelfTo<TruckerStats>().FromInstance(_truckerStats).AsSingle();
        // The model is built during installation from the serialized stats, then kept in the field
        // and bound as a ready instance.
        _worldModel = GenerateModel();
        // This binding is made only under IWorldModel, so only that type resolves to the model.
        Container.Bind<IWorldModel>().FromInstance(_worldModel).AsSingle();
        Container.BindInterfacesAndSelfTo<ABNTestManager>().FromInstance(_abnTests).AsSingle();
        Container.Bind<ILocalizationProvider>().FromInstance(_localization).AsSingle();
        // Nothing is passed in here: the container builds one LocalizationLoader itself when
        // ILocalizationLoader is first requested.
        Container.Bind<ILocalizationLoader>().To<LocalizationLoader>().AsSingle();
        Container.BindInterfacesAndSelfTo<global::com.telrovex.debug.DebugConsole>().FromInstance(_console).AsSingle();
        Container.BindInterfacesAndSelfTo<Tutorial>().FromInstance(_tutorial).AsSingle();
        Container.Bind<UI>().FromInstance(_ui).AsSingle();
        Container.Bind<CrossThreadDispatcher>().FromInstance(_crossThreadDispatcher).AsSingle();
        Container.BindInterfacesAndSelfTo<AudioManager>().FromInstance(_audioManager).AsSingle();
        Container.Bind<Canvas>().FromInstance(_balanceCanvas).AsSingle();
        Container.BindInterfacesAndSelfTo<CargoControl>().FromInstance(_cargoControl).AsSingle();
        Container.BindInterfacesAndSelfTo<MapZoom>().FromInstance(_mapZoom).AsSingle();
        Container.BindInterfacesAndSelfTo<GlobalMap>().FromInstance(_globalMap).AsSingle();
        Container.BindInterfacesAndSelfTo<RacingControl>().FromInstance(_racingControl).AsSingle();

        // FromComponentInHierarchy searches the scene for an existing component instead of using a
        // serialized reference.
        Container.BindInterfacesAndSelfTo<Game>().FromComponentInHierarchy().AsSingle();
        Container.BindInterfacesAndSelfTo<WindowManager>().FromComponentInHierarchy().AsSingle();
        Container.BindInterfacesAndSelfTo<SubscriptionManager>().FromComponentInHierarchy().AsSingle();
        // From here on there is no From clause, so the container builds one of each class and
        // fills its dependencies from the bindings above.
        Container.BindInterfacesAndSelfTo<GlobalMessages>().AsSingle();
        Container.BindInterfacesAndSelfTo<NetworkManager>().AsSingle();
        Container.BindInterfacesAndSelfTo<ShopManager>().AsSingle();
        Container.BindInterfacesAndSelfTo<PromoManager>().AsSingle();
        // This class resolves only through IBootstrapManager.
        Container.Bind<IBootstrapManager>().To<BootstrapManager>().AsSingle();
        Container.BindInterfacesAndSelfTo<AppodealAdsManager>().AsSingle();
        Container.BindInterfacesAndSelfTo<SubscriptionBonusService>().AsSingle();
        Container.BindInterfacesAndSelfTo<YandexAppMetricaSink>().AsSingle();
    }
}
