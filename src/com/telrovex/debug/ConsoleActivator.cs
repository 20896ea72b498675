using System;
using UnityEngine;

namespace com.telrovex.debug
{
    public partial class ConsoleActivator : MonoBehaviour
    {
        private static string ACTIVATED_KEY = "DebugConsoleActivated";
        
        [SerializeField] private string _pin;
        [SerializeField] private Vector2Int _virtualPinPadSize;
        [SerializeField] private DebugConsole _console;
        
        private Vector2 _cellSize;
        private string _enteredPin;
        private Action _updateAction;

        private void Start()
        {
            // Integer division: a 1080 px width over 7 columns gives 154 px cells and drops the 2
            // px remainder. A zero pad dimension throws.
            _cellSize = new Vector2(Screen.width / _virtualPinPadSize.x, Screen.height / _virtualPinPadSize.y);
            _enteredPin = string.Empty;

            _updateAction = PinCodeChecker;
        }

        private void Update()
        {
            _updateAction();
        }

        private void CheckPin()
        {
            // A match switches Update to ConsoleActivated, and a miss keeps checking. The entry is
            // cleared either way.
            _updateAction = _enteredPin == _pin ? ConsoleActivated : _updateAction = PinCodeChecker;
            _enteredPin = String.Empty;
        }
    
        /// <summary>
        /// Watches taps on the virtual pin pad laid over the screen. A console activated once
        /// before (ACTIVATED_KEY) comes back without the pin.
        /// </summary>
        private void PinCodeChecker()
        {
            if (PlayerPrefs.GetInt(ACTIVATED_KEY, 0) == 1)
            {
                _updateAction = ConsoleActivated;
                return;
            }

            if (Input.GetMouseButtonDown(0))
            {
                var position = Input.mousePosition;
                PressCell((int)(position.x / _cellSize.x) + (int)(position.y / _cellSize.y) * _virtualPinPadSize.x);
            }
        }

        /// <summary>
        /// A tap on pad cell n (counted row by row from the bottom left) adds n to the entry; the
        /// entry is checked once it is as long as the pin.
        /// </summary>
        public void PressCell(int cell)
        {
            _enteredPin += cell.ToString();

            if (_enteredPin.Length >= _pin.Length)
            {
                CheckPin();
            }
        }

        /// <summary>
        /// Runs once: the console cells are built, the activation kept, and Update idles.
        /// </summary>
        private void ConsoleActivated()
        {
            PlayerPrefs.SetInt(ACTIVATED_KEY, 1);
            _updateAction = () => { };

            _console.Activate();
        }
    }
}
