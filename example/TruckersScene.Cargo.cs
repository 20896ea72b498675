// The Cargo area's part of the scene: the cargo prefabs, the factories with their minerals and map dots, the
// crane, the auto crane and the ore import crane with their UI, the import and export factories of each kind,
// the jump panel, the export toggles and the task's reward text.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public sealed partial class TruckersScene
{
    partial void BuildCargo(List<GameObject> roots)
    {
        // BuildEconomy later concatenates onto control.cargos, so the array assigned below has to
        // exist before that runs.
        var control = Get<CargoControl>();
        // A cargo prefab: its price and how many of it each of the two tasks brings.
        GameObject Cargo(string name, int price, params int[] taskCounts)
        {
            var cargo = EngineLoop.MakePrefab(new GameObject(name) { tag = "Cube" });
            cargo.AddComponent<Rigidbody2D>();
            cargo.AddComponent<BoxCollider2D>();
            cargo.AddComponent<CargoInGame>();
            cargo.AddComponent<CargoItem>();
            var state = cargo.AddComponent<CargoState>();
            state.price = price;
            // Weight is always ten times the price, so copper_ore at 30 weighs 300 and ingot at 90
            // weighs 900.
            state.weight = price * 10;
            // taskCounts holds one count per task; ingot and furniture pass none and get an empty
            // array, while copper_ore (0, 4) brings nothing to the first task and four to the
            // second.
            state.taskCargoCount = taskCounts;
            return cargo;
        }
        // The object names matter: the warehouse's minerals below match cargo by m.name, here
        // "copper_ore" and "limestone".
        GameObject ore = Cargo("copper_ore", 30, 0, 4), limestone = Cargo("limestone", 20, 2, 1), log = Cargo("Log", 10, 1, 2),
            ingot = Cargo("ingot", 90), furniture = Cargo("Furniture", 60);
        // Cargo indexes run ore 0, limestone 1, log 2, ingot 3, furniture 4.
        control.cargos = new[] { ore, limestone, log, ingot, furniture };
        // One reward for each of the two tasks: 150 for the first, 300 for the second.
        control.taskRewardCount = new[] { 150, 300 };

        // The factories at their map dots: what building them takes, what they take in and what they give.
        Factory Factory(string name, string id, string location, GameObject[] build, GameObject[] import, GameObject[] export)
        {
            var factory = Place(roots, "Factories/" + name, typeof(Factory)).GetComponent<Factory>();
            (factory.ID, factory.LocationID, factory.buildingImport, factory.import, factory.export) = (id, location, build, import, export);
            // Each factory's buildingComponents is just its own "building" child.
            factory.buildingComponents = new[] { Child(factory, "building").gameObject };
            return factory;
        }
        // The one empty array is shared by every factory that builds, takes in or gives nothing.
        var none = new GameObject[0];
        // The warehouse takes two limestone to build, takes in and gives nothing, and shares the
        // location NewFactory1 with the furniture factory.
        var warehouse = Factory("Warehouse", "0", "NewFactory1", new[] { limestone, limestone }, none, none);
        // Each of the two minerals starts at 50 units with a coin price of 5.
        warehouse.Minerals = new[] { ore, limestone }.Select(m => new Factory.Mineral { amount = 50, mineralData = new Factory.MineralData { cargoName = m.name, coinPrice = 5 } }).ToArray();
        // Index order warehouse 0, furniture 1, smelter 2; FinishEconomy ties mining[0] to
        // factories[0], the warehouse.
        control.factories = new[] { warehouse, Factory("FurnitureFactory", "1", "NewFactory1", none, new[] { log, log }, new[] { furniture }),
            Factory("Smelter", "2", "NewFactory2", new[] { limestone, limestone, log }, new[] { ore, ore }, new[] { ingot }) };
        // mapDots follows factories one to one, in the same order.
        control.mapDots = control.factories.Select(f => Place(roots, "Game/mapDots/" + f.name)).ToArray();
        var distance = control.gameObject.AddComponent<DistanceData>();
        distance.names = new[] { "Garage", "Crane", "Home", "NewFactory1", "NewFactory2" };
        // Entry [i, j] is the distance from names[i] to names[j]; the table is symmetric with
        // zeros on the diagonal, so Crane (1) to NewFactory2 (4) and back are both 16.
        distance.distance = new[,] { { 0, 4, 6, 12, 18 }, { 4, 0, 8, 10, 16 }, { 6, 8, 0, 14, 20 }, { 12, 10, 14, 0, 9 }, { 18, 16, 20, 9, 0 } };

        // The crane: its joints, clamp and cargo holder in the world; its controls on the canvas.
        var craneUI = Place(roots, "Canvas/CraneUI", typeof(CraneUIController)).GetComponent<CraneUIController>();
        // The stations sit far apart on x: crane 100, auto crane 150, ore import 200, standart
        // import 250, exports 300 to 340.
        var craneRoot = control.crane = Place(roots, "Crane");
        craneRoot.transform.position = new Vector3(100, 0);
        // The Crane component lives on the canvas object, while the joints it drives are in the
        // world hierarchy under "Crane".
        var crane = Place(roots, "Canvas/CraneUI/craneUI", typeof(Crane)).GetComponent<Crane>();
        crane.crane1 = Place(roots, "Crane/slideX").AddComponent<SliderJoint2D>();
        crane.crane2 = Place(roots, "Crane/slideX/slideY").AddComponent<SliderJoint2D>();
        crane.crane3 = Place(roots, "Crane/slideX/slideY/hook").AddComponent<HingeJoint2D>();
        // The hook is set 5 units above slideY in local space.
        crane.crane3.transform.localPosition = new Vector3(0, 5);
        crane.clamp = crane.crane3.gameObject.AddComponent<BoxCollider2D>();
        crane.cargoParent = Place(roots, "Crane/slideX/slideY/hook/cargo");
        (crane.moveSpeed, crane.rotateSpeed) = (2f, 30f);
        crane.gameObject.SetActive(false);

        // The auto crane: parts on rigidbodies; the rest pose lists are empty, as the Inspector keeps them.
        var auto = Place(roots, "Canvas/CraneUI/autoCraneUI", typeof(AutoCraneControl)).GetComponent<AutoCraneControl>();
        var autoRoot = control.autoCrane = Place(roots, "AutoCrane");
        autoRoot.transform.position = new Vector3(150, 0);
        Transform Part(string path) => Place(roots, "AutoCrane/" + path).AddComponent<Rigidbody2D>().transform;
        // Each part gets a Rigidbody2D; the parts nest slider1 > slider2 > rotate1 > slider3, and
        // auto.crane lists them in that order.
        auto.crane = new[] { auto.slider1 = Part("slider1"), auto.slider2 = Part("slider1/slider2"), auto.rotate1 = Part("slider1/slider2/rotate1"), auto.slider3 = Part("slider1/slider2/rotate1/slider3") };
        auto.sliderJoint1 = auto.slider1.gameObject.AddComponent<SliderJoint2D>();
        auto.sliderJoint2 = auto.slider2.gameObject.AddComponent<SliderJoint2D>();
        auto.hingeJoint1 = auto.rotate1.gameObject.AddComponent<HingeJoint2D>();
        auto.clamp = auto.slider3.gameObject.AddComponent<BoxCollider2D>();
        // The pose lists are empty rather than null.
        auto.craneVector2 = new List<Vector2>();
        auto.craneQuaternion = new List<Quaternion>();
        auto.gameObject.SetActive(false);

        // The import and export factories of each kind, apart from each other in the world, hidden until used.
        GameObject Station(string path, float x, params Type[] types)
        {
            // Each station gets its components, x position and a collider, then is deactivated.
            var station = Place(roots, path, types);
            station.transform.position = new Vector3(x, 0);
            station.AddComponent<BoxCollider2D>();
            station.SetActive(false);
            return station;
        }
        var oreImport = Station("Game/Import/OreImport", 200, typeof(ImportFactoryType));
        var manipulator = Place(roots, "Game/Import/OreImport/Manipulator", typeof(OreImportManipulator));
        manipulator.AddComponent<BoxCollider2D>();
        manipulator.SetActive(false);
        var standartImport = Station("Game/Import/StandartImport", 250, typeof(ImportFactoryType), typeof(ExportFactory), typeof(StandartImportFactory));
        // Only the standart import's type is set; oreImport's keeps the component's own value.
        standartImport.GetComponent<ImportFactoryType>().importFactoryType = StaticScript.ImportFactoryType.importStandartFactory;
        control.importFactoryObject = new[] { oreImport, standartImport };
        control.exportFactoryObject = new[] { "Ore", "Beam", "Standart" }.Select((kind, i) =>
        {
            var station = Station("Game/Export/" + kind + "Export", 300 + 20 * i, typeof(ExportFactoryType));
            // The index becomes the enum value: Ore 0, Beam 1, Standart 2, at x 300, 320 and 340.
            station.GetComponent<ExportFactoryType>().exportFactoryType = (StaticScript.ExportFactoryType)i;
            return station;
        }).ToArray();
        // Index 2 is the StandartExport station, which alone gets a spawner and the IE carrier.
        var line = control.exportFactoryObject[2];
        line.AddComponent<ExportFactoryStandart>().spawnSpeed = 2f;
        var carrier = Place(roots, "Game/Export/StandartExport/IE", typeof(IE));
        carrier.AddComponent<BoxCollider2D>();
        carrier.SetActive(false);
        // This reads buildType from the standart import's ExportFactory now, after that component
        // was added above.
        ingot.GetComponent<CargoItem>().standartCargoType = standartImport.GetComponent<ExportFactory>().buildType;
        control.openAutoTakeCargo = true;
        control.statManager = Place(roots, "Game/stats", typeof(StatManager)).GetComponent<StatManager>();
        control.statForChecking = new[] { Place(roots, "Game/stats/standartPutIn", typeof(Stat)) };
        control.respect = new[] { Place(roots, "Game/respect", typeof(DoRespect)) };

        // Six CraneUIController fields are set by name, each to a crane part or station built
        // above.
        foreach (var (field, value) in new (string, GameObject)[] { ("craneUI", crane.gameObject), ("craneForCam", craneRoot), ("autoCraneUI", auto.gameObject),
            ("autoCraneForCam", autoRoot), ("craneOreImport", manipulator), ("oreCraneForCam", oreImport) })
            SetField(craneUI, field, value);

        // The jump panel with the road's length, the export toggles, the build reward and the task reward.
        control.jumpPanel = Place(roots, "Game/jumpPanel");
        control.RoadCheckLength = Place(roots, "Game/jumpPanel/RoadCheckLength").AddComponent<Text>();
        control.jumpPanel.SetActive(false);
        // Three toggles, export0 to export2, each with a Text on its Label child.
        control.exportToggles = Enumerable.Range(0, 3).Select(i =>
        {
            Place(roots, $"Canvas/FactoryPanel/export{i}/Label").AddComponent<Text>();
            return Place(roots, $"Canvas/FactoryPanel/export{i}").AddComponent<Toggle>();
        }).ToArray();
        Place(roots, "Canvas/FactoryPanel/reward").AddComponent<Text>();
        // The Text goes on taskReward/Text, and then its parent, taskReward, is hidden.
        Place(roots, "Canvas/FactoryPanel/taskReward/Text").AddComponent<Text>().transform.parent.gameObject.SetActive(false);
    }

    partial void FinishCargo()
    {
        // CraneUIController gets the same gameUI object that the UI component holds.
        SetField(Get<CraneUIController>(), "gameUI", Field<GameObject>(Get<UI>(), "gameUI"));
        Get<DoRespect>().respectPopup.SetActive(false);
    }
}
