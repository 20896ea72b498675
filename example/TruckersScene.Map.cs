// The global map's part of the scene: the roads with their dots (the world data's roads from the garage),
// the map's default camera, its holder and collider, the home import routes, the map button and the racing panel.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public sealed partial class TruckersScene
{
    static readonly string[] MapDots = { "Garage", "Crane", "Home", "NewFactory1", "NewFactory2" };

    partial void BuildMap(List<GameObject> roots)
    {
        var globalMap = Get<GlobalMap>();
        Place(roots, "Game/Map/Global Map", typeof(MapControll));
        // The map's own default camera (Camera.main, which the map flies); the garage leaves it on.
        var camera = Place(roots, "Default Camera", typeof(BoxCollider)).AddComponent<Camera>();
        camera.tag = "MainCamera";
        Get<MapControll>().mapCamera = camera;
        globalMap.map = Make(globalMap.transform, "map", typeof(RectTransform));
        Place(roots, "Game/Map/Global Map/map", typeof(MapZoom)).SetActive(false);
        Make(globalMap.transform, "CargoTransform");
        // The map's own buttons stand outside the map's dots (every button beside Global Map is a dot's arrow).
        foreach (var field in new[] { "_gameUi", "_mapCurDot" })
            SetField(globalMap, field, Make(Get<UI>().transform, field.TrimStart('_')));
        Place(roots, "Canvas/reviewPanel", typeof(ReviewPanel));

        // Each road, one for each way, holds its two dot buttons; the dots stand beside the roads too.
        var roads = Place(roots, "Game/Map/Global Map/Roads", typeof(NameParts));
        globalMap.roads = roads;
        var roadNames = MapDots.Skip(1).Select(dot => "Garage-" + dot).ToArray();
        SetField(roads.GetComponent<NameParts>(), "_names", roadNames);
        foreach (var name in roadNames.Concat(roadNames.Select(globalMap.ReverseNameRoad)))
        {
            var road = Make(roads.transform, name, typeof(Animator), typeof(RuleTile), typeof(ArrowRoad));
            road.GetComponent<ArrowRoad>().fullArrowRoadName = name;
            foreach (var dot in name.Split('-'))
                Make(road.transform, dot, typeof(Image), typeof(Button), typeof(Animator));
        }
        foreach (var dot in MapDots)
            Make(roads.transform, dot, typeof(Image));

        // The routes from each dot to every dot: by the road between them (direct), else by the road of the target.
        var imports = Make(globalMap.transform, "HomeImports");
        imports.SetActive(false);
        globalMap.homeImport = MapDots.Select(dot =>
        {
            var import = Make(imports.transform, dot, typeof(HomeImport)).GetComponent<HomeImport>();
            import.playerDot = dot;
            foreach (var target in MapDots)
            {
                var road = roadNames.FirstOrDefault(r => r == dot + "-" + target || r == target + "-" + dot);
                import.path.Add(new HomeImport.Path(target, road ?? roadNames.FirstOrDefault(r => r.EndsWith("-" + target)) ?? roadNames[0], road != null));
            }
            return import;
        }).ToArray();

        globalMap.openMapButton = Place(roots, "Canvas/MapButton", typeof(UIMapButton));
        globalMap.openMapButton.AddComponent<Button>();
        Place(roots, "Canvas/RacingPanel", typeof(RacingPanelControl));
    }

    partial void FinishMap()
    {
        // The player's cars, each with its navigation arrow first (the racing camera follows its child).
        foreach (var car in Get<Game>().cars)
        {
            car.tag = "Player";
            var arrow = Make(car.transform, "NavArrow", typeof(NavArrow));
            arrow.transform.SetSiblingIndex(0);
            Make(arrow.transform, "Arrow");
        }

        Get<MapZoom>().zoomSpeed = 0.05f;
        var panel = Get<RacingPanelControl>();
        panel.racingRoads = panel.globalMap.roads.GetComponent<NameParts>().GetNames.Select(n => panel.globalMap.roads.transform.Find(n).gameObject).ToArray();
        panel.racingIcons = panel.racingRoads.Select(r => Make(panel.transform, "icon " + r.name)).ToArray();
        panel.topScores = Enumerable.Range(1, 3).Select(i => Make(panel.transform, "top" + i, typeof(Text))).ToArray();
        panel.startRacing.onClick.AddListener(() => panel.StartCurDayRoad(true));
    }

    static GameObject Make(Transform parent, string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent, false);
        foreach (var type in components)
            go.AddComponent(type);
        return go;
    }
}
