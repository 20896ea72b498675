using System.Collections.Generic;
using UnityEngine;

namespace com.telrovex.debug
{
    /// <summary>
    /// A row of console buttons.
    /// </summary>
    public class ButtonGroupBlock : MonoBehaviour
    {
        private readonly List<ConsoleButton> _buttons = new List<ConsoleButton>();

        public IReadOnlyList<ConsoleButton> Buttons => _buttons;

        public ConsoleButton Add(ConsoleButton prefab, string label, string command)
        {
            var button = ConsoleCellsFactory.Make(prefab, transform);
            button.Init(label, command);
            _buttons.Add(button);
            return button;
        }
    }
}
