// The host's part of the start: builds the game scene in code, as the scene file and the Inspector
// would, then installs the bindings and injects every component. Missing art is a blank placeholder.
// Each job area fills its part of the scene in a file of its own (TruckersScene.<Area>.cs) through the
// partial Build*/Fit*/Finish* steps below; an area without a file adds nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using Zenject;
using Object = UnityEngine.Object;

public sealed partial class TruckersScene
{
    // The scene's root objects and the components each one holds.
    static readonly (string name, Type[] components)[] Layout =
    {
        ("Installer", new[] { typeof(TruckerInstaller) }),
        ("Services", new[] { typeof(TruckerStats), typeof(ABNTestManager), typeof(Localization), typeof(CrossThreadDispatcher),
            typeof(AudioManager), typeof(SubscriptionManager), typeof(Tutorial) }),
        ("DebugConsole", new[] { typeof(com.telrovex.debug.DebugConsole) }),
        ("Game", new[] { typeof(Game), typeof(CargoControl), typeof(RacingControl), typeof(ADS) }),
        ("Main Camera", new[] { typeof(Camera), typeof(CamControl), typeof(MapZoom) }),
        ("Canvas", new[] { typeof(Canvas), typeof(UI) }),
        ("Game/Map/Global Map", new[] { typeof(GlobalMap) }),
        ("WindowManager", new[] { typeof(WindowManager) }),
        ("EventSystem", new[] { typeof(EventSystem) }),
    };

    public DiContainer Container { get; private set; }

    readonly Dictionary<Type, Component> _scene = new Dictionary<Type, Component>();

    // Roots that the scene file holds inactive (the cars and trailers not in use).
    readonly HashSet<GameObject> _inactive = new HashSet<GameObject>();

    public T Get<T>() where T : Component => (T)_scene[typeof(T)];

    public static TruckersScene Build()
    {
        EngineLoop.ResetScene();
        var scene = new TruckersScene();
        var roots = new List<GameObject>();
        foreach (var (name, components) in Layout)
            scene.Place(roots, name, components);
        var car = scene.BuildCar(roots, "Jeep");
        scene._scene[typeof(CarControl)] = car;
        scene.BuildDriving(roots); scene.BuildGarage(roots); scene.BuildCargo(roots); scene.BuildEconomy(roots); scene.BuildMap(roots);
        scene.BuildTutorial(roots); scene.BuildShop(roots); scene.BuildServices(roots); scene.BuildSettings(roots);
        foreach (var root in roots)
            foreach (var component in root.GetComponentsInChildren<MonoBehaviour>(true))
                scene.Wire(component, 0);

        // The buttons that the scene's objects carry.
        foreach (var field in new[] { "_gameUi", "_mapCurDot" })
            Field<GameObject>(scene.Get<GlobalMap>(), field).AddComponent<UnityEngine.UI.Button>();
        Field<Cinemachine.CinemachineVirtualCamera>(scene.Get<CamControl>(), "cinemachine").m_Follow = car.transform;
        var audio = scene.Get<AudioManager>();
        SetField(audio, "_audioSources", Enum.GetNames(typeof(SoundVariant)).Select(n => Child(audio, n).gameObject.AddComponent<AudioSource>()).ToArray());
        var game = scene.Get<Game>();
        game.cars = new[] { car.gameObject };
        game.curCar = car.gameObject;
        scene.FinishDriving(); scene.FinishGarage(); scene.FinishCargo(); scene.FinishEconomy(); scene.FinishMap();
        scene.FinishTutorial(); scene.FinishShop(); scene.FinishServices(); scene.FinishSettings();
        var installer = scene.Get<TruckerInstaller>();

        scene.Container = new DiContainer();
        installer.Container = scene.Container;
        installer.InstallBindings();
        foreach (var root in roots)
            scene.Container.InjectGameObject(root);
        scene.Container.ResolveRoots();
        foreach (var root in roots)
            root.SetActive(!scene._inactive.Contains(root));
        EngineLoop.Tick(EngineLoop.FrameStep);
        return scene;
    }

    // Each area's part of the scene: objects made before the Inspector's references are wired, and what is set after.
    partial void BuildDriving(List<GameObject> roots); partial void FinishDriving();
    partial void BuildGarage(List<GameObject> roots); partial void FinishGarage();
    partial void BuildCargo(List<GameObject> roots); partial void FinishCargo();
    partial void BuildEconomy(List<GameObject> roots); partial void FinishEconomy();
    partial void BuildMap(List<GameObject> roots); partial void FinishMap();
    partial void BuildTutorial(List<GameObject> roots); partial void FinishTutorial();
    partial void BuildShop(List<GameObject> roots); partial void FinishShop();
    partial void BuildServices(List<GameObject> roots); partial void FinishServices();
    partial void BuildSettings(List<GameObject> roots); partial void FinishSettings();
    // What each area adds to a car's prefab.
    partial void FitDriving(GameObject car, CarControl control);
    partial void FitGarage(GameObject car, CarControl control);
    partial void FitSettings(GameObject car, CarControl control);

