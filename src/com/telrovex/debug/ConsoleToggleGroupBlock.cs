/*
 * Builds switches under this block and keeps at most one of them on. A new switch may start on
 * only when no earlier one is on, and switching one on turns the others off through SetOn.
 */
using System.Collections.Generic;
using UnityEngine;

namespace com.telrovex.debug
{
    /// <summary>
    /// Console switches of which one at most is on: turning one on turns the others off.
    /// </summary>
    public class ConsoleToggleGroupBlock : MonoBehaviour
    {
        private readonly List<ConsoleToggle> _toggles = new List<ConsoleToggle>();

        public ConsoleToggle Add(ConsoleToggle prefab, string label, string commandOn, string commandOff, bool isOn)
        {
            var toggle = ConsoleCellsFactory.Make(prefab, transform);
            toggle.Init(label, commandOn, commandOff, isOn && !_toggles.Exists(t => t.IsOn));
            toggle.OnSwitched += OnSwitched;
            _toggles.Add(toggle);
            return toggle;
        }

        private void OnSwitched(ConsoleToggle switched, bool isOn)
        {
            if (!isOn) return;

            foreach (var toggle in _toggles)
                if (toggle != switched && toggle.IsOn) toggle.SetOn(false);
        }
    }
}
