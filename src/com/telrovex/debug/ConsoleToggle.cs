using System;
using UnityEngine;
using UnityEngine.UI;

namespace com.telrovex.debug
{
    /// <summary>
    /// Console switch: turning it on sends its command, turning it off sends the off command.
    /// </summary>
    public class ConsoleToggle : ConsoleInteractiveBlock
    {
        [SerializeField] private Toggle _toggle;
        [SerializeField] private Text _label;

        private string _commandOn;
        private string _commandOff;

        public event Action<ConsoleToggle, bool> OnSwitched;

        public bool IsOn => _toggle.isOn;

        /// <summary>
        /// The starting state is set before listening, so it sends nothing.
        /// </summary>
        public void Init(string label, string commandOn, string commandOff, bool isOn)
        {
            _label.text = label;
            name = commandOn; // each cell is found by its command
            _commandOn = commandOn;
            _commandOff = commandOff;

            _toggle.isOn = isOn;
            _toggle.onValueChanged.AddListener(Switch);
        }

        public void SetOn(bool isOn)
        {
            _toggle.isOn = isOn;
        }

        private void Switch(bool isOn)
        {
            var command = isOn ? _commandOn : _commandOff;

            OnSwitched?.Invoke(this, isOn);
            if (string.IsNullOrEmpty(command)) return;

            SetCommand(command);
            DispatchInteraction();
        }
    }
}
