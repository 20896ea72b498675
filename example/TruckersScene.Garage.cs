// The garage's part of the scene: every car that the code names (Game.cars, the carPlayer_* fields,
// SwitchCar's names), the trailers, and what each car prefab holds for paint, disks, tires and trailers.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public sealed partial class TruckersScene
{
    // carPlayer_<field>: the car's object name, as SwitchCar names it (the first is the scene's car, built by Build).
    static readonly (string field, string name)[] Cars =
    {
        ("JEEP", "Jeep"), ("URAL", "URAL"), ("AVANTO", "Avanto"), ("DAF", "DAF"), ("KAMAZ", "Kamaz"), ("KAMAZ_new", "Kamaz_new"),
        ("KAMAZ_EVRO3", "Kamaz_EVRO3"), ("CRUISER", "Cruiser"), ("PICKUP", "PickUp"), ("NIVA", "Niva"), ("JEEP_NEW", "Jeep_new"),
        ("JEEP_W", "JEEP_W"), ("JEEP_WRANGLER_2020", "JEEP_WRANGLER_2020"), ("LAND_CRUISER", "LAND_CRUISER"), ("PATRIOT", "PATRIOT"),
        ("VOLVO_FH", "VOLVO_FH"), ("VOLVO_VNL", "Volvo_VNL"), ("HILUX", "HILUX"), ("UAZ_469", "UAZ469"), ("TOYOTA_RAV4", "RAV4"),
        ("GAZ66", "GAZ66"), ("GAZON", "Gazon"),
    };

    // The trailer types (params1.prefabType); each trailer is named and tagged by its type.
    static readonly string[] Trailers =
        { "TrailerOpen", "TrailerRef", "TrailerColor", "TrailerVoice", "TrailerZerno", "TrailerPipes", "TrailerTube", "TrailerHorse", "TrailerPallets" };

    readonly List<CarControl> _cars = new List<CarControl>();

    // The tires on sale in the wheel menu: id, price, ads to watch instead.
    static readonly (string id, int price, int ads)[] Tires = { ("Standard", 0, 0), ("Mud", 3000, 1), ("Winter", 5000, 2) };

    partial void BuildGarage(List<GameObject> roots)
    {
        var game = Get<Game>();
        var trailers = new List<GameObject>();
        foreach (var name in Trailers)
        {
            var trailer = new GameObject(name) { tag = name };
            trailer.SetActive(false);
            roots.Add(trailer);
            trailer.AddComponent<Rigidbody2D>();
            trailer.AddComponent<Trailer>().trailerName = name;
            trailer.AddComponent<TrailerState>();
            trailer.AddComponent<BodyControllForTrailer>();
            typeof(Game).GetField("t" + name.Substring(1))?.SetValue(game, trailer);
            trailers.Add(trailer);
        }
        _inactive.UnionWith(trailers.Skip(1));

        game.colorPrice = 1500;
        game.wheelOrDiskPrice = 50000;
        var ui = Get<UI>();
        // The upgrade panel: per upgrade a level text and a price button showing its price.
        ui.upgradeButtons = Place(roots, "Canvas/upgradeButtons");
        ui.LvlTexts = new Text[9];
        ui.LvlPriceButtons = new Button[9];
        for (int i = 0; i < 9; i++)
        {
            ui.LvlTexts[i] = Child(ui.upgradeButtons.transform, (Game.Upgrade.upgradeSpeed + i).ToString()).gameObject.AddComponent<Text>();
            ui.LvlPriceButtons[i] = Child(ui.LvlTexts[i], "price").gameObject.AddComponent<Button>();
            Child(ui.LvlPriceButtons[i], "Text").gameObject.AddComponent<Text>();
        }
        // The trailer buttons show the next trailer's price on their label.
        ui.trailerSelectButton = Place(roots, "Canvas/trailerSelectButton/price/Text").transform.parent.parent.gameObject;
        ui.trailerByButton = Place(roots, "Canvas/trailerByButton/price/Text").transform.parent.parent.gameObject;
        foreach (var button in new[] { ui.trailerSelectButton, ui.trailerByButton })
            button.transform.Find("price/Text").gameObject.AddComponent<Text>();
        foreach (DiskModel.Kind kind in System.Enum.GetValues(typeof(DiskModel.Kind)))
            Place(roots, "Canvas/diskMenu/" + kind).AddComponent<DiskModel>().kind = kind;
        foreach (var name in Trailers)
        {
            var stats = Place(roots, "Canvas/trailerStats/" + name);
            stats.AddComponent<Text>().text = name;
            stats.SetActive(false);
            SetField(game, "t" + name.Substring(1) + "Stats", stats);
        }

        // The wheel menu in the garage's home menu: the tires, the preview wheels and the tire purchase panel.
        Place(roots, "Canvas/HomeMenu", typeof(HomeMenuController));
        var menu = Place(roots, "Canvas/HomeMenu/WheelMenu", typeof(WheelMenu)).GetComponent<WheelMenu>();
        var tireList = Child(menu, "Tires");
        var tires = Tires.Select(t =>
        {
            var tire = Child(tireList, t.id).gameObject.AddComponent<TireFrictions>();
            (tire.tireFrictions, tire.price, tire.tireAdCost) = t;
            return tire;
        }).ToList();
        Child(Child(menu, "Wheels"), "Wheel").gameObject.AddComponent<Wheel>();
        menu.tireByConfirmPanel = Child(menu, "tireByConfirmPanel");
        Child(menu.tireByConfirmPanel, "Shower").gameObject.AddComponent<SpriteRenderer>();
        foreach (var text in new[] { "MoneyCost", "AdCost", "PopupText" })
            Child(menu.tireByConfirmPanel, text).gameObject.AddComponent<Text>();
        var ok = Child(menu.tireByConfirmPanel, "Ok");
        ok.gameObject.AddComponent<Button>();
        ok.gameObject.AddComponent<AudioUIButton>();
        Child(Child(ok, "Mask"), "Text").gameObject.AddComponent<Text>();
        menu.tireByConfirmPanel.gameObject.SetActive(false);

        _cars.Add(Get<CarControl>());
        foreach (var (_, name) in Cars.Skip(1))
        {
            var car = BuildCar(roots, name);
            _inactive.Add(car.gameObject);
            _cars.Add(car);
        }
        for (int i = 0; i < Cars.Length; i++)
        {
            SetField(game, "carPlayer_" + Cars[i].field, _cars[i]);
            _cars[i].GetComponent<ConnectorPointWheel>().connectorBody = trailers[0].GetComponent<Rigidbody2D>();
            _cars[i].GetComponent<SelectTire>().curTireToChoose = tires[0];
        }
    }

    partial void FinishGarage()
    {
        Get<Game>().cars = _cars.Select(c => c.gameObject).ToArray();
        Get<Game>().currentGarage.AddComponent<GarageController>(); // the map enters it as its "Garage" dot
    }

    // A car prefab's garage parts: the painted body, the three disk models on each wheel, the tire
    // selector, and the hitch with the trailer type it pulls.
    partial void FitGarage(GameObject car, CarControl control)
    {
        control.params1.prefabType = Trailers[0];
        control.PriceOfTrailer = 10000;
        control.PriceOfTrailerCurrent = 5000;
        car.AddComponent<CarColor>().spriteColor = new[] { car.AddComponent<SpriteRenderer>() };
        car.AddComponent<SelectTire>();
        car.AddComponent<EnableObjectsWithTag>();
        car.AddComponent<ConnectorPointWheel>();
        control.bodyWheels = Enumerable.Range(0, 4).Select(i => car.transform.Find("Wheel" + i).GetComponent<Wheel>()).ToArray();
        control.fourthWheelModels = control.bodyWheels.Select(w => new CarControl.WheelModels
        {
            diskModel = Child(w, "Disk").gameObject,
            DiskPolishingModel = Child(w, "DiskPolishing").gameObject,
            DiskTwoColorModel = Child(w, "DiskTwoColor").gameObject,
        }).ToArray();
        foreach (var models in control.fourthWheelModels)
        {
            models.DiskPolishingModel.SetActive(false);
            models.DiskTwoColorModel.SetActive(false);
        }
    }
}
