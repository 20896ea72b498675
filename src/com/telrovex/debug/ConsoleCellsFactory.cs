/*
 * Turns one parsed command into a console cell under the parent. The command's name picks the cell
 * kind, and its named parameters, read through CommandParser.Key, fill the cell. Group kinds read
 * indexed parameters ("command", "command1", …) up to the first index without a command. Each
 * interactive cell gets the handler on OnInteraction, while headers get none. An unknown name logs
 * a warning and returns null.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

namespace com.telrovex.debug
{
    /// <summary>
    /// Builds a console cell for a config command by its name: header, button, input, toggle,
    /// button_group or toggle_group. Interactive cells send their commands to the handler.
    /// </summary>
    public static class ConsoleCellsFactory
    {
        public static GameObject Build(CommandModel command, RectTransform parent, ConsoleButton buttonPrefab,
            ButtonGroupBlock buttonGroupPrefab, ConsoleInputField inputFieldPrefab, ConsoleToggle togglePrefab,
            ConsoleToggleGroupBlock toggleGroupPrefab, ConsoleHeader headerPrefab, Action<string> handler)
        {
            // Reads the named parameter for a field at index i, or null when it is absent. Index 0
            // is the bare name, so Get("label", 2) reads "label2".
            string Get(string field, int i = 0) => command.GetString(CommandParser.Key(field, i), null);

            switch (command.Name)
            {
                case "header":
                    var header = Make(headerPrefab, parent);
                    header.Init(Get("label"));
                    return header.gameObject;

                case "button":
                    var button = Make(buttonPrefab, parent);
                    button.Init(Get("label"), Get("command"));
                    button.OnInteraction += handler;
                    return button.gameObject;

                case "input":
                    var field = Make(inputFieldPrefab, parent);
                    field.Init(Get("placeholder"), Get("label"), Get("command"));
                    field.OnInteraction += handler;
                    return field.gameObject;

                case "toggle":
                    var toggle = Make(togglePrefab, parent);
                    toggle.Init(Get("label"), Get("command"), Get("command_off"), InitValue(Get("init_value_key"), Get("reverse_init")));
                    toggle.OnInteraction += handler;
                    return toggle.gameObject;

                case "button_group":
                    var buttons = Make(buttonGroupPrefab, parent);
                    // Stops at the first index with no command. If data entries 0 and 2 have
                    // commands but entry 1 does not, no "command1" key exists and only one button
                    // is built.
                    for (var i = 0; !string.IsNullOrEmpty(Get("command", i)); i++)
                        buttons.Add(buttonPrefab, Get("label", i), Get("command", i)).OnInteraction += handler;
                    return buttons.gameObject;

                case "toggle_group":
                    var toggles = Make(toggleGroupPrefab, parent);
                    // Uses the same indexed walk as button_group. The group block decides whether
                    // a toggle may start on, and the handler is attached after Add returns.
                    for (var i = 0; !string.IsNullOrEmpty(Get("command", i)); i++)
                        toggles.Add(togglePrefab, Get("label", i), Get("command", i), Get("command_off", i),
                            InitValue(Get("init_value_key", i), Get("reverse_init", i))).OnInteraction += handler;
                    return toggles.gameObject;

                default:
                    Debug.LogWarning($"DebugConsole: unknown cell type '{command.Name}'");
                    return null;
            }
        }

        /// <summary>
        /// A toggle starts on when its PlayerPrefs key holds a non-zero int, flipped by reverse_init "true".
        /// </summary>
        private static bool InitValue(string key, string reverse)
        {
            // With no key the toggle starts off without reading PlayerPrefs, and a key that was
            // never set reads as 0, which is also off.
            var on = !string.IsNullOrEmpty(key) && PlayerPrefs.GetInt(key, 0) != 0;
            // A stored 1 with reverse_init "true" (any case) starts off. "false", "yes" or null
            // leave the stored state unchanged.
            return bool.TryParse(reverse, out var r) && r ? !on : on;
        }

        /// <summary>
        /// A copy of the prefab under the parent, or a bare object with the component when no prefab is set.
        /// </summary>
        public static T Make<T>(T prefab, Transform parent) where T : Component
        {
            if (prefab != null)
            {
                var copy = Object.Instantiate(prefab, parent);
                // The copy is activated even when the prefab itself is inactive, so a hidden
                // template still yields a visible cell.
                copy.gameObject.SetActive(true);
                return copy;
            }

            var go = new GameObject(typeof(T).Name);
            // The bare object is named after the component type, such as "ConsoleButton". Passing
            // false keeps its local transform values under the parent.
            go.transform.SetParent(parent, false);
            return go.AddComponent<T>();
        }
    }
}
