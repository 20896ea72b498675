// The start: builds the scene, runs the frame loop and reads the player's input from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        TruckersScene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
            Console.Write(Run(line));
        EngineLoop.ApplicationQuit();
    }

    // One input line: `Component.Method [argument]`, `wait SECONDS` or `screen`; returns what it prints.
    public static string Run(string line)
    {
        var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "";
        if (parts[0] == "wait")
        {
            EngineLoop.Advance(float.Parse(parts[1], CultureInfo.InvariantCulture));
            return "";
        }
        if (parts[0] == "screen") return Screen();
        var call = parts[0].Split('.');
        if (call.Length != 2) return $"unknown input: {line}\n";
        var target = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(c => c.GetType().Name == call[0]);
        if (target == null) return $"no component {call[0]} in the scene\n";
        var argument = parts.Length > 1 ? parts[1] : null;
        var method = target.GetType().GetMethods().FirstOrDefault(m => m.Name == call[1] && m.GetParameters().Length == (argument == null ? 0 : 1));
        if (method == null) return $"no public method {line.Trim()}\n";
        try
        {
            var args = argument == null ? new object[0] : new[] { Convert(argument, method.GetParameters()[0].ParameterType) };
            method.Invoke(target, args);
        }
        catch (System.Reflection.TargetInvocationException e)
        {
            Debug.LogException(e.InnerException);
        }
        EngineLoop.Tick(EngineLoop.FrameStep);
        return "";
    }

    static object Convert(string value, Type type) =>
        type.IsEnum ? Enum.Parse(type, value) : System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);

    // Every active Text with its object path: what the screen shows.
    static string Screen()
    {
        var output = new StringBuilder();
        foreach (var text in Object.FindObjectsOfType<Text>())
            output.Append(Path(text.transform)).Append(": ").AppendLine(text.text);
        return output.ToString();
    }

    static string Path(Transform t) => t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
}
