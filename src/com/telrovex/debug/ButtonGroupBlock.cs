/*
 * Adds each console button as a child of this row, built by ConsoleCellsFactory.Make and given its
 * label and command.
 */
using UnityEngine;

namespace com.telrovex.debug
{
    /// <summary>
    /// A row of console buttons.
    /// </summary>
    public class ButtonGroupBlock : MonoBehaviour
    {
        public ConsoleButton Add(ConsoleButton prefab, string label, string command)
        {
            var button = ConsoleCellsFactory.Make(prefab, transform);
            button.Init(label, command);
            return button;
        }
    }
}
