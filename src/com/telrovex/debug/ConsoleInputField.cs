using UnityEngine;
using UnityEngine.UI;

namespace com.telrovex.debug
{
    /// <summary>
    /// Console field whose button click sends its configured command, with the typed text as an
    /// argument when there is any.
    /// </summary>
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
            // The typed text and the click reach the handlers below; a bare cell gets its own field and button.
            if (_field == null) _field = GetComponentInChildren<InputField>(true) ?? gameObject.AddComponent<InputField>();
            if (_button == null) _button = GetComponentInChildren<Button>(true) ?? gameObject.AddComponent<Button>();
            _field.onValueChanged.AddListener(OnTextChanged);
            _button.onClick.AddListener(OnButtonClick);
        }

        public void Init(string placeHolder, string label, string command)
        {
            // Labels found as the other cells find theirs.
            if (_placeHolderLabel != null) _placeHolderLabel.text = placeHolder;
            if (_label == null) _label = GetComponentInChildren<Text>(true);
            if (_label != null) _label.text = label;
            _baseCommand = command;
            name = command; // each cell is found by its command
        }

        public void OnTextChanged(string text)
        {
            // Only the latest text is kept; it is read when the button is clicked.
            _argument = text;
        }

        private void OnButtonClick()
        {
            // Non-empty input is quoted so an argument with spaces stays one value; null or empty
            // input sends the bare command.
            if (!string.IsNullOrEmpty(_argument))
            {
                SetCommand($"{_baseCommand} \"{_argument}\"");
            }
            else
            {
                SetCommand($"{_baseCommand}");
            }

            DispatchInteraction();
        }
    }
}
