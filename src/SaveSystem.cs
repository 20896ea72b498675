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
    /// Writes the data (through a temporary file, so a failed write keeps the old save) and then calls onSaved with
    /// the finished task, faulted when the write failed.
    /// </summary>
    public Task SaveJsonToSystem<T>(T data, Action<Task> onSaved = null, bool prettyPrint = false)
    {
        Task task;
        try
        {
            var path = PathFor<T>();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path + ".tmp", JsonUtility.ToJson(data, prettyPrint));
            File.Move(path + ".tmp", path, true);
            task = Task.CompletedTask;
        }
        catch (Exception e)
        {
            Debug.LogError($"Save of {typeof(T).Name} failed: {e.Message}");
            task = Task.FromException(e);
        }
        onSaved?.Invoke(task);
        return task;
    }

    /// <summary>
    /// The saved data, or null when nothing was saved or the file cannot be read.
    /// </summary>
    public T LoadJsonFromSystem<T>() where T : class
    {
        var path = PathFor<T>();
        if (!File.Exists(path))
            return null;
        try
        {
            return JsonUtility.FromJson<T>(File.ReadAllText(path));
        }
        catch (Exception e)
        {
            Debug.LogError($"Load of {typeof(T).Name} failed: {e.Message}");
            return null;
        }
    }
}
