/*
 * Builds the debug console UI from a command config and turns cell interactions into CommandModel
 * events. Activate wires the show, hide, clear and output buttons, parses the config text and
 * creates one cell per command. Names that ConsoleCellBuilder recognises as special get a built
 * block; every other command goes to ConsoleCellsFactory. Both paths route interactions to
 * HandleCommand, which raises OnCommand. Log prepends text to the output panel, newest first,
 * optionally wrapped in a color tag.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace com.telrovex.debug
{
    public class DebugConsole : MonoBehaviour, IDebugConsole
    {
        // The config shipped with the game, read when the Inspector set none.
        private const string CONFIG_PATH = "Console/DebugConsoleConfig";

        [Inject] private ITruckerStats _stats;
        
        [SerializeField] private TextAsset _config;
        [SerializeField] private Button _closeButton;
        [SerializeField] private Button _showButton;
        [SerializeField] private Button _clearButton;
        [SerializeField] private ConsoleInputField _inputFieldPrefab;
        [SerializeField] private ConsoleHeader _headerPrefab;
        [SerializeField] private ConsoleToggle _togglePrefab;
        [SerializeField] private ConsoleButton _buttonPrefab;
        [SerializeField] private ButtonGroupBlock _buttonGroupPrefab;
        [SerializeField] private ConsoleToggleGroupBlock _toggleGroupPrefab;
        [SerializeField] private GameObject _consoleObject;
        [SerializeField] private RectTransform _contentWrapper;
        [SerializeField] private Button _outputShowButton;
        [SerializeField] private Button _outputCloseButton;
        [SerializeField] private GameObject _outputConsoleObject;
        [SerializeField] private Text _outputConsoleText;
        private bool _isActivated;
        /// <summary>
        /// Raised once per cell interaction, carrying the model built from that cell's command.
        /// </summary>
        public event Action<CommandModel> OnCommand;

        /// <summary>
        /// ConsoleActivator calls this once; every call adds the button listeners again and builds
        /// the cells anew.
        /// </summary>
        public void Activate()
        {
            
            _closeButton.onClick.AddListener(Hide);
            _showButton.onClick.AddListener(Show);
            _clearButton.onClick.AddListener(CLearLogs);
            _outputShowButton.onClick.AddListener(ShowOutput);
            _outputCloseButton.onClick.AddListener(HideOutput);

            var commands = CommandParser.Parse((_config != null ? _config : Resources.Load<TextAsset>(CONFIG_PATH)).text);
            // Cells are parented to _contentWrapper in config order.
            foreach (var command in commands)
            {
                // A special block gets its name from the "block-name" parameter. Only the first
                // ConsoleInteractiveBlock in its hierarchy is subscribed, so any other interactive
                // children raise nothing here.
                if (ConsoleCellBuilder.TryParseSpecial(command.Name, out var blockInfo))
                {
                    var block = ConsoleCellBuilder.Build(blockInfo, command.GetString("block-name"), _buttonPrefab);
                    block.transform.SetParent(_contentWrapper);
                    block.SetActive(true);
                    var cellBase = block.GetComponentsInChildren<ConsoleInteractiveBlock>().First();
                    cellBase.OnInteraction += HandleCommand;
                    
                    continue;
                }

                
                // The factory receives every prefab and HandleCommand as the callback for the
                // cells it creates.
                ConsoleCellsFactory.Build(command, _contentWrapper, _buttonPrefab, _buttonGroupPrefab, _inputFieldPrefab,
                    _togglePrefab, _toggleGroupPrefab, _headerPrefab, HandleCommand);
            }
        }

        private void CLearLogs()
        {
            _outputConsoleText.text = String.Empty;
        }

        private void Show()
        {
            _consoleObject.SetActive(true);
        }

        public void Hide()
        {
            _consoleObject.SetActive(false);
        }

        private void ShowOutput()
        {
            _outputConsoleObject.SetActive(true);
        }

        private void HideOutput()
        {
            _outputConsoleObject.SetActive(false);
        }

        private void HandleCommand(string command)
        {
            // The cell's command string is split by CommandParser, each part is prefixed with "-"
            // and parsed again, and only the first resulting model is raised.
            OnCommand?.Invoke(CommandParser.Parse(CommandParser.Parse(command)
                .Select(part => $"-{part}").ToArray())
                .First());
        }

        public void Log(string text, Color? color = null)
        {
            if (color.HasValue)
            {
                var c = color.Value;
                // Each channel is clamped to 0..1 and scaled to two hex digits: Color(1, 0.5, 0)
                // gives 255, 127 (127.5 truncated) and 0, so the tag is <color=#FF7F00>.
                text = $"<color=#{(int)(Mathf.Clamp01(c.r) * 255):X2}{(int)(Mathf.Clamp01(c.g) * 255):X2}{(int)(Mathf.Clamp01(c.b) * 255):X2}>{text}</color>";
            }

            // The newest entry goes on top. The whole log is one Text string that keeps growing
            // until CLearLogs empties it.
            _outputConsoleText.text = $"{text}\n{_outputConsoleText.text}";
        }

        public string GetActualLog()
        {
            // The returned text still contains any color tags that Log added.
            return _outputConsoleText.text;
        }
    }
}
