using System.Linq;
using UnityEngine;

namespace com.telrovex.debug
{
    /// <summary>
    /// Special config entries: "row:cmdA|cmdB|..." is a row of buttons, one per command, each
    /// labelled by its command.
    /// </summary>
    public static class ConsoleCellBuilder
    {
        private const string ROW = "row:";

        public static bool TryParseSpecial(string name, out string[] commands)
        {
            commands = name != null && name.StartsWith(ROW)
                ? name.Substring(ROW.Length).Split('|').Where(c => c.Length > 0).ToArray()
                : null;

            return commands != null && commands.Length > 0;
        }

        /// <summary>
        /// The row is returned inactive and unparented; the caller places and shows it.
        /// </summary>
        public static GameObject Build(string[] commands, string blockName, ConsoleButton buttonPrefab)
        {
            var block = new GameObject(string.IsNullOrEmpty(blockName) ? "row" : blockName);
            block.SetActive(false);

            foreach (var command in commands)
                ConsoleCellsFactory.Make(buttonPrefab, block.transform).Init(command, command);

            return block;
        }
    }
}
