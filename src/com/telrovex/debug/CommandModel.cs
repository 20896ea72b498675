/*
 * Holds one parsed console command: a name plus string parameters that typed getters read by key.
 * Positional parameters are kept in order and also in one lookup under their index, so GetInt("0")
 * reads the first; named parameters come from the dictionary passed in.
 */
using System.Collections.Generic;
using System.Linq;

namespace com.telrovex.debug
{
    public class CommandModel
    {
        public string Name { get; private set; }
        // Positional parameters in order; each is also readable by its index ("0", "1", ...).
        public string[] Parameters { get; private set; }
        /// <summary>
        /// One lookup for named and positional values; it is a copy, so later changes to the
        /// caller's dictionary are not seen.
        /// </summary>
        private Dictionary<string, string> _parameters;

        /// <summary>
        /// Positional-only form; the named lookup starts empty.
        /// </summary>
        public CommandModel(string name, params string[] parameters) : this(name, null, parameters) { }

        public CommandModel(string name, Dictionary<string, string> namedParameters, params string[] parameters)
        {
            Name = name ?? string.Empty;
            Parameters = parameters ?? new string[0];
            _parameters = namedParameters != null ? new Dictionary<string, string>(namedParameters) : new Dictionary<string, string>();
            // Indices are written after the named entries, so a named key "0" is replaced by the
            // first positional value.
            for (int i = 0; i < Parameters.Length; i++)
                _parameters[i.ToString()] = Parameters[i];
        }

        public int GetInt(string key, int defaultValue = default)
        {
            // A missing key and text that doesn't parse both give defaultValue: with Parameters
            // {"12"} GetInt("0") is 12, with {"x"} it is defaultValue.
            return _parameters.ContainsKey(key) && int.TryParse(_parameters[key], out var value)
                ? value
                : defaultValue;
        }
        
        public float GetFloat(string key, float defaultValue = default)
        {
            return _parameters.ContainsKey(key) && float.TryParse(_parameters[key], out var value)
                ? value
                : defaultValue;
        }
        
        public bool GetBool(string key, bool defaultValue = default)
        {
            // bool.TryParse accepts only "true" or "false" in any case, so "1" gives defaultValue.
            return _parameters.ContainsKey(key) && bool.TryParse(_parameters[key], out var value)
                ? value
                : defaultValue;
        }
        
        public string GetString(string key, string defaultValue = "")
        {
            // No parsing here: the stored text comes back as is, and a missing key gives "" unless
            // another default is passed.
            return _parameters.ContainsKey(key) ? _parameters[key] : defaultValue;
        }

        // The command's text as CommandParser reads it back: the name, named "key=value" and positional parameters, quoted.
        public override string ToString() => string.Join(" ", new[] { Name }
            .Concat(_parameters.Where(p => !int.TryParse(p.Key, out _)).Select(p => $"\"{p.Key}={p.Value}\""))
            .Concat(Parameters.Select(p => $"\"{p}\"")));
    }
}
