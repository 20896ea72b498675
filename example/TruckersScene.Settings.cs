// The Settings area's part of the scene: the debug console's PIN pad and cells.
using System.Collections.Generic;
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
    }

    partial void FinishSettings()
    {
        // The console panel holds the cells, the output panel (hidden) the log text. Each cell prefab has its label.
        var console = Get<DebugConsole>();
        var panel = Field<GameObject>(console, "_consoleObject");
        var output = Field<GameObject>(console, "_outputConsoleObject");
        Field<RectTransform>(console, "_contentWrapper").SetParent(panel.transform, false);
        Field<Text>(console, "_outputConsoleText").transform.SetParent(output.transform, false);
        output.SetActive(false);
        foreach (var prefab in new[] { "_headerPrefab", "_buttonPrefab", "_togglePrefab", "_inputFieldPrefab" })
            Child(Field<Component>(console, prefab), "label").gameObject.AddComponent<Text>();
    }
}
