// Stand-in for Easy Save 3: keys and values kept in a JSON file under Application.persistentDataPath.
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public static class ES3
{
    private static string FilePath => Path.Combine(Application.persistentDataPath, "SaveFile.es3");

    private static JObject Read()
    {
        if (!File.Exists(FilePath)) return new JObject();
        using var reader = new JsonTextReader(new StringReader(File.ReadAllText(FilePath))) { DateParseHandling = DateParseHandling.None };
        return JObject.Load(reader);
    }

    public static void Save<T>(string key, T value)
    {
        var data = Read();
        // Values are written as plain Json.NET JSON with no type stored beside them, unlike Easy
        // Save, which keeps each value's type with it.
        data[key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
        Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
        File.WriteAllText(FilePath, data.ToString());
    }

    public static T Load<T>(string key, T defaultValue) => Read().TryGetValue(key, out var token) ? token.ToObject<T>() : defaultValue;
}
