/*
 * Input cell of the debug console. It keeps the text typed into its field and, on a button click,
 * builds a command from its base command plus that text in quotes, then hands the command to
 * subscribers through the base class's interaction event.
 */
using UnityEngine;
using UnityEngine.UI;

namespace com.telrovex.debug
{
    public class ConsoleInputField : ConsoleInteractiveBlock
    {
        [SerializeField] private InputField _field;
        [SerializeField] private Button _button;
        [SerializeField] private Text _label;
        [SerializeField] private Text _placeHolderLabel;

        private string _baseCommand;
        private string _argument;

        private void Awake()
        {
            // The typed text and the click reach the handlers below.
            _field.onValueChanged.AddListener(OnTextChanged);
            _button.onClick.AddListener(OnButtonClick);
        }

        public void Init(string placeHolder, string label, string command)
        {
            _placeHolderLabel.text = placeHolder;
            _label.text = label;
            _baseCommand = command;
            name = command; // each cell is found by its command
        }

        /// <summary>
        /// Every edit is stored, so a click always uses the field's latest text.
        /// </summary>
        public void OnTextChanged(string text)
        {
            _argument = text;
        }

        private void OnButtonClick()
        {
            // With base "give", typing 10 sends give "10"; an empty field sends just give.
            if (!string.IsNullOrEmpty(_argument))
            {
                SetCommand($"{_baseCommand} \"{_argument}\"");
            }
            else
            {
                SetCommand($"{_baseCommand}");
            }

            // Dispatched after SetCommand, so listeners receive the command built just above.
            DispatchInteraction();
        }
    }
}
