using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Each test starts with its own data folder (PlayerPrefs and saves, the privacy accepted) and a fresh engine; Play runs input
// lines as the example reads them, and Log holds what the game printed.
public abstract class SceneTest : IDisposable
{
    readonly TextWriter _console = Console.Out;
    readonly StringWriter _log = new StringWriter();

    protected SceneTest()
    {
        EngineLoop.ResetScene(); // the last test's scene ends (and saves) in its own data folder
        var data = Path.Combine(Path.GetTempPath(), "truckers-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("TRUCKERS_DATA", data);
        // A player past the first start's privacy window, which pauses the game until accepted.
        PlayerPrefs.SetInt("privace", 1);
        Console.SetOut(_log);
    }

    protected string Log => _log.ToString();

    protected static string Play(params string[] lines) => string.Concat(lines.Select(Program.Run));

    // The Text at a path under an active root, shown or not.
    protected static Text Label(string path)
    {
        var parts = path.Split('/', 2);
        return GameObject.Find(parts[0]).transform.Find(parts[1]).GetComponent<Text>();
    }

    public void Dispose() => Console.SetOut(_console);
}
