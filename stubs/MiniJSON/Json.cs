// Stand-in for MiniJSON and the JSONObject parser, handing the parsing on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Numerics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
    public static class Json
    {
        internal static JToken Parse(string json)
        {
            if (string.IsNullOrWhiteSpace(json)) return null;
            using var reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None, FloatParseHandling = FloatParseHandling.Double };
            return JToken.Load(reader);
        }

        // Objects become Dictionary<string, object>, arrays List<object>, integers long, other numbers double; bad input gives null.
        public static object Deserialize(string json)
        {
            try { return ToPlain(Parse(json)); }
            catch (JsonException) { return null; }
        }

        private static object ToPlain(JToken token) => token switch
        {
            null => null,
            JObject o => o.Properties().ToDictionary(p => p.Name, p => ToPlain(p.Value)),
            JArray a => a.Select(ToPlain).ToList(),
            JValue v when v.Value is BigInteger b => (double)b,
            JValue v when v.Type == JTokenType.Integer => Convert.ToInt64(v.Value),
            JValue v => v.Value,
            _ => token.ToString()
        };

        public static string Serialize(object obj) => JsonConvert.SerializeObject(obj);
    }
}

public class JSONObject
{
    public readonly List<JSONObject> list = new List<JSONObject>();
    public readonly List<string> keys = new List<string>();
    public string stringValue { get; }

    public JSONObject(string json) : this(MiniJSON.Json.Parse(json)) { }

    private JSONObject(JToken token)
    {
        if (token is JObject o)
            foreach (var p in o.Properties()) { keys.Add(p.Name); list.Add(new JSONObject(p.Value)); }
        else if (token is JArray a)
            foreach (var item in a) list.Add(new JSONObject(item));
        else if (token is JValue v && v.Type == JTokenType.String)
            stringValue = (string)v;
    }

    public JSONObject this[string key] => keys.IndexOf(key) is int i && i >= 0 ? list[i] : null;
}
