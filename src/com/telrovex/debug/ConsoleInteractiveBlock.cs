/*
 * Base for console cells: a subclass stores its command with SetCommand, then DispatchInteraction
 * passes that string to any OnInteraction subscribers.
 */
using System;
using UnityEngine;

namespace com.telrovex.debug
{
    public class ConsoleInteractiveBlock : MonoBehaviour
    {
        public event Action<string> OnInteraction;
        private string _command;
        
        protected void SetCommand(string command)
        {
            _command = command;
        }

        protected void DispatchInteraction()
        {
            OnInteraction?.Invoke(_command);
        }
    }
}
