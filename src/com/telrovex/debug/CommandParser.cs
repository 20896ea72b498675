using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace com.telrovex.debug
{
    /// <summary>
    /// Turns text into commands. A JSON config (DebugConsoleModel) gives one command per block:
    /// its type as the name, the first entry's fields as named parameters and later entries'
    /// fields with their index appended ("label1", "command1"). Other text is one command a line:
    /// a name then arguments, "key=value" ones named; double quotes keep spaces in an argument.
    /// </summary>
    public static class CommandParser
    {
        public static CommandModel[] Parse(string text)
        {
            text = text ?? string.Empty;

            if (text.TrimStart().StartsWith("{"))
            {
                var model = JsonUtility.FromJson<DebugConsoleModel>(text);
                return (model.blocks ?? new DebugConsoleBlock[0]).Select(FromBlock).ToArray();
            }

            return text.Split('\n')
                .Select(Tokens)
                .Where(t => t.Count > 0 && !t[0].StartsWith("#"))
                .Select(t => Build(t[0].TrimStart('-'), t.Skip(1)))
                .ToArray();
        }

        /// <summary>
        /// Command-line form: an argument starting with '-' (not a negative number) begins a new
        /// command; the arguments after it are its parameters.
        /// </summary>
        public static CommandModel[] Parse(string[] args)
        {
            var groups = new List<List<string>>();

            foreach (var token in (args ?? new string[0]).SelectMany(Tokens))
            {
                if (token.Length > 1 && token[0] == '-' && !char.IsDigit(token[1]) && token[1] != '.')
                    groups.Add(new List<string> { token.Substring(1) });
                else if (groups.Count > 0)
                    groups[groups.Count - 1].Add(token);
            }

            return groups.Select(g => Build(g[0], g.Skip(1))).ToArray();
        }

        public static string Key(string field, int index) => index == 0 ? field : field + index;

        private static CommandModel FromBlock(DebugConsoleBlock block)
        {
            var named = new Dictionary<string, string>();
            var data = block.data ?? new DebugConsoleBlockData[0];

            for (var i = 0; i < data.Length; i++)
            {
                var d = data[i];
                foreach (var (field, value) in new[] { ("placeholder", d.placeholder), ("label", d.label), ("command", d.command),
                             ("command_off", d.command_off), ("init_value_key", d.init_value_key), ("reverse_init", d.reverse_init) })
                {
                    if (!string.IsNullOrEmpty(value)) named[Key(field, i)] = value;
                }
            }

            return new CommandModel(block.type, named);
        }

        private static CommandModel Build(string name, IEnumerable<string> args)
        {
            var named = new Dictionary<string, string>();
            var positional = new List<string>();

            foreach (var arg in args)
            {
                var eq = arg.IndexOf('=');
                if (eq > 0) named[arg.Substring(0, eq)] = arg.Substring(eq + 1);
                else positional.Add(arg);
            }

            return new CommandModel(name, named, positional.ToArray());
        }

        private static List<string> Tokens(string line)
        {
            var tokens = new List<string>();
            var current = new StringBuilder();
            bool quoted = false, any = false;

            foreach (var ch in line)
            {
                if (ch == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (char.IsWhiteSpace(ch) && !quoted)
                {
                    if (any) tokens.Add(current.ToString());
                    current.Clear();
                    any = false;
                }
                else
                {
                    current.Append(ch);
                    any = true;
                }
            }

            if (any) tokens.Add(current.ToString());
            return tokens;
        }
    }
}
