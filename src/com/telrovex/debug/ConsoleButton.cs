using UnityEngine;
using UnityEngine.UI;

namespace com.telrovex.debug
{
    /// <summary>
    /// Console button: a click sends its command.
    /// </summary>
    public class ConsoleButton : ConsoleInteractiveBlock
    {
        [SerializeField] private Button _button;
        [SerializeField] private Text _label;

        public void Init(string label, string command)
        {
            _label.text = label;
            name = command; // each cell is found by its command
            SetCommand(command);

            _button.onClick.AddListener(Click);
        }

        public void Click()
        {
            DispatchInteraction();
        }
    }
}
