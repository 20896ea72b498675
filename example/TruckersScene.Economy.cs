// The Economy area's part of the scene: the house part cargos, the minings (the warehouse's and a mine) with
// their labels and upgrade buttons, the full-warehouse hint, the warehouse reward, the market and the home with
// its import.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public sealed partial class TruckersScene
{
    partial void BuildEconomy(List<GameObject> roots)
    {
        var control = Get<CargoControl>();
        // The house parts: cargo that the home's import takes in.
        control.cargos = control.cargos.Concat(new[] { ("foundation", 120), ("wall", 80), ("roof", 60) }.Select(part =>
        {
            var cargo = EngineLoop.MakePrefab(new GameObject(part.Item1) { tag = "Cube" });
            cargo.AddComponent<BoxCollider2D>();
            cargo.AddComponent<CargoInGame>();
            cargo.AddComponent<CargoState>().price = part.Item2;
            return cargo;
        })).ToArray();

        // Each mining with its labels, progress slider and upgrade buttons (wired as the Inspector would).
        T Ui<T>(string path) where T : Component => Place(roots, path).AddComponent<T>();
        control.mining = new[] { "0", "1" }.Select(id =>
        {
            var path = "Minings/Mine" + id;
            var mining = Place(roots, path, typeof(Mining)).GetComponent<Mining>();
            mining.ID = id;
            foreach (var label in new[] { "txtTimeValue", "txtIronValue", "storageMax" })
                Ui<Text>(path + "/" + label);
            mining.timeSlider = Ui<Slider>(path + "/timeSlider");
            (mining.miningSpeedTime, mining.miningSpeed, mining.storageСapacity) = (5f, new[] { 20, 40, 80 }, new[] { 100, 150, 200 });
            (mining.miningSpeedMoneyForUpgrade, mining.storageСapacityMoneyForUpgrade) = (new[] { 100, 250 }, new[] { 120, 300 });
            (mining.miningSpeedUpgrade = Ui<Button>(path + "/speedUpgrade")).onClick.AddListener(mining.UpgradeSpeed);
            (mining.storageСapacityUpgrade = Ui<Button>(path + "/capacityUpgrade")).onClick.AddListener(mining.UpgradeCapacity);
            return mining;
        }).ToArray();

        // The full-warehouse hint (a popup that fades) and the warehouse reward.
        var hint = Place(roots, "Canvas/warehouseChecker", typeof(WarehouseAvaliableChecker));
        var popUp = Place(roots, "Canvas/warehouseChecker/popUp", typeof(CanvasGroup));
        Ui<Text>("Canvas/warehouseChecker/popUp/hint");
        SetField(hint.GetComponent<WarehouseAvaliableChecker>(), "_popUp", popUp);
        Place(roots, "Game/warehouseReward", typeof(WarehouseReward));

        // The market: three slots, each with its amount slider.
        var market = Place(roots, "Canvas/Market", typeof(Market)).GetComponent<Market>();
        market.cargoToSell = Enumerable.Range(0, 3).Select(i => Place(roots, "Canvas/Market/slot" + i)).ToArray();
        market.cargoToSellSldier = market.cargoToSell.Select(slot => Ui<Slider>("Canvas/Market/" + slot.name + "/slider")).ToArray();
        foreach (var slider in market.cargoToSellSldier)
            slider.maxValue = 1000;
        market.proceedsText = Ui<Text>("Canvas/Market/proceeds");
        control.markets = new[] { market };

        // The home apart from the rest, its parts' stars and buttons, and its import: the trigger that takes cargo
        // in, and the place beside it that the truck is pushed from.
        var home = Place(roots, "Home", typeof(HomeBuilding)).GetComponent<HomeBuilding>();
        home.transform.position = new Vector3(500, 0);
        (home.foundationStar, home.wallStar, home.roofStar) = (Ui<Image>("Home/foundationStar"), Ui<Image>("Home/wallStar"), Ui<Image>("Home/roofStar"));
        (home.foundationButton, home.wallButton, home.roofButton) = (Ui<Button>("Home/foundationButton"), Ui<Button>("Home/wallButton"), Ui<Button>("Home/roofButton"));
        home.revenue = 300;
        var import = home.homeImport = Place(roots, "Home/import", typeof(HomeImport)).GetComponent<HomeImport>();
        import.trigger = Ui<BoxCollider2D>("Home/import/trigger");
        import.trigger.size = new Vector2(4, 4);
        import.pushTrigger = Ui<BoxCollider2D>("Home/import/push");
        import.pushTrigger.transform.localPosition = new Vector3(10, 0);
    }

    partial void FinishEconomy()
    {
        var control = Get<CargoControl>();
        (control.mining[0].factory, control.mining[1].factory) = (control.factories[0], null);
        Get<HomeBuilding>().Revenue.SetActive(false);
    }
}
