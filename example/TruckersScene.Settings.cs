// The Settings area's part of the scene: the debug console's PIN pad and cells, the settings' sliders and toggles,
// labels in the chosen language, music, the car's engine sound, the camera's backs and skies, pause and screen scalers.
using System;
using System.Collections.Generic;
using System.Reflection;
using com.telrovex.debug;
using UnityEngine;
using UnityEngine.UI;

public sealed partial class TruckersScene
{
    partial void BuildSettings(List<GameObject> roots)
    {
        var activator = Place(roots, "DebugConsole", typeof(ConsoleActivator)).GetComponent<ConsoleActivator>();
        SetField(activator, "_virtualPinPadSize", new Vector2Int { x = 3, y = 3 });
        SetField(activator, "_pin", "0842");

        // Labels whose text is their key.
        foreach (var key in new[] { "settings.music", "settings.engine" })
        {
            var label = Place(roots, "Canvas/settings/" + key);
            label.AddComponent<Text>().text = key;
            label.AddComponent<Language>();
        }

        // Three silent tracks of a minute.
        var music = Place(roots, "Music", typeof(Music)).GetComponent<Music>();
        music.music = new AudioSource[3];
        for (int i = 0; i < 3; i++)
            (music.music[i] = Place(roots, "Music/track" + i).AddComponent<AudioSource>()).clip = new AudioClip { length = 60f };

        // Backs (0 default, 1 garage, 2 road) that fade through their canvases, and skies whose layers move.
        var cam = Get<CamControl>();
        cam.allBacks = new Transform[3];
        cam.allSky = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            var back = Place(roots, "Backs/back" + i);
            back.AddComponent<MoveBackCam>();
            back.AddComponent<Canvas>();
            back.AddComponent<CanvasGroup>();
            cam.allBacks[i] = back.transform;
            var layer = Place(roots, $"Skies/sky{i}/layer");
            layer.AddComponent<MoveBackCam>();
            cam.allSky[i] = layer.transform.parent;
        }
        cam.transformBackground = cam.allBacks[0];
        SetField(Place(roots, "Backs", typeof(ScreenScaler)).GetComponent<ScreenScaler>(), "_isScaleWitdh", true);
        Place(roots, "Canvas").AddComponent<CanvasScaler>().referenceResolution = new Vector2(1920f, 1080f);
        Place(roots, "Canvas/grid", typeof(UIGridLayoutCanvasScaler));
        Place(roots, "Game", typeof(GamePause));
    }

    partial void FitSettings(GameObject car, CarControl control)
    {
        var sound = Child(car.transform, "CarSound").gameObject;
        sound.AddComponent<CarSound>();
        control.engineSound = sound.AddComponent<AudioSource>();
    }

    partial void FinishSettings()
    {
        // The console panel holds the cells, the output panel (hidden) the log text. Each cell prefab has its label,
        // and its button, toggle or input field on itself, where a press or a set reaches it.
        var console = Get<DebugConsole>();
        var output = Field<GameObject>(console, "_outputConsoleObject");
        Field<RectTransform>(console, "_contentWrapper").SetParent(Field<GameObject>(console, "_consoleObject").transform, false);
        Field<Text>(console, "_outputConsoleText").transform.SetParent(output.transform, false);
        output.SetActive(false);
        foreach (var prefab in new[] { "_headerPrefab", "_buttonPrefab", "_togglePrefab", "_inputFieldPrefab" })
        {
            var cell = Field<Component>(console, prefab);
            SetField(cell, "_label", Child(cell, "label").gameObject.AddComponent<Text>());
            foreach (var part in new[] { "_button", "_toggle", "_field" })
                if (cell.GetType().GetField(part, BindingFlags.Instance | BindingFlags.NonPublic) is FieldInfo field)
                    field.SetValue(cell, cell.gameObject.AddComponent(field.FieldType));
        }
        var input = Field<Component>(console, "_inputFieldPrefab");
        SetField(input, "_placeHolderLabel", Child(input, "placeHolder").gameObject.AddComponent<Text>());

        // The settings' sliders (0-200, full as the audio starts) and toggles call their handlers, as the Inspector
        // sets them; a toggle turned on turns its pair off.
        var ui = Get<UI>();
        ui.musicVolume.maxValue = ui.engineVolume.maxValue = 200f;
        ui.musicVolume.value = ui.engineVolume.value = 200f;
        ui.musicVolume.onValueChanged.AddListener(ui.SetMusicVolume);
        ui.engineVolume.onValueChanged.AddListener(ui.SetEngineVolume);
        void Pair(Toggle toggle, Toggle other, Action apply) =>
            toggle.onValueChanged.AddListener(on => { if (on) { other.isOn = false; apply(); } });
        Pair(ui.FPS30, ui.FPS60, () => ui.SetFPS(30));
        Pair(ui.FPS60, ui.FPS30, () => ui.SetFPS(60));
        Pair(ui.dayOn, ui.dayOff, () => ui.SetDayAndNight(true));
        Pair(ui.dayOff, ui.dayOn, () => ui.SetDayAndNight(false));
    }
}
