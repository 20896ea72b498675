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
    }
}
