// Stand-in for Firebase Analytics (no Firebase here): events go to an in-memory list and the log.
using System.Collections.Generic;
using System.Linq;

namespace Firebase.Analytics
{
    public class Parameter
    {
        public string Name { get; }
        public object Value { get; }
        public Parameter(string name, string value) { Name = name; Value = value; }
        public Parameter(string name, long value) { Name = name; Value = value; }
        public Parameter(string name, double value) { Name = name; Value = value; }
        public override string ToString() => Name + "=" + Value;
    }

    public static class FirebaseAnalytics
    {
        public static readonly List<(string Name, Parameter[] Parameters)> Events = new List<(string, Parameter[])>();
        public static readonly Dictionary<string, string> UserProperties = new Dictionary<string, string>();

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Events.Add((name, parameters ?? new Parameter[0]));
            UnityEngine.Debug.Log("Firebase event " + name + " " + string.Join(", ", (parameters ?? new Parameter[0]).Select(p => p.ToString())));
        }

        public static void LogEvent(string name, string parameterName, string value) => LogEvent(name, new Parameter(parameterName, value));
        public static void LogEvent(string name, string parameterName, long value) => LogEvent(name, new Parameter(parameterName, value));
        public static void LogEvent(string name, string parameterName, double value) => LogEvent(name, new Parameter(parameterName, value));

        public static void SetUserProperty(string name, string property)
        {
            UserProperties[name] = property;
            UnityEngine.Debug.Log("Firebase user property " + name + "=" + property);
        }
    }
}
