// The tutorial's part of the scene: the guide Nika with her dialog (NikaView) on the map's object, the road
// triggers that start the driving and map lessons, the items that steps point at, the first-travel hiding elements, the
// help button and overlay, and TutorialManager.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public sealed partial class TruckersScene
{
    partial void BuildTutorial(List<GameObject> roots)
    {
        var nika = Child(Get<GlobalMap>(), "Nika").gameObject.AddComponent<Nika>();
        _scene[typeof(Nika)] = nika;
        nika.nika = Child(nika, "nika").gameObject;
        nika.nika.SetActive(false);
        nika.nika.AddComponent<ShowDialogHelper>();
        var view = nika.nika.AddComponent<NikaView>();
        nika.nikaText = Child(view, "text").gameObject.AddComponent<Text>();
        nika.nextButton = Child(view, "next").gameObject.AddComponent<Button>();
        SetField(view, "_label", nika.nikaText);
        SetField(view, "_buttons", new[] { "option0", "option1" }.Select(name =>
        {
            var button = Child(view, name).gameObject.AddComponent<Button>();
            Child(button, "text").gameObject.AddComponent<Text>();
            return button;
        }).ToArray());

        // Along the first road: the driving lesson, then the map lesson.
        foreach (var (path, lesson) in new[] { ("NikaTrigger", "driveLearning"), ("NikaTriggerMap", "mapLearning") })
        {
            var trigger = Place(roots, path, typeof(NikaTrigger));
            trigger.AddComponent<BoxCollider2D>();
            trigger.GetComponent<NikaTrigger>().LearnName = lesson;
        }

        // What TryToStartTutorial looks at: the map's drag control and the message arrow.
        if (Get<GlobalMap>().GetComponent<MapControll>() == null)
            _scene[typeof(MapControll)] = Get<GlobalMap>().gameObject.AddComponent<MapControll>();
        Place(roots, "Game/BalloonSystem", typeof(MessageSystem));
        Place(roots, "Game/BalloonSystem/MessageArrow").SetActive(false);

        var help = Place(roots, "Canvas/HelpButton", typeof(ButtonGetHelper));
        help.AddComponent<Image>();
        help.AddComponent<Button>();
        Child(help.transform, "text").gameObject.AddComponent<Text>();
        Place(roots, "Canvas/HelpBackground", typeof(BackgroundGetHelper));
        Place(roots, "Canvas/TutorialManager", typeof(TutorialManager)).GetComponent<TutorialManager>()
            .coordinatesOfHiddenObject = new Vector3(0, -1000, 0);
    }

    partial void FinishTutorial()
    {
        var ui = Get<UI>();
        foreach (var target in new[] { ui.gearSlider.gameObject, ui.speedometrEven, ui.FuelPanel, Field<Text>(ui, "_jumpTokenText").gameObject,
                     Get<GlobalMap>().openMapButton })
        {
            var highlight = Child(target.transform, "highlight").gameObject;
            highlight.SetActive(false);
            target.AddComponent<TutorialSelectableItem>().highlight = highlight;
        }

        ui.speedometrEven.AddComponent<UIFirstTravelHideElement>();
        var gear = ui.gearSlider.gameObject.AddComponent<UIGearSliderFirstTravelHiding>();
        SetField(gear, "bg", Child(gear, "bg"));
        SetField(gear, "bgMask", Child(gear, "bgMask").gameObject.AddComponent<Image>().transform);

        var help = Get<ButtonGetHelper>();
        help.GetComponent<Button>().onClick.AddListener(help.OnHelpClick);
        var overlay = Field<GameObject>(Get<BackgroundGetHelper>(), "backgroundObject");
        Child(overlay.transform, "hint").gameObject.AddComponent<Text>().text = "?";
        overlay.SetActive(false);
    }
}
