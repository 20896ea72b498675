using System;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Keeps one JSON file per saved type under Application.persistentDataPath.
/// </summary>
public class SaveSystem
{
    public static string PathFor<T>() => Path.Combine(Application.persistentDataPath, typeof(T).Name + ".json");

    /// <summary>
    /// Writes the data and then calls onSaved with the finished task.
    /// </summary>
    public Task SaveJsonToSystem<T>(T data, Action<Task> onSaved = null, bool prettyPrint = false)
    {
        var path = PathFor<T>();
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, JsonUtility.ToJson(data, prettyPrint));
        onSaved?.Invoke(Task.CompletedTask);
        return Task.CompletedTask;
    }

    /// <summary>
    /// The saved data, or null when nothing was saved.
    /// </summary>
    public T LoadJsonFromSystem<T>() where T : class
    {
        var path = PathFor<T>();
        return File.Exists(path) ? JsonUtility.FromJson<T>(File.ReadAllText(path)) : null;
    }
}
