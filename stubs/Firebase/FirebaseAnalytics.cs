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
        /// <summary>
        /// Every logged event stays here for the whole run; the real FirebaseAnalytics keeps no
        /// list of what was logged.
        /// </summary>
        public static readonly List<(string Name, Parameter[] Parameters)> Events = new List<(string, Parameter[])>();

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            Events.Add((name, parameters ?? new Parameter[0]));
            UnityEngine.Debug.Log("Firebase event " + name + " " + string.Join(", ", (parameters ?? new Parameter[0]).Select(p => p.ToString())));
        }
    }
}