    // An object at a path ("Game/Map/Global Map"), made with its parents where they are missing, holding these
    // components; each component is the scene's one of its type for Get and the wiring. A new root starts inactive.
    GameObject Place(List<GameObject> roots, string path, params Type[] components)
    {
        var names = path.Split('/');
        var go = roots.FirstOrDefault(r => r.name == names[0]);
        if (go == null)
        {
            go = new GameObject(names[0]);
            go.SetActive(false);
            roots.Add(go);
        }
        foreach (var name in names.Skip(1))
            go = go.transform.Find(name)?.gameObject ?? Child(go.transform, name).gameObject;
        foreach (var type in components)
            _scene[type] = go.GetComponent(type) ?? go.AddComponent(type);
        return go;
    }

    // The player's truck as its prefab holds it: the car, its four wheels on joints, body and state.
    CarControl BuildCar(List<GameObject> roots, string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        go.AddComponent<Rigidbody2D>();
        var car = go.AddComponent<CarControl>();
        car.wheelControl = go.AddComponent<WheelControl>();
        car.carState = go.AddComponent<CarState>();
        _scene.TryAdd(typeof(Stats), go.AddComponent<Stats>()); // the first car's is the scene's
        car.wheelControl.wheelsJoints = new List<WheelJoint2D>();
        var driven = new List<WheelControl.MWheel>();
        for (int i = 0; i < 4; i++)
        {
            var wheel = new GameObject("Wheel" + i);
            wheel.transform.SetParent(go.transform, false);
            wheel.AddComponent<Rigidbody2D>();
            var collider = wheel.AddComponent<CircleCollider2D>();
            wheel.AddComponent<Wheel>();
            car.wheelControl.wheelsJoints.Add(wheel.AddComponent<WheelJoint2D>());
            if (i < 2) driven.Add(new WheelControl.MWheel { collider = collider });
        }
        car.wheelControl.mWheels = driven.ToArray();
        var body = new GameObject("Body");
        body.transform.SetParent(go.transform, false);
        var bodyControl = body.AddComponent<BodyControl>();
        if (_scene.TryAdd(typeof(BodyControl), bodyControl)) CarControl.bodyControl = bodyControl;
        FitDriving(go, car); FitGarage(go, car); FitSettings(go, car);
        return car;
    }

    // Sets what the Inspector would: every serialized reference that is still empty points at the
    // scene's component of that type, or at a blank child object made for it.
    void Wire(object target, int depth)
    {
        for (var type = target.GetType(); type != null && type.Assembly == typeof(UI).Assembly; type = type.BaseType)
            foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)) || field.IsDefined(typeof(InjectAttribute))) continue;
                if (!field.IsPublic && !field.IsDefined(typeof(SerializeField))) continue;
                var current = field.GetValue(target);
                if (current is Object o ? o != null : current != null) continue;
                var value = Placeholder(field.FieldType, field.Name, target as Component, depth);
                if (value != null) field.SetValue(target, value);
            }
    }

    object Placeholder(Type type, string name, Component owner, int depth)
    {
        if (type == typeof(TextAsset))
            return null; // the code loads its shipped data itself when the field is empty
        if (type == typeof(GameObject))
            return owner != null ? Child(owner, name).gameObject : null;
        if (name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0 && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
            return EngineLoop.MakePrefab(new GameObject(name)).AddComponent(type);
        if (typeof(Component).IsAssignableFrom(type))
        {
            var known = _scene.Values.FirstOrDefault(type.IsInstanceOfType);
            if (known != null) return known;
            if (type.IsAbstract || owner == null || depth > 2 || type == typeof(Component) || type == typeof(MonoBehaviour)) return null;
            var child = Child(owner, name);
            var made = child.gameObject.AddComponent(type);
            if (made is MonoBehaviour && type.Assembly == typeof(UI).Assembly)
            {
                _scene[type] = made;
                Wire(made, depth + 1);
            }
            return made;
        }
        if (typeof(ScriptableObject).IsAssignableFrom(type) && !type.IsAbstract)
            return ScriptableObject.CreateInstance(type);
        if (typeof(Object).IsAssignableFrom(type) && !type.IsAbstract)
            return Activator.CreateInstance(type, true);
        return null;
    }

    static Transform Child(Component owner, string name)
    {
        var go = new GameObject(name.TrimStart('_'));
        go.transform.SetParent(owner.transform, false);
        return go.transform;
    }

    static T Field<T>(object owner, string name) =>
        (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);

    static void SetField(object owner, string name, object value) =>
        owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(owner, value);
}
